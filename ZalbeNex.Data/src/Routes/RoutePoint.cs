/*
 * Holds one telemetry sample of a route: position, speed, timestamp, raw digital and analog
 * inputs, and two status words. Derived properties decode satellite count, fix and power state
 * from bits of STAT1 and STAT0. Methods fill AnalogValues through sensor calibrations and set
 * EngineFlag from an input bit or from the power state. Points round-trip through XML with
 * XmlSerializer; members marked XmlIgnore and the get-only decoded properties are not written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using System.IO;
using System.Xml;
using System.Drawing;

namespace ZalbeNex.Data.Routes
{    
    /// <summary>
    /// Точка маршрута
    /// </summary>
    [Serializable]
    public class RoutePoint : ICloneable
    {
        [XmlIgnore]
        public bool Visible;

        public RoutePoint()
        {
            // There are sixteen raw analog channels, matching the sixteen slots of AnalogValues,
            // so a sensor's AIN index must lie in 0–15.
            Ain = new int[16];
        }

        /// <summary>
        /// Широта
        /// </summary>
        [XmlAttribute]
        public double Lat { get; set; }

        /// <summary>
        /// Долгота
        /// </summary>
        [XmlAttribute]        
        public double Lon { get; set; }

        /// <summary>
        /// Скорость
        /// </summary>        
        [XmlAttribute]
        public double Speed { get; set; }

        [XmlAttribute]
        public short Course { get; set; }

        /// <summary>
        /// Состояние цифровых входов
        /// </summary>
        [XmlAttribute]
        public ushort DIG_IO { get; set; }

        /// <summary>
        /// Дата и время получения точки
        /// </summary>
        [XmlAttribute]
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Состояние аналоговых входов
        /// </summary>
        [XmlAttribute]
        public int[] Ain { get; set; }

        /// <summary>
        /// СТАТУС0
        /// </summary>
        [XmlAttribute]
        public ushort STAT0 { get; set; }
        
        /// <summary>
        /// СТАТУС1
        /// </summary>
        [XmlAttribute]
        public ushort STAT1 { get; set; }

        [XmlAttribute]
        public double Altitude { get; set; }

        /// <summary>
        /// The engine counts as on until one of the Calc methods sets the flag.
        /// </summary>
        private bool _engineFlag = true;

    	[XmlIgnore]
        public bool EngineFlag
        {
			get { return _engineFlag; }
			set { _engineFlag = value; }
        }

        private double[] _analogValues = new double[16];

        /// <summary>
        /// Вычисленные значения
        /// </summary>
        public double[] AnalogValues
        {
            get { return _analogValues; }
            set { _analogValues = value; }
        }

        [XmlIgnore]
        public bool IsDataFixed { get; set; }

        [XmlIgnore]
        public Point ScreenPoint { get; set; }

        /// <summary>
        /// Количество видимых спутников
        /// </summary>
        public int SatelliteCount
        {
            // The low five bits give 0–31 satellites; for STAT1 = 0x47 this yields 7.
            get { return (int)STAT1 & 0x1F; }
        }

        /// <summary>
        /// Признак того что получена фиксированная точка
        /// </summary>
        public bool Fixed
        {
            // Reads bits 6 and 7 of STAT1, and any non-zero value counts as fixed; for example,
            // 0x47 >> 6 = 1.
            get { return ((STAT1 >> 6) & 0x3) > 0; }
        }

        /// <summary>
        /// Состояние источника питания
        /// </summary>
        public string PowerStateString
        {
            get
            {
                // Bit 2 of STAT0 selects the main-power text when it is set (STAT0 = 4) and the
                // battery text otherwise; PowerState reads the same bit.
                var s = ((STAT0 >> 2) & 0x1);
                return s>0 ? Properties.Resources.PowerSensor_mainPower_Main : Properties.Resources.PowerSensor_bataryPower_Battery;
            }
        }

        /// <summary>
        /// Флаг состояния источника питания
        /// </summary>
        public bool PowerState
        {
            get
            {
                return (((STAT0 >> 2) & 0x1) > 0);
            }
        }

        [XmlIgnore]
        public bool ReCoil { get; set; }

        [XmlIgnore]
        public double DeltaStage { get; set; }

        [XmlIgnore]
        public string Data { get; set; }

        private Dictionary<byte, byte[]> _extraData = new Dictionary<byte, byte[]>();

        /// <summary>
        /// Дополнительные данные по портам
        /// </summary>
        [XmlIgnore]
        public Dictionary<byte, byte[]> PortsExtraData
        {
            get { return _extraData; }
        }

        [XmlIgnore]
        public DateTime FixedDateTime = DateTime.MinValue;

        /// <summary>
        /// Проверка валидности фикса 
        /// Устанавливает признак точного времени (FixedDateTime) в случае, если точка зафиксирована
        /// </summary>
        public bool CheckFix()
        {
            // Same test as Fixed, but it also records the point time as FixedDateTime; a point
            // that is not fixed leaves any earlier value in place.
            var result = ((STAT1 >> 6) & 0x3) > 0;

            if (result)
                FixedDateTime = DateTime;

            return result;
        }

        /// <summary>
        /// Создание массива состояний цифровых входов
        /// </summary>
        /// <param name="count"></param>
        public bool[] GetDigitalInputs(int count)
        {
            // Returns an array of count false values, or null when count is zero or negative;
            // DIG_IO is not read here.
            bool[] DigitalInputs = null;
            int inputsCount = count;
            if (inputsCount > 0)
            {
                DigitalInputs = new bool[inputsCount];
            }
            return DigitalInputs;
        }

        public bool IsValidSatteliteCount(int validSatteliteCount)
        {
            var result = true;

            // A point is rejected when it reports fewer satellites than the threshold; an equal
            // count passes.
            if (SatelliteCount < validSatteliteCount)
                result = false;

            return result;
        }

        /// <summary>
        /// Признак валидности координат точки
        /// </summary>
        public bool IsValidCoordinate
        {
            get
            {
                var result = true;

                // Values within 1 degree of zero on either axis count as invalid, so Lat 0.5 fails
                // even though it is in range. After that the ±90 and ±180 bounds apply.
                if (Math.Abs(Lat) < 1 || Math.Abs(Lon) < 1)
                    result = false;
                else if (Lat > 90 || Lat < -90)
                    result = false;
                else if (Lon > 180 || Lon < -180)
                    result = false;

                return result;
            }
        }

        /// <summary>
        /// Признак валидности даты и времени точки
        /// </summary>
        public bool IsValidDateTime
        {
            get
            {
                var result = true;

                // Only the default DateTime.MinValue is rejected; any other value passes.
                if (DateTime == DateTime.MinValue)
                    result = false;

                return result;
            }
        }

        public object Clone()
        {
            // MemberwiseClone copies references, so Ain gets its own copy while AnalogValues and
            // PortsExtraData stay shared with the original.
            var result = (RoutePoint)MemberwiseClone();
            result.Ain = (int[])Ain.Clone();
            return result;
        }

        /// <summary>
        /// Вычисление вольтажей аналоговых каналов
        /// </summary>
        /// <param name="sensors"></param>
        public void CalculateAnalogValues(AnalogSensorCollection sensors)
        {
            // Each sensor writes its calibrated value into its own channel's slot; channels
            // without a sensor keep their previous value.
            foreach (AnalogSensor sensor in sensors)
            {
                var ain = sensor.AIN;                
                _analogValues[ain] = sensor.GetValue(Ain[ain]);
            }
        }

        /// <summary>
        /// Вычисление состояния зажигания по сенсору
        /// </summary>
        /// <param name="shift"></param>
        /// <param name="inverse"></param>
        public void CalcEngineState(int shift, bool inverse)
        {
            // Reads bit number shift of DIG_IO: DIG_IO = 4 with shift 2 gives true, and inverse
            // flips the result to false.
            this._engineFlag = ((DIG_IO >> shift) & 0x1) > 0;
            if (inverse)
            {
                this._engineFlag = !this._engineFlag;
            }
        }

        /// <summary>
        /// Вычисление состояния зажигания по состоянию питания
        /// </summary>
        public void CalcEngineStateByPowerState()
        {
            this._engineFlag = PowerState;
        }

        /// <summary>
        /// Ограничение состояния зажигания состоянием питания
        /// </summary>
        public void TruncateEngineStateByPowerState()
        {
            // The engine stays on only if it was already on and the main-power bit is set.
            this._engineFlag = _engineFlag && PowerState;
        }

        public override string ToString()
        {
            return string.Format("{0}: ({1}, {2})", DateTime, Lat, Lon);
        }

        #region Xml methods

        public string ToXmlString()
        {
            // The serializer writes UTF-8 bytes into memory, and these are then decoded back into
            // a string.
            using (var stmStrm = new MemoryStream())
            {
                var xmlSz = new XmlSerializer(typeof(RoutePoint));
                var xmlWrtr = new XmlTextWriter(stmStrm, Encoding.UTF8);
                xmlSz.Serialize(xmlWrtr, this);
                return UTF8ByteArrayToString(stmStrm.ToArray());
            }
        }

        /// <summary>
        /// этот метод конвертирует байты utf8 в текст
        /// </summary>
        /// <param name="characters"></param>
        private string UTF8ByteArrayToString(Byte[] characters)
        {
            var myUtf8Encoding = new UTF8Encoding();
            String constructedString = myUtf8Encoding.GetString(characters);
            return (constructedString);
        }

        /// <summary>
        /// этот метод преобразует текст в utf8 byte 
        /// </summary>
        /// <param name="pXmlString"></param>
        private static Byte[] StringToUTF8ByteArray(string pXmlString)
        {
            var byteConverter = new UTF8Encoding();
            var byteArray = byteConverter.GetBytes(pXmlString);
            return (byteArray);
        }

        /// <summary>
        /// Reverses ToXmlString by encoding the text to UTF-8 bytes and deserializing it. Members
        /// that are not serialized keep their constructor defaults, so EngineFlag is true and
        /// FixedDateTime is MinValue.
        /// </summary>
        public static RoutePoint FromXmlString(string text)
        {
            var byteList = StringToUTF8ByteArray(text);
            using (var memStm = new MemoryStream(byteList))
            {
                var xmlSz = new XmlSerializer(typeof(RoutePoint));
                var xmlRdr = new XmlTextReader(memStm);
                return (RoutePoint)xmlSz.Deserialize(xmlRdr);
            }
        }
        #endregion
    }
}
