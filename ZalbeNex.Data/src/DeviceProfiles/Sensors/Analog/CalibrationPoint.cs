using System;

namespace ZalbeNex.Data.DeviceProfiles.Sensors.Analog
{
    /// <summary>
    /// Точка калибровки
    /// </summary>
    [Serializable]
    public class CalibrationPoint
    {
        private int inputValue = 0; //Входное значение
        private double outputValue = 0.0; // Выходное значение


        /// <summary>
        /// A public parameterless constructor is needed for serialization.
        /// </summary>
        public CalibrationPoint()
        { }

        public CalibrationPoint(int adc_val, double fuel_val)
        {
            this.inputValue = adc_val;
            this.outputValue = fuel_val;
        }

        /// <summary>
        /// Входное значение датчика в АЦП, 0..4095
        /// </summary>
        public int InputValue
        {
            get
            { return this.inputValue; }
            // No range is enforced here, so values outside the documented ADC range are stored as
            // given.
            set { this.inputValue = value; }
        }

        /// <summary>
        /// Выходное значение датчика в величинах
        /// </summary>
        public double OutputValue
        {
            get
            { return this.outputValue; }
            set { this.outputValue = value; }
        }
    }
}
