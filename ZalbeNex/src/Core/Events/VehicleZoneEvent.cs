/*
 * Describes a zone event as parallel lists of digital-input indexes and expected states, with
 * helpers to resolve those indexes against a full sensor collection, compare two events' sensor
 * pairs, and copy an event. The two lists are created lazily, so their properties never return
 * null.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Common;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Drawing;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database;
using ZalbeNex.Database.DAO.Entities;

#endregion

namespace ZalbeNex.Core.Events
{
    public class VehicleZoneEvent : ICloneable
    {
        private List<int> _sensorsDin;

        private List<Boolean> _sensorState;
        
        public int Id { get; set; }

        public VehicleEventType Event { get; set; }

        public string ZoneName { get; set; }

        public List<int> SensorsDin
        {
            // Creates an empty list on first read, so callers can add to it without a null check.
            get { return _sensorsDin ?? (_sensorsDin = new List<int>()); }

            set { _sensorsDin = value; }
        }

        public List<Boolean> SensorState
        {
            get { return _sensorState ?? (_sensorState = new List<bool>()); }

            set { _sensorState = value; }
        }

        /// <summary>
        /// Each entry of SensorsDin is used as a position in allDigitalSensors, so order and
        /// duplicates carry over into the result.
        /// </summary>
        public DigitalSensorCollection GetDigitalSensors(DigitalSensorCollection allDigitalSensors)
        {
            var result = new DigitalSensorCollection();

            foreach (int index in SensorsDin)
            {
                result.Add(allDigitalSensors[index]);
            }

            return result;
        }

        /// <summary>
        /// Only the sensor lists are compared, pair by pair at each position; Id, Event and
        /// ZoneName are ignored. For example, states [true] with indexes [3] on both events gives
        /// true.
        /// </summary>
        public static bool IsIdentically(VehicleZoneEvent a, VehicleZoneEvent b)
        {
            bool result = a.SensorState.Count == b.SensorState.Count && a.SensorsDin.Count == b.SensorsDin.Count;

            for (int i = 0; result && i < a.SensorState.Count; i++)
            {
                result = a.SensorState[i].Equals(b.SensorState[i]) && a.SensorsDin[i] == b.SensorsDin[i];
            }

            return result;
        }

        public override string ToString()
        {
            string result = String.Format("{0} {1} {2}", ZoneName, Event, SensorState);

            return result;
        }

        #region Implementation of ICloneable

        /// <summary>
        /// ToList gives the copy its own lists, so later edits to one event's lists don't reach the
        /// other.
        /// </summary>
        public object Clone()
        {
            var other = new VehicleZoneEvent
                            {
                                Id = Id,
                                Event = Event,
                                ZoneName = ZoneName,
                                SensorsDin = SensorsDin.ToList(),
                                SensorState = SensorState.ToList()
                            };

            return other;
        }

        #endregion
    }
}
