/*
 * Serializable settings for a fuel consumption sensor: either one analog channel with divisor K,
 * or a list of inputs, each with its own channel, divisor, sign inversion and enable flag.
 */
using System;
using System.Collections.Generic;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    [Serializable]
    public class FuelCalculationSesnor : SensorBase
    {
        public int DIN0 { get; set; }
        /// <summary>
        /// When this list is non-empty, MotorSensor sums its enabled entries for each point instead
        /// of reading DIN0 with K.
        /// </summary>
        public List<DrtInput> AinCollection { get; set; }
        public double K { get; set; }
        public double MaxSpent { get; set; }
        public double MinSpent { get; set; }
        public double Density { get; set; }
        public bool IsCalulateDensity { get; set; }
        public Guid Id { get; set; }
        public FuelCalculationSesnor()
		{
			Name = "Датчик раcхода топлива";
			ID = 2;
			MaxSpent = 80;
		}
	}

    public class DrtInput
    {
        public int AIN { get; set; }
        public double K { get; set; }
        public bool Invert { get; set; }
        public bool Enable { get; set; }
    }
}
