/*
 * Holds one analog sensor's settings: a display name, a use flag and the calibration table that
 * maps its input values to output values. The fields start with defaults, and each property reads
 * or replaces its field directly, with no checks.
 */
using ZalbeNex.Data.Properties;

namespace ZalbeNex.Data.DeviceProfiles.Sensors.Analog
{
    public class AnalogSensorBase
    {
        #region Public properties

        /// <summary>
        /// The default name comes from the project resources, so it is the resource text until Name
        /// is set.
        /// </summary>
        private string name = Resources.AnalogSensor_SensorName;
        /// <summary>
        /// A new sensor starts turned off.
        /// </summary>
        private bool enabled = false;
        /// <summary>
        /// A new sensor starts with an empty table rather than null. The CalibrationPoints setter
        /// can swap in a whole other collection.
        /// </summary>
        private CalibrationPointCollection calibrationPoints = new CalibrationPointCollection();


        /// <summary>
        /// Название датчика
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Флаг показывает использовать ли данный датчик
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
            }
        }

        /// <summary>
        /// Таблица калибровочных точек для датчика
        /// </summary>
        public CalibrationPointCollection CalibrationPoints
        {
            get { return this.calibrationPoints; }
            set { this.calibrationPoints = value; }
        }

        #endregion

    }
}
