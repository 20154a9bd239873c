/*
 * Contract for a zone-control analyzer. It turns a replicated data event, the vehicles and the
 * geozone event rules into alarm messages.
 */
using System.Collections.Generic;
using Microsoft.Ccr.Core;
using ZalbeNex.Core.Replication;
using ZalbeNex.Data;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database.DAO.Entities;

namespace ZalbeNex.Core.Events.ControlAnalyzer
{
    public interface IZoneControlAnalyzer
    {
        /// <summary>
        /// Besides returning alarms, the analyzer receives a CCR port to which it can post
        /// notification messages.
        /// </summary>
        List<AlarmMessage> Analyze(ReplicatorDataEvent arg, VehicleCollection vehicles, List<GeoZoneEventRule> eventRules, Port<NotificationMessage> notificationMessagePort);
    }
}
