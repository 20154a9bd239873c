using System;
using System.Collections.Generic;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Helpers.HelpObjects;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Датчик уборочного оборудования of the kind SensorType, on the digital input Din.
    /// </summary>
    [Serializable]
    public class CleaningEquipmentSensor : SensorBase
    {
        public CleaningEquipmentSensor()
        {
            Name = Properties.Resources.CleaningEquipmentSensor_Name;
        }

        public int Din { get; set; }

        public CleaningEquipmentSensorType SensorType { get; set; }

        /// <summary>
        /// The spans of the route in which the equipment's input is on: from the first point that reads it on
        /// to the last one of the run.
        /// </summary>
        public List<TimeIntervalHelpObject> GetInOutTimePreiods(Route route, DeviceProfile profile, int din)
        {
            var periods = new List<TimeIntervalHelpObject>();
            bool inverted = profile.DigitalSensors[din].Inverted;
            TimeIntervalHelpObject open = null;
            foreach (RoutePoint point in route.AllPoints)
            {
                if (DigitalSensorCollection.DecodeInputState(point.DIG_IO, din, inverted))
                {
                    if (open == null)
                    {
                        open = new TimeIntervalHelpObject { SensorWorkBeginning = point.DateTime };
                        periods.Add(open);
                    }
                    open.SensorWorkEnding = point.DateTime;
                }
                else
                {
                    open = null;
                }
            }
            return periods;
        }

        /// <summary>
        /// The distance, in km, driven between neighbouring points that both read the equipment's input on.
        /// </summary>
        public double CalcWorkStage(Route route, DeviceProfile profile)
        {
            bool inverted = profile.DigitalSensors[Din].Inverted;
            List<RoutePoint> points = route.AllPoints;
            double stage = 0;
            for (int i = 1; i < points.Count; i++)
            {
                if (DigitalSensorCollection.DecodeInputState(points[i - 1].DIG_IO, Din, inverted)
                    && DigitalSensorCollection.DecodeInputState(points[i].DIG_IO, Din, inverted))
                {
                    stage += GisHelper.CalcStage(points[i - 1], points[i]);
                }
            }
            return stage;
        }
    }
}
