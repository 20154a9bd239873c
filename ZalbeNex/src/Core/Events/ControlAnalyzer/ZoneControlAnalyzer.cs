using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Ccr.Core;
using ZalbeNex.Core.Properties;
using ZalbeNex.Core.Replication;
using ZalbeNex.Data;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database.DAO.Entities;

namespace ZalbeNex.Core.Events.ControlAnalyzer
{
    /// <summary>
    /// The zone rules (EventRuleTypeCode.GeoZone): a vehicle of a rule that enters one of its zones
    /// (when the rule controls the entry) or leaves it (when it controls the exit), within the
    /// rule's dates, times and days, raises an alarm, which is posted for the rule's clients. Whether
    /// a vehicle is in a zone is known from its points: the first point it is seen at raises nothing.
    /// </summary>
    public class ZoneControlAnalyzer : IZoneControlAnalyzer
    {
        /// <summary>
        /// Whether a vehicle was in a zone of a rule at its last point, by rule, vehicle and zone.
        /// </summary>
        private readonly Dictionary<string, bool> _inZone = new Dictionary<string, bool>();

        public List<AlarmMessage> Analyze(ReplicatorDataEvent arg, VehicleCollection vehicles, List<GeoZoneEventRule> eventRules, Port<NotificationMessage> notificationMessagePort)
        {
            var alarms = new List<AlarmMessage>();
            var vehicle = vehicles.FindByTerminal(arg.Terminal);
            if (vehicle == null)
                return alarms;
            var points = arg.Query.DataList.OrderBy(p => p.DateTime).Select(p => RoutePointHelper.FromDatabasePack(p, arg.Terminal.ProtocolCode)).ToList();
            foreach (var rule in eventRules.Where(r => r.EventRuleParams.Count > 0 && r.EventRuleParams[0].EventRuleTypeParam == EventRuleTypeCode.GeoZone
                                                      && r.EventRuleVehicles.Any(v => v.Vehicle != null && v.Vehicle.Id == vehicle.Id)))
            {
                var param = rule.EventRuleParams[0];
                foreach (var zone in rule.EventRuleZones.Where(z => z.GeoZone != null))
                {
                    var key = rule.Id + "/" + vehicle.Id + "/" + zone.GeoZoneGuid;
                    foreach (var point in points)
                    {
                        var inZone = zone.GeoZone.CheckPointInZone(point.Lat, point.Lon);
                        bool wasInZone;
                        var known = _inZone.TryGetValue(key, out wasInZone);
                        _inZone[key] = inZone;
                        if (!known || inZone == wasInZone || !(inZone ? param.IsInputParam : param.IsOutputParam) || !IsInPeriod(param, point.DateTime))
                            continue;
                        var alarm = new AlarmMessage
                            {
                                VehicleGosNo = vehicle.GosNumber,
                                VehicleId = vehicle.Id,
                                DateTime = point.DateTime,
                                EventType = inZone ? VehicleEventType.Entered : VehicleEventType.Leave,
                                MessageText = inZone ? string.Format("въехала в зону {0}", zone.GeoZone.Name)
                                                     : string.Format(Resources.EventManager_CheckGeoZoneRule_OutOfZone, zone.GeoZone.Name),
                                Priority = 1,
                                ShowDialog = param.IsShowAlarmMessageParam,
                                Point = point
                            };
                        alarms.Add(alarm);
                        notificationMessagePort.Post(new NotificationMessage { Rule = rule, Alarm = alarm });
                    }
                }
            }
            return alarms;
        }

        /// <summary>
        /// Within the rule's dates, its times of the day and its days of the week, as far as it
        /// controls them.
        /// </summary>
        private static bool IsInPeriod(GeoZoneEventRuleParam param, DateTime time)
        {
            var timeOfDay = time.TimeOfDay.Ticks;
            return (!param.IsDateControlParam || (time >= param.BeginDate.Date && time < param.EndDate.Date.AddDays(1)))
                   && (!param.IsTimeControlParam || (timeOfDay >= param.BeginTime && timeOfDay <= param.EndTime))
                   && (!param.IsDaysOfWeekControlParam || param.GetDay(time.DayOfWeek));
        }
    }
}
