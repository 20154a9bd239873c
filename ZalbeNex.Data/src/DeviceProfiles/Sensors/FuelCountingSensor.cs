/*
 * Holds the settings of a fuel-consumption counting sensor as serializable auto-properties. The
 * constructor sets its name from resources and MaxSpent to 80, leaving the other properties at
 * zero or false.
 */
using System;
using System.Windows.Forms;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Расчтать расход топлива в ходе
    /// </summary>
    [Serializable]
    public class FuelCountingSensor : SensorBase
    {
        public int DIN0 { get; set; }
        public double K { get; set; }
        public double MaxSpent { get; set; }
        public double MinSpent { get; set; }
        public bool IgnoreIfMove { get; set; }

        public FuelCountingSensor()
        {
            Name = Properties.Resources.FuelCountingSensor_Name;
            MaxSpent = 80;
        }
    }
}
