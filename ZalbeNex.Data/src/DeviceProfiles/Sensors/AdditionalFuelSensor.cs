/*
 * A sensor bound to one digital input, chosen by index in DIN0, whose FilterRoute totals how long
 * that input reads as active over a list of route points.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    using ZalbeNex.Data.Properties;

    public class AdditionalFuelSensor : SensorBase
    {
        private readonly string _name = Resources.AdditionalFuelSensor__name;

        private int din0;
        public bool InverseRevolution;

        public int DIN0
        {
            get { return din0; }
            set { din0 = value; }
        }

        public AdditionalFuelSensor()
        {
            Name = _name;
            ID = 0;
        }

        /// <summary>
        /// Each active point adds the time since the previous active point, and the first inactive
        /// point after an active run adds the time since the last active one. Example: active at 0
        /// s and 10 s, inactive at 25 s, active at 30 s gives 10 + 15 = 25 s; a final active point
        /// adds nothing.
        /// </summary>
        public TimeSpan FilterRoute(DigitalSensorCollection sensors, List<RoutePoint> points)
        {
            var result = new TimeSpan();
            RoutePoint first = null;
            var check = false;
            foreach (var p in points)
            {
                if (sensors[din0].DecodeState(p.DIG_IO, din0))
                {
                    result += first != null ? p.DateTime - first.DateTime : TimeSpan.Zero;
                    first = p;
                    check = true;
                }
                else
                {
                    if (check)
                    {
                        result += (p.DateTime - first.DateTime);
                        first = null;
                    }
                    else
                    {
                        first = null;
                    }
                    check = false;
                }
            }

            return result;
        }
    }
}
