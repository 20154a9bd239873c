using System.Collections.Generic;
using System.Text;
using System.Drawing;
using ZalbeNex.Data.Properties;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Датчик типов состояния абонента
    /// </summary>
    public class StatusSensor : SensorBase
    {
        /// <summary>
        /// Номер порта
        /// </summary>
        private byte _portNumer;

        /// <summary>
        /// Имя датчика
        /// </summary>
        private static string _name = Resources.StatusSensor;

        /// <summary>
        /// Текстовое значение для отображения пользователю
        /// </summary>
        private string _textValue;

        /// <summary>
        /// Код картинки
        /// </summary>
        private byte _imageCode;

        /// <summary>
        /// Словарь номер картинки - картинка
        /// </summary>
        private Dictionary<byte, Image> _statusImages = new Dictionary<byte, Image>();

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public StatusSensor()
        {
            // _name is static and is resolved from resources once, at first use of the class, and
            // is shared by every sensor.
            Name = _name;
        }

        /// <summary>
        /// Номер порта
        /// </summary>
        public byte PortNumer
        {
            get { return _portNumer; }
            set { _portNumer = value; }
        }

        /// <summary>
        /// Возвращает строковое представление состояния датчика
        /// </summary>
        /// <returns>Строковое представление состояния датчика</returns>
        public string GetStateString()
        {
            return _textValue;
        }

        /// <summary>
        /// Возвращает графическое представление состояния датчика
        /// </summary>
        /// <returns>Графическое представление состояния датчика</returns>
        public Image GetStateImage()
        {
            // The cache belongs to each instance, so every sensor loads its own images.
            if (_statusImages.ContainsKey(_imageCode))
            {
                return _statusImages[_imageCode];
            }
            try
            {
                // The resource name is "status" followed by the code, for example code 7 looks up
                // "status7". A missing resource gives null, which is cached and returned as is.
                Bitmap bm = (Bitmap) Resources.ResourceManager.GetObject(string.Format("status{0}", _imageCode));
                _statusImages.Add(_imageCode, bm);
                return bm;
            }
            catch
            {
                // The fallback is not cached, so a new 1×1 bitmap is created on every failing
                // call.
                return new Bitmap(1, 1);
            }
        }

        /// <summary>
        /// Установить новое состояние датчика
        /// </summary>
        /// <param name="profile">Профиль оборудования</param>
        /// <param name="portExtraDataValues">Значения портов, которые содержат расширенные данные</param>
        /// <param name="aiValues">Все аналоговые значения</param>
        /// <returns>True, если есть изменения, иначе false</returns>
        public bool GetState(DeviceProfile profile, Dictionary<byte, byte[]> portExtraDataValues, int[] aiValues)
        {
            if (portExtraDataValues.ContainsKey(_portNumer))
            {
                byte[] values = portExtraDataValues[_portNumer];
                // The extra data is decoded as Windows-1251. A null array or a missing port gives
                // an empty string.
                _textValue = values == null ? "" : Encoding.GetEncoding(1251).GetString(values);
            }
            else
            {
                _textValue = "";
            }
            // If the port is beyond the analog values, the previous image code is kept. The cast
            // keeps the low 8 bits, so 300 becomes 44.
            if (PortNumer < aiValues.Length)
                _imageCode = (byte)aiValues[PortNumer];
            // This always reports a change.
            return true;

        }
    }
}
