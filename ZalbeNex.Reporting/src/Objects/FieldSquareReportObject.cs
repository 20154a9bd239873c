/*
 * Models a field treatment area report: result rows per vehicle and per field, the zones involved
 * and a list of vehicles without sensors. Zones count as equal when their zone id and work type
 * match. Each result row holds area, distance, speed, fuel and time values, nested route point
 * lists and an optional image, and Clone builds a separate copy through a private copy
 * constructor. BeginDateTime and EndDateTime read and write TimeZoneBegin and TimeZoneEnd
 * directly.
 */
using System.Collections.Generic;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Columns;
using Scout.Common.Libraries.Helpers;
using Scout.Interfaces;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Objects
{
    /// <summary>
    /// Has no access modifier, so the class is internal even though the types it holds are public.
    /// </summary>
    class FieldSquareReportObject : ReportBaseObject
    {
        /// <summary>
        /// ResultsForFields and ReportColumns are left null here.
        /// </summary>
        public FieldSquareReportObject()
        {
            ReportData = new List<AgricultureTechObject>();
            Zones = new List<ZoneObject>();
            VehiclesNoSensors = new List<VehicleNoSensors>();
        }

        public List<AgricultureTechObject> ReportData { get; set; }

        public IEnumerable<ZoneObject> Zones { get; set; }

        public List<VehicleNoSensors> VehiclesNoSensors { get; set; }

        public List<AgricultureTechObject> ResultsForFields { get; set; }

        public FieldSquareReportColumns ReportColumns { get; set; }
    }

    public class VehicleNoSensors
    {
        public string Info { get; set; }
    }

    public class ZoneObject : System.IEquatable<ZoneObject>
    {
        public int IdZone { get; set; }

        public string ZoneName { get; set; }

        public int WorkType { get; set; }

        public double Square { get; set; }

        #region Implementation of IEquatable<ZoneObject>

        /// <summary>
        /// Equality ignores ZoneName and Square: zones with the same IdZone and WorkType are equal
        /// whatever their names, and a null other throws NullReferenceException.
        /// </summary>
        public bool Equals( ZoneObject other )
        {
            if( IdZone == other.IdZone && WorkType == other.WorkType )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// XORs the hash of IdZone with that of ZoneName, where a null name adds 0; since an int
        /// hashes to its own value, zone 7 with no name gives 7.
        /// </summary>
        public override int GetHashCode()
        {
            int hashIdZone = IdZone.GetHashCode();
            int hashZoneName = ZoneName == null ? 0 : ZoneName.GetHashCode();
            return hashIdZone ^ hashZoneName;
        }

        #endregion
    }

    public class AgricultureTechObject : System.ICloneable, IFuelPeriod
    {
        public AgricultureTechObject()
        {
            RoutsToImage = new List<List<RoutePoint>>();
        }

        /// <summary>
        /// Used only by Clone; values are copied one by one, so properties not listed, such as
        /// Color, PeriodsCount, the fuel levels or TotalForTechObject, keep their defaults in the
        /// copy.
        /// </summary>
        private AgricultureTechObject( AgricultureTechObject other )
        {
            RoutsToImage = new List<List<RoutePoint>>();
            WidthTools = other.WidthTools;
            GosNumber = other.GosNumber;
            SerialNo = other.SerialNo;
            TimeZoneBegin = other.TimeZoneBegin;
            TimeZoneEnd = other.TimeZoneEnd;
            IdZone = other.IdZone;
            ZoneName = other.ZoneName;
            GroupName = other.GroupName;
            Date = other.Date;
            WorkType = other.WorkType;
            Distance = other.Distance;
            DistanceWithDevice = other.DistanceWithDevice;
            AvgSpeed = other.AvgSpeed;
            Square = other.Square;
            SquareWhisOverlay = other.SquareWhisOverlay;
            FuelSpent = other.FuelSpent;
            Din = other.Din;
            Inverted = other.Inverted;
            // The image is cloned rather than shared, so the two objects hold separate Image
            // instances; a null image stays null.
            if( other.Image != null )
                Image = (System.Drawing.Image) ( other.Image.Clone() );
            Entrance = other.Entrance;
            Output = other.Output;
            USquare = other.USquare;
            TerminalId = other.TerminalId;
            Normа = other.Normа;
            // Each inner point list is passed through Clone and added to the copy's own outer
            // list, which the line above created empty.
            other.RoutsToImage.ForEach( item =>
                    RoutsToImage.Add( (List<RoutePoint>) ( (IList<RoutePoint>) item ).Clone() )
                );
        }

        public float WidthTools { get; set; }

        public string GosNumber { get; set; }

        public string SerialNo { get; set; }

        public System.DateTime TimeZoneBegin { get; set; }

        public System.DateTime TimeZoneEnd { get; set; }

        public int IdZone { get; set; }

        public string ZoneName { get; set; }

        public string GroupName { get; set; }

        public System.DateTime Date { get; set; }

        public int WorkType { get; set; }

        public double Distance { get; set; }

        public double DistanceWithDevice { get; set; }

        public double AvgSpeed { get; set; }

        public double Square { get; set; }

        public double SquareWhisOverlay { get; set; }

        public double FuelSpent { get; set; }

        internal int Din { get; set; }

        internal bool Inverted { get; set; }

        public System.Drawing.Image Image { get; set; }

        public int Entrance { get; set; }

        public int Output { get; set; }

        public double USquare { get; set; }

        /// <summary>
        /// Both constructors create this list empty, so it is not null after construction unless
        /// reassigned.
        /// </summary>
        internal List<List<RoutePoint>> RoutsToImage { get; set; }

        /// <summary>
        /// Builds a new object through the private copy constructor instead of MemberwiseClone, so
        /// the copy does not share the outer RoutsToImage list or the Image with the original.
        /// </summary>
        public object Clone()
        {
            return new AgricultureTechObject( this );
        }

        public AgricultureTechObject TotalForTechObject { get; set; }

        public bool ShowTotalForTechObject { get; set; }

        public string Color { get; set; }

        public int TerminalId { get; set; }

        public bool IsNeedPaint { get; set; }

        public int PeriodsCount { get; set; }

        public double FuelSpentDrt { get; set; }

        public double NormSpent { get; set; }

        public double Normа { get; set; }

        public double NoneProcessedSquare { get; set; }

        public bool IsFuelSensorExists { get; set; }

        public bool IsFuelCalculationSesnorExists { get; set; }

        public double BeginFuelLevel
        {
            get;
            set;
        }

        public double EndFuelLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Has no storage of its own: reading or setting it reads or sets TimeZoneBegin.
        /// </summary>
        public System.DateTime BeginDateTime
        {
            get
            {
                return TimeZoneBegin;
            }
            set
            {
                TimeZoneBegin = value;
            }
        }

        /// <summary>
        /// Same for the end: reading or setting it reads or sets TimeZoneEnd.
        /// </summary>
        public System.DateTime EndDateTime
        {
            get
            {
                return TimeZoneEnd;
            }
            set
            {
                TimeZoneEnd = value;
            }
        }
    }
}
