using System.IO;
using Scout.Common.Helpers;
using ZalbeNex.Core;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.RouteControl
{
    /// <summary>
    /// Describes a controlled route: its track, the kind of vehicle on it, its direction and production
    /// number; the online table tells routes apart by these. DBAccess keeps the online table's layout.
    /// </summary>
    public class RouteDesc
    {
        private static readonly RouteControlColumnsStore _dbAccess = new RouteControlColumnsStore();

        public RouteDesc(VehicleType vehicleType)
        {
            VehicleType = vehicleType;
        }

        public RouteTrack Track { get; set; }

        public string TrackName
        {
            get { return Track == null ? string.Empty : Track.Name; }
        }

        public int Direction { get; set; }

        public int ProductionNumber { get; set; }

        public VehicleType VehicleType { get; set; }

        public static RouteControlColumnsStore DBAccess
        {
            get { return _dbAccess; }
        }
    }

    /// <summary>
    /// The widths of the online table's columns.
    /// </summary>
    public class ColumnsVisibility
    {
        public int CarNumberWidth = 100;
        public int PlaceWidth = 150;
        public int SpeedWidth = 70;
        public int DeltaTimeWidth = 80;
        public int StatusWidth = 90;
        public int IssueWidth = 100;
        public int PlanWidth = 120;
        public int VehicleTime = 90;
        public int PlanTime = 100;
    }

    /// <summary>
    /// Each user's layout of the online table, in RouteControl.&lt;user&gt;.columns beside the settings; a
    /// user without one (or no user) gets the table's own widths.
    /// </summary>
    public class RouteControlColumnsStore
    {
        public ColumnsVisibility LoadColumnsVisibility(string user)
        {
            return SerializationHelper.LoadFromFile<ColumnsVisibility>(FileOf(user)) ?? new ColumnsVisibility();
        }

        private static string FileOf(string user)
        {
            return Path.Combine(Path.GetDirectoryName(Config.FileName), "RouteControl." + (user ?? "all") + ".columns");
        }
    }

    /// <summary>
    /// A route of the online window's list: the description's values it is told apart by.
    /// </summary>
    public class RouteList
    {
        public int Direction { get; set; }

        public int ProductionNumber { get; set; }

        public string TrackName { get; set; }

        public VehicleType VehicleType { get; set; }

        public override string ToString()
        {
            return TrackName;
        }
    }

    /// <summary>
    /// A value of the control of a vehicle's route: the minutes that the route's first zone may lie ahead
    /// while the vehicle still waits for its departure.
    /// </summary>
    public class RouteControlParam
    {
        public RouteControlParam(int minutes)
        {
            Minutes = minutes;
        }

        public int Minutes { get; private set; }
    }
}
