/*
 * Data for the fuel tanks report: for each vehicle, a VehicleReportResult holds one
 * TankReportResult per tank, with a time graph image and its fillings and drainings, plus
 * VehicleTotalResult rows with volumes, counts and stage. FuelTanksReportObject collects these
 * results, the vehicles listed in VehiclesNoSensor, and flags for which graphs to show.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Data.Reports;

using ZalbeNex.Reporting.Base;

using ZalbeNex.Data;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reports.Fuel;

namespace ZalbeNex.Reporting.Objects
{
    using System.Drawing;

    using TankList = System.Collections.Generic.List<TankReportResult>;
    using VehicleResultsList = System.Collections.Generic.List<VehicleReportResult>;

    public class FuelTanksReportObject: ReportBaseObject
    {
        public FuelTanksReportObject()
        {
            // Both lists start empty so that rows can be added without null checks.
            VehiclesNoSensor = new List<VehicleObject>();
            Objects = new VehicleResultsList();
        }

        public List<VehicleObject> VehiclesNoSensor { get; set; }

        /// <summary>
        /// VehicleResultsList is only an alias for List&lt;VehicleReportResult&gt;, as TankList is
        /// for List&lt;TankReportResult&gt;.
        /// </summary>
        public VehicleResultsList Objects { get; set; }

        public bool IsShowFuelGraphTime { get; set; }

        public bool IsShowFuelGraphStage { get; set; }

        public bool IsShowFuelGraphSpeed { get; set; }

        public bool IncludeExtraOzkFormulars { get; set; }    
    }

    public class VehicleReportResult
    {
        public VehicleReportResult()
        {
            TankReport = new TankList();
            VehicleResult = new List<VehicleTotalResult>();
        }

        public string GosNumber { get; set; }

        public TankList TankReport { get; set; }

        public List<VehicleTotalResult> VehicleResult { get; set; }
        public string TerminalSerialNo { get; set; }
    }

    public class TankReportResult
    {
        public TankReportResult()
        {
            FuelFillingsDrainings = new List<FillingDrainingFormular>();
        }

        public string Title { get; set; }

        public Image TimeGraph { get; set; }

        public List<FillingDrainingFormular> FuelFillingsDrainings { get; set; }

        public int TankId { get; set; }
    }

    public class VehicleTotalResult
    {
        public double Stage { get; set; }

        public double Speed { get; set; }

        public double BeginVolume { get; set; }

        public double EndVolume { get; set; }

        public double MinVolume { get; set; }

        public double MaxVolume { get; set; }

        public double FillingsUpVolume { get; set; }

        public double FillingsDownVolume { get; set; }

        public int TotalFillings { get; set; }

        public int TotalDrainigs { get; set; }

        public int TankId { get; set; }

        /// <summary>
        /// No constructor here creates OzkFormulars or ExtraSettings, so both stay null until
        /// assigned.
        /// </summary>
        public List<OzkFormular> OzkFormulars { get; set; }

        public ReportTankFuelOptions ExtraSettings { get; set; }
    }

    public class FillingDrainingFormular
    {
        public DateTime BeginDateTime { get; set; }

        public double Before { get; set; }

        public string FillingType { get; set; }

        public double After { get; set; }

        public double Volume { get; set; }

        public string Place { get; set; }

        /// <summary>
        /// Internal, so a serializer that reads only public members, such as XmlSerializer, does
        /// not write it, while TrackPoint and the other properties are public.
        /// </summary>
        internal bool IsFilling { get; set; }

        public RoutePoint TrackPoint { get; set; }

        public bool IsInInterval { get; set; }
    }

    public class VehicleObject
    {
        public string GosNomer { get; set; }
    }
}
