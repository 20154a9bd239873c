/*
 * Contract for an analyzer that checks one replicated data event against the vehicle collection
 * and returns the resulting alarm messages.
 */
using System.Collections.Generic;
using ZalbeNex.Core.Replication;
using ZalbeNex.Data;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Core.Events.ControlAnalyzer
{
    public interface IFVSensorControlAnalyzer
    {
        List<AlarmMessage> Analyze(ReplicatorDataEvent arg, VehicleCollection vehicles);
    }
}
