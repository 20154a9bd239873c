using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Combine different type of sensors information to get synthetic agriculture sensor:
    /// reaper is ON/OFF
    /// unloading is ON/OFF
    /// bunker is filled
    /// height of the reaper
    /// </summary>
    [Serializable]
    public class AgricultureSensor : SensorBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AgricultureSensor"/> class.
        /// </summary>
        public AgricultureSensor()
            : base()
        {
            Name = Properties.Resources.AgricultureSensor_AgricultureSensor_;
            Description = Properties.Resources.AgricultureSensor_AgricultureSensorDescr;
            // mark all sensors as not used
            Reaper = -1;
            ReaperHeight = -1;
            Unloading = -1;
            BunkerFilling = -1;
        }
        /// <summary>
        /// Reaper sensor input number. -1 means "undefined".
        /// </summary>
        public int Reaper { get; set; }
        /// <summary>
        /// Gets information about the Reaper.
        /// </summary>
        /// <param name="pt">Route point.</param>
        /// <param name="profile">Device profile.</param>
        public bool IsReaperOn(RoutePoint pt, DeviceProfile profile)
        {
            return IsDiscreteSensorOn(pt, profile, Reaper);
        }
        /// <summary>
        /// Gets the reaper state array for points
        /// </summary>
        /// <param name="points"></param>
        /// <param name="profile"></param>
        /// <returns></returns>
        public bool[] GetReaperStateArray(List<RoutePoint> points, DeviceProfile profile)
        {
            // The array is parallel to points, so entry i is the reaper state at points[i]. An
            // empty list gives an empty array, and with Reaper at -1 every entry is false.
            bool[] res = new bool[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                res[i] = IsDiscreteSensorOn(points[i], profile, Reaper);
            }
            return res;
        }
        /// <summary>
        /// Returns "true" if reaper sensor defined.
        /// </summary>
        [XmlIgnore]
        public bool IsReaperEnabled
        {
            // Any value from 0 up counts as defined. Every negative value counts as unused, which
            // matches the din < 0 check in IsDiscreteSensorOn.
            get { return Reaper > -1; }
        }
        /// <summary>
        /// Reaper height sensor (analog sensor index), 
        /// -1 if not used.
        /// </summary>
        public int ReaperHeight { get; set; }
        /// <summary>
        /// Gets the value of reaper height sensor in point "pt".
        /// Returns "0" if the reaper height sensor is not used.
        /// </summary>
        /// <returns></returns>
        public double ReaperHeightValue(RoutePoint pt)
        {
            // This check keeps -1 from being used as an index into AnalogValues. An unused sensor
            // returns 0, which cannot be told apart from a real zero reading.
            if (ReaperHeight >= 0)
            {
                return pt.AnalogValues[ReaperHeight];
            }
            return 0;
        }
        /// <summary>
        /// "True" if the reaper height is used
        /// </summary>
        [XmlIgnore]
        public bool IsReaperHeightEnabled
        {
            get { return ReaperHeight > -1; }
        }
        /// <summary>
        /// Index of digital sensor used as "unloading" sensor.
        /// If sensor is not used, value is -1.
        /// </summary>
        public Int32 Unloading { get; set; }
        /// <summary>
        /// Gets the "unloading is on" state.
        /// </summary>
        /// <param name="pt">Route point to get information about "unloading".</param>
        /// <param name="profile">Device profile.</param>
        /// <returns>"True" if unloading is on, "false" otherwise.</returns>
        public bool IsUnloadingOn(RoutePoint pt, DeviceProfile profile)
        {
            return IsDiscreteSensorOn(pt, profile, Unloading);
        }
        /// <summary>
        /// Returns "true" if unloading digital sensor settings defined.
        /// </summary>
        [XmlIgnore]
        public bool IsUnloadingEnabled
        {
            get { return Unloading > -1; }
        }
        /// <summary>
        /// Gets the unloading state array for points
        /// </summary>
        /// <param name="points"></param>
        /// <param name="profile"></param>
        /// <returns></returns>
        public bool[] GetUnloadingStateArray(List<RoutePoint> points, DeviceProfile profile)
        {
            // Same layout as the reaper array: one entry per point, in the same order, and all
            // false while Unloading is -1.
            bool[] res = new bool[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                res[i] = IsDiscreteSensorOn(points[i], profile, Unloading);
            }
            return res;
        }
        /// <summary>
        /// Index of digital sensor used as "bunker filling" sensor.
        /// If sensor is not used, value is -1.
        /// </summary>
        public Int32 BunkerFilling { get; set; }
        /// <summary>
        /// Gets the "bunker is filled" state.
        /// </summary>
        /// <param name="pt">Route point to get information.</param>
        /// <param name="profile">Device profile.</param>
        /// <returns>"True" if bunker is filled (vehicle filling bunker), "false" otherwise.</returns>
        public bool IsBunkerFillingOn(RoutePoint pt, DeviceProfile profile)
        {
            return IsDiscreteSensorOn(pt, profile, BunkerFilling);
        }
        /// <summary>
        /// Returns "true" if bunker is beeing filled digital sensor settings defined.
        /// </summary>
        [XmlIgnore]
        public bool IsBunkerFillingEnabled
        {
            get { return BunkerFilling > -1; }
        }
        /// <summary>
        /// Gets the bunker filling state array for points
        /// </summary>
        /// <param name="points"></param>
        /// <param name="profile"></param>
        /// <returns></returns>
        public bool[] GetBunkerFillingStateArray(List<RoutePoint> points, DeviceProfile profile)
        {
            // Same layout as the reaper array: one entry per point, in the same order, and all
            // false while BunkerFilling is -1.
            bool[] res = new bool[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                res[i] = IsDiscreteSensorOn(points[i], profile, BunkerFilling);
            }
            return res;
        }

        private bool IsDiscreteSensorOn(RoutePoint pt, DeviceProfile profile, Int32 din)
        {
            // An unused input reads as off without touching the profile or the point, so callers
            // need not check the Is...Enabled flags first.
            if (din < 0)
            {
                return false;
            }
            // The same number indexes the profile's DigitalSensors and is passed as the input
            // number for decoding the raw DIG_IO word, so the two numberings must match. Inversion
            // comes from the profile, so the same raw bits can decode differently under another
            // profile.
            bool inverted = profile.DigitalSensors[din].Inverted;
            return DeviceProfiles.Sensors.Digital.DigitalSensorCollection.DecodeInputState(
                pt.DIG_IO, din, inverted);
        }

        /// <summary>
        /// Track value. If reaper height sensor value is below this limit,
        /// reaper considered as being on ground.
        /// </summary>
        public double ReaperHeightLimit { get; set; }
        /// <summary>
        /// Reaper width
        /// </summary>
        public double ReaperWidth { get; set; }
    }
}
