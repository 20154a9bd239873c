/*
 * Derives the drum rotation state from two digital inputs of a device profile. GetState decodes
 * the inputs selected by DIN0 and DIN1 and combines them into a SensorState. It caches that state
 * in State, which GetStateString turns into text; IsUnloading calls GetState itself.
 */
using ZalbeNex.Data.Properties;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Датчики характеризующие состояние оборота барабана
    /// </summary>
    public class RevolutionSensor : SensorBase
    {
        /// <summary>
        /// Captions are in the same order as SensorState values 0 to 3, because GetStateString
        /// indexes this array by the state's integer value.
        /// </summary>
        private static readonly string[] States = { Resources.NoRotation, Resources.Loading, Resources.Unloading, Resources.SensorError };
        private static string _name = Resources.BarrelRotationSensor;

        #region Варианты состояний
        /// <summary>
        /// Состояние оборота барабанов
        /// </summary>
        public enum SensorState
        {
            /// <summary>
            /// Оборотов нет
            /// </summary>
            Stopped = 0,

            /// <summary>
            /// Загрузка
            /// </summary>
            Loading = 1,

            /// <summary>
            /// Выгрузка
            /// </summary>
            Unloading = 2,

            /// <summary>
            /// Сост. не опр.
            /// </summary>
            Error = 3
        }
        #endregion

        private int _din0;

        /// <summary>
        /// DIN0
        /// </summary>
        public int DIN0
        {
            get
            {
                                       return _din0;
                                   }
            set
            {
                                       _din0 = value;
                                   }
        }
        /// <summary>
        /// Defaults to input 1 while DIN0 defaults to 0, so a new sensor reads digital inputs 0 and
        /// 1.
        /// </summary>
        private int _din1 = 1;

        /// <summary>
        /// DIN1
        /// </summary>
        public int DIN1
        {
            get
            {
                                       return _din1;
                                   }
            set
            {
                                       _din1 = value;
                                   }
        }

        /// <summary>
        /// Текущее состояние
        /// </summary>
        public SensorState State;

        /// <summary>
        /// Инвертированное состояние датчика (датчик загрузки, датчик разгрузки)
        /// </summary>
        public bool InverseRevolution { get; set; }


        public RevolutionSensor() { Name = _name; }

        /// <summary>
        /// Текстовое представление состояния
        /// </summary>
        /// <returns></returns>
        public string GetStateString()
        { return States[(int)State]; }

        /// <summary>
        /// Состояние установлено в - Разгрузка
        /// </summary>
        public bool IsUnloading(DeviceProfile profile, ushort value)
        { return GetState(profile, value) == SensorState.Unloading; }


        /// <summary>
        /// Вычисление состояния 
        /// </summary>
        public SensorState GetState(DeviceProfile profile, ushort value)
        {
                               // Each input is decoded by the profile's digital sensor at that
                               // index, which also receives the index.
                               var din0 = profile.DigitalSensors[_din0].DecodeState(value, _din0);
                               var din1 = profile.DigitalSensors[_din1].DecodeState(value, _din1);

                               // Truth table: neither input gives Stopped and both give Error;
                               // only DIN0 gives Loading and only DIN1 gives Unloading, swapped
                               // when InverseRevolution is set.
                               if (!din0 && !din1)
                                   State = SensorState.Stopped;
                               else if (din0 && !din1)
                                   State = (InverseRevolution ? SensorState.Unloading : SensorState.Loading);
                               else if (!din0 && din1)
                                   State = (InverseRevolution ? SensorState.Loading : SensorState.Unloading);
                               else
                                   State = SensorState.Error;
            
                               // State is overwritten on every call, so GetStateString reflects
                               // the most recent GetState or IsUnloading call.
                               return State;
                           }
    }
}
