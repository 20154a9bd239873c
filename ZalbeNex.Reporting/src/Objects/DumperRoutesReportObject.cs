/*
 * Models a dumper voyages report: voyages grouped per vehicle, the routes from loading to
 * unloading points, overall totals and an optional tally sheet. Each voyage and route keeps its
 * loading and unloading map zones internally next to the display names of those points, and route
 * groups collect routes that share a loading point. Routes can be duplicated shallowly through
 * Clone or Copy, and per-vehicle route info keeps its total stage internally beside the public
 * average.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Objects
{
    public class DumpersVoyagesReportObject : ReportBaseObject
    {
        public DumpersVoyagesReportObject()
        {
            // Only GroupedVoyages is created here; Totals, TallySheet and ReportColumns stay null
            // until assigned.
            GroupedVoyages = new List<DumperVoyages>();
        }

        public List<DumperVoyages> GroupedVoyages { get; set; }

        public DumpersVoyagesTotals Totals { get; set; }

        public List<GroupedRoutes> TallySheet { get; set; }

        public string UserName { get; set; }

        public bool IsTotalsReport { get; set; }

        public bool IsTallySheetIncluded { get; set; }

        public DumpersVoyagesReportColumns ReportColumns { get; set; }
    }

    public class DumpersVoyagesTotals
    {
        public DumpersVoyagesTotals()
        {
            AllRoutes = new List<DumperRouteGroup>();
        }

        public List<DumperRouteGroup> AllRoutes { get; set; }

        public double TotalStage { get; set; }

        public int TotalTippings { get; set; }

        public int VoyagesCount { get; set; }
    }

    public class DumperVoyages
    {
        public DumperVoyages()
        {
            Voyages = new List<DumperVoyage>();
            Routes = new List<DumperRoute>();
        }

        public List<DumperVoyage> Voyages { get; set; }
        public List<DumperRoute> Routes { get; set; }

        public double Stage { get; set; }

        public int TotalTippings { get; set; }

        public string GosNumber { get; set; }

        public int TerminalId { get; set; }
    }

    public class DumperVoyage
    {
        public DumperVoyage()
        {
            // UnloadingPoint and UnloadingZones start empty, while LoadingPoint and LoadingZone
            // start null.
            UnloadingPoint = string.Empty;
            UnloadingZones = new List<IMapZone>();
        }

        public int VoyageNumber { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public TimeSpan Duration
        {
            get
            {
                // Computed on every read with no clamping, so an EndDateTime before BeginDateTime
                // gives a negative TimeSpan.
                return EndDateTime.Subtract( BeginDateTime );
            }
        }

        public double Stage { get; set; }

        public string LoadingPoint { get; set; }

        public string UnloadingPoint { get; set; }

        public int TippingsCount { get; set; }

        internal IMapZone LoadingZone { get; set; }
        internal List<IMapZone> UnloadingZones { get; set; }
    }

    public class DumperRouteGroup
    {
        public DumperRouteGroup()
        {
            Routes = new List<DumperRoute>();
        }

        public string LoadingPoint { get; set; }

        public int TotalVoyages { get; set; }

        public List<DumperRoute> Routes { get; set; }

        internal IMapZone LoadingZone { get; set; }
    }

    /// <summary>
    /// Clone and Copy both use MemberwiseClone, a shallow copy: the copy shares the original's
    /// UnloadingZones list and zone objects, so adding a zone through one shows up in the other.
    /// </summary>
    public class DumperRoute : System.ICloneable
    {
        public string LoadingPoint { get; set; }
        public string UnloadingPoint { get; set; }

        public double AverageStage { get; set; }
        public int VoyagesCount { get; set; }
        public double TotalStage { get; set; }

        internal IMapZone LoadingZone { get; set; }
        internal List<IMapZone> UnloadingZones { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Same shallow copy as Clone, returned already typed as DumperRoute so callers need no
        /// cast.
        /// </summary>
        public DumperRoute Copy()
        {
            return (DumperRoute)MemberwiseClone();
        }
    }

    public class GroupedRoutes
    {
        public GroupedRoutes()
        {
            Routes = new List<RouteVoyagesStats>();
        }

        public List<RouteVoyagesStats> Routes { get; set; }

        public string LoadingPoint { get; set; }
        public int TotalVoyages { get; set; }
    }

    public class RouteVoyagesStats
    {
        /// <summary>
        /// No constructor creates this list, so Routes starts null, unlike the lists in the other
        /// classes here.
        /// </summary>
        public List<DumperRouteInfo> Routes { get; set; }
        public string Footer { get; set; }
        public int TotalVoyagesCount { get; set; }
    }

    public class DumperRouteInfo
    {
        public string LoadingPoint { get; set; }
        public string GosNumber { get; set; }
        public string UnloadingPoint { get; set; }

        public double AverageStage { get; set; }
        public int VoyagesCount { get; set; }
        /// <summary>
        /// Internal, so the total stays available to code in the assembly while only AverageStage
        /// and VoyagesCount are public.
        /// </summary>
        internal double TotalStage { get; set; }
    }
}
