/*
 * Plain data records for reporting, with no logic: a point-in-time event holding vehicle
 * identifiers, a timestamp, a volume, an address, a LatLon position and an AvozkType, and a base
 * period type holding a serial number, begin and end times, begin and end levels and an amount
 * spent. Three subclasses of the period add GarageNo and GosNo, plus a distance for one and an
 * address and position for another.
 */
using System;
using Scout.Interfaces;
using Scout.SystemTables.BusinessLogic;
using ZalbeNex.Reports.Fuel;

namespace ZalbeNex.Reporting.Builders
{
    internal class FuelEvent
    {
        public string SerialNo { get; set; }

        public string GarageNo { get; set; }

        public string GosNo { get; set; }

        public DateTime DateTime { get; set; }

        public double Volume { get; set; }

        public string Adress { get; set; }

        public LatLon LatLon { get; set; }

        public AvozkType FillingType { get; set; }
    }

    /// <summary>
    /// Satisfies IFuelPeriod and IPeriod through auto-properties alone, so code typed to those
    /// interfaces can take any of the three subclasses below.
    /// </summary>
    internal class FuelPeriod : IFuelPeriod, IPeriod
    {
        public string SerialNo { get; set; }
        /// <summary>
        /// Set independently of the begin and end levels; nothing here keeps it equal to their
        /// difference.
        /// </summary>
        public double FuelSpent { get; set; }
        public double BeginFuelLevel { get; set; }
        public double EndFuelLevel { get; set; }
        public DateTime BeginDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
    }

    internal class MovementEvent : FuelPeriod
    {
        public string GarageNo { get; set; }
        public string GosNo { get; set; }
        public double Distance { get; set; }
    }

    internal class StopEvent : FuelPeriod
    {
        public string GarageNo { get; set; }
        public string GosNo { get; set; }
        public string Adress { get; set; }
        public LatLon LatLon { get; set; }
    }

    /// <summary>
    /// Adds only the vehicle identifiers, with no distance or location, unlike the movement and
    /// stop types.
    /// </summary>
    internal class BreakEvent : FuelPeriod
    {
        public string GarageNo { get; set; }
        public string GosNo { get; set; }
    }
}
