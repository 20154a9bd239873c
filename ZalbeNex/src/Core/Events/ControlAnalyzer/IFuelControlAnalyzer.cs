/*
 * Contract for a fuel-control analyzer. It takes a replicated data event, the vehicles and the
 * geozone event rules, and returns alarm messages.
 */
using System.Collections.Generic;
using ZalbeNex.Core.Replication;
using ZalbeNex.Data;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database.DAO.Entities;

namespace ZalbeNex.Core.Events.ControlAnalyzer
{
    public interface IFuelControlAnalyzer
    {
        List<AlarmMessage> Analyze(ReplicatorDataEvent arg, VehicleCollection vehicles, List<GeoZoneEventRule> eventRules);
    }
}
