using System;
using System.Collections.Generic;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.GIS.Interface;
using ZalbeNex.GIS.Interface.MapObjects;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using Wintellect.PowerCollections;

namespace ZalbeNex.Reporting.ReportHelpers
{
    /// <summary>
    /// Builds driving-style events and statistics per profile.
    /// </summary>
    public class DrivingStyleStatsBuilder
    {
        private readonly List<DrivingStyleReportProfile> _profiles;
        private readonly IGisManager _gisManager;

        public DrivingStyleStatsBuilder(List<DrivingStyleReportProfile> profiles, IGisManager gisManager)
        {
            _profiles = profiles;
            _gisManager = gisManager;
        }

        /// <summary>
        /// Speed types create an event with only the begin time set; the end time, maximum speed
        /// and position are filled in later by the Add extension. Acceleration and braking take
        /// their position from the point. Any other type gives null.
        /// </summary>
        private static DrivingStyleEventBase CreateEvent(DrivingStyleEventType type, RoutePoint pt)
        {
            DrivingStyleEventBase e;
            switch (type)
            {
                case DrivingStyleEventType.AllowedSpeedOverdraft:
                case DrivingStyleEventType.CriticalSpeedOverdraft:
                    e = new DrivingStyleSpeedEvent {BeginDateTime = pt.DateTime, Name = "Speed"};
                    break;
                case DrivingStyleEventType.Acceleration:
                case DrivingStyleEventType.Brake:
                    e = new DrivingStyleAccelerationEvent {Latitude = pt.Lat, Longitude = pt.Lon, Name = "Acceleration", DateTime = pt.DateTime};
                    break;
                default:
                    return null;
            }
            e.Type = type;
            return e;
        }

        private static DrivingStyleReportProfile GetAllowedSpeedOverdraftProfile(DrivingStyleReportProfile p)
        {
            return p;
        }

        private static DrivingStyleReportProfile GetKeySelector(KeyValuePair<DrivingStyleReportProfile, VehicleDrivingStyleResults> r)
        {
            return r.Key;
        }

        private static List<DrivingStyleEventBase> GetValue(KeyValuePair<DrivingStyleReportProfile, VehicleDrivingStyleResults> r)
        {
            return r.Value.Events;
        }

        private static DrivingStyleReportProfile Identity(DrivingStyleReportProfile profile)
        {
            return profile;
        }

        /// <summary>
        /// Thresholds at 85 percent of the allowed and critical speeds, for example 60 and 90 give
        /// 51 and 76.5.
        /// </summary>
        private static Pair<double, double> GetAccelerationProfile(DrivingStyleReportProfile profile)
        {
            return new Pair<double, double>(profile.AllowedSpeed * 0.85, profile.CriticalSpeed * 0.85);
        }

        /// <summary>
        /// Returns the critical speed, not an acceleration value.
        /// </summary>
        private static double GetAcceleration(DrivingStyleReportProfile p)
        {
            return p.CriticalSpeed;
        }

        /// <summary>
        /// Only move periods count as movement.
        /// </summary>
        private static bool IsMovePeriod(RoutePeriodBase p)
        {
            return p is RouteMovePeriod;
        }

        private static double GetDurationSeconds(RoutePeriodBase p)
        {
            return p.Duration.TotalSeconds;
        }
    }
}
