using System;
using ZalbeNex.Data.DeviceProfiles;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
   /// <summary>
   ///    Датчик "Признак разгрузки" (идентификатор = 0)
   /// </summary>
   [Serializable]
   public class TruckSensor : SensorBase
   {
      /// <summary>
      /// The fixed identifier reported through ID for this sensor type.
      /// </summary>
      private const int SensorCode = 0;
      private int _din0;

      public int DIN0
      {
         get { return _din0; }
         set { _din0 = value; }
      }

      public bool InverseRevolution
      {
         get; set;
      }

      /// <summary>
      /// Field initialisers run before the constructor body, so the resource string is already set
      /// when the constructor copies it into Name.
      /// </summary>
      private string SensorName = Properties.Resources.TruckSensor_SensorName_;
      public TruckSensor()
      {
          Name = SensorName;
         ID = SensorCode;
      }

      /// <summary>
      /// Проверяет состояние настроечного флага, соответствующего порту DIN0
      /// </summary>
      /// <param name="profile">Профиль устройства, с которым ведется работа</param>
      /// <param name="value">Декодируемое слово состояния</param>
      /// <returns>Значение настроечного флага, соответствующего порту DIN0 </returns>
      public bool IsUnloading(DeviceProfile profile, ushort value)
      {
         // The DIN0 number is used both as the index into the profile's digital sensors and as the
         // bit passed to DecodeState, so it must be a valid index there.
         return profile.DigitalSensors[_din0].DecodeState(value, _din0);
      }

      /// <summary>
      /// Получает словестное описание состояния флага "Признака разгрузки" 
      /// </summary>
      /// <param name="state">Состояние настроечного</param>
      /// <returns>Слово, описывающее состояние датчика</returns>
      public string GetStateString(bool state)
      {
         // Fixed Russian text returned whatever the UI culture is.
         return state ? "разгрузка" : "кузов опущен";
      }
   }
}
