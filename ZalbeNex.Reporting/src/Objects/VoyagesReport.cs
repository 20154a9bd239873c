namespace ZalbeNex.Reporting.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using ZalbeNex.Data.MapZones;
    using ZalbeNex.Data.Routes;
    using ZalbeNex.Reporting.Base;
    using ZalbeNex.Reporting.Options.Columns;
    using ZalbeNex.Reporting.Properties;
    using ZalbeNex.Reporting.ReportHelpers;

    /// <summary>
    /// отчет о проездке
    /// </summary>
    public class VoyagesReportObject : ReportBaseObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VoyagesReportObject"/> class.
        /// </summary>
        public VoyagesReportObject()
        {
            // Columns and data start non-null so templates and fillers can use them at once.
            this.ReportColumns = new VoyagesReportColumns();
            this.ReportData = new List<VoyageState>();
        }

        /// <summary>
        /// Gets or sets ReportColumns.
        /// </summary>
        public VoyagesReportColumns ReportColumns { get; set; }

        /// <summary>
        /// Gets or sets ReportData.
        /// </summary>
        public List<VoyageState> ReportData { get; set; }
    }

    /// <summary>
    /// состояние проездки
    /// </summary>
    public class VoyageState : IMapElement
    {
        /// <summary>
        /// Gets or sets Voyages.
        /// </summary>
        public List<Voyage> Voyages { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether ShowOnlyTotals.
        /// </summary>
        public bool ShowOnlyTotals { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether IncludeMap.
        /// </summary>
        public bool IncludeMap { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SeparatePictures.
        /// </summary>
        public bool SeparatePictures { get; set; }

        /// <summary>
        /// Gets or sets ObjectName.
        /// </summary>
        public string ObjectName { get; set; }

        /// <summary>
        /// Gets or sets TerminalNumber.
        /// </summary>
        public string TerminalNumber { get; set; }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="VoyageState"/> class.
        /// </summary>
        public VoyageState()
        {
            // Voyages starts empty so an object with no trips still serializes an empty list.
            this.Voyages = new List<Voyage>();
        }

        /// <summary>
        /// Gets or sets MapView.
        /// </summary>
        public Image MapView { get; set; }
        
        /// <summary>
        /// Gets MapWidth.
        /// </summary>
        public int MapWidth
        {
            get
            {
                // Fixed map width for this per-object map; a getter only, so XmlSerializer does
                // not write it.
                return 750;
            }
        }
    }

    /// <summary>
    /// проездка транспортного средства
    /// </summary>
    public class Voyage : IMapElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Voyage"/> class.
        /// </summary>
        public Voyage()
        {
            // Same width as the per-object map in VoyageState.
            this.MapWidth = 750;
            this.Events = new List<VoyageEvent>();
            this.BasePeriods = new List<RoutePeriodBase>();
            // Events, base periods and visited zones start empty; VisitedZonesInfo relies on
            // VisitedZones being non-null.
            this.VisitedZones = new MapZoneCollection();
        }

        /// <summary>
        /// Gets or sets MapView.
        /// </summary>
        public Image MapView { get; set; }

        /// <summary>
        /// Gets or sets MapWidth.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int MapWidth { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsHaveBreakPeriod.
        /// </summary>
        internal bool IsHaveBreakPeriod { get; set; }

        /// <summary>
        /// Gets or sets BeginDateTime.
        /// </summary>
        internal DateTime BeginDateTime { get; set; }

        /// <summary>
        /// Gets or sets EndDateTime.
        /// </summary>
        internal DateTime EndDateTime { get; set; }

        /// <summary>
        /// Gets or sets BasePeriods.
        /// </summary>
        internal List<RoutePeriodBase> BasePeriods { get; set; }

        /// <summary>
        /// Gets or sets VisitedZones.
        /// </summary>
        internal MapZoneCollection VisitedZones { get; set; }

        /// <summary>
        /// Gets or sets Stage.
        /// </summary>
        internal double Stage { get; set; }

        /// <summary>
        /// Gets or sets Events.
        /// </summary>
        public List<VoyageEvent> Events { get; set; }

        /// <summary>
        /// Gets or sets Header.
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Gets VoyageInfo.
        /// </summary>
        public string VoyageInfo
        {
            get
            {
                // Header must hold at least two space-separated words, or indexing parts[1]
                // throws; only the first two are shown.
                var parts = Header.Split(' ');
                return string.Format("{0} {1}", parts[0], parts[1]);
            }
        }

        /// <summary>
        /// Gets BeginDateInfo.
        /// </summary>
        public string BeginDateInfo
        {
            get
            {
                var dateTime = this.BeginDateTime;
                // Date uses the current culture's short format, while time goes through
                // TimeFormatter as hours and minutes.
                return string.Format("{0} {1}", dateTime.ToShortDateString(), TimeFormatter.ToString(dateTime.TimeOfDay, TimeFormatType.HoursAndMinutes));
            }
        }

        /// <summary>
        /// Gets EndDateInfo.
        /// </summary>
        public string EndDateInfo
        {
            get
            {
                var dateTime = this.EndDateTime;
                return string.Format("{0} {1}", dateTime.ToShortDateString(), TimeFormatter.ToString(dateTime.TimeOfDay, TimeFormatType.HoursAndMinutes));
            }
        }

        /// <summary>
        /// Gets DurationInfo.
        /// </summary>
        public string DurationInfo
        {
            get
            {
                // A negative span results if EndDateTime is before BeginDateTime; both default to
                // DateTime.MinValue, giving zero.
                return TimeFormatter.ToString(this.EndDateTime.Subtract(this.BeginDateTime), TimeFormatType.HoursAndMinutes);
            }
        }

        /// <summary>
        /// Gets StageInfo.
        /// </summary>
        public string StageInfo
        {
            get
            {
                // The asterisk flags a trip containing a break period, so its mileage may be
                // incomplete.
                string info = this.IsHaveBreakPeriod ? "*" : string.Empty;
                info = info + this.Stage.ToString("0.0") + " км";
                return info;
            }
        }

        /// <summary>
        /// Gets VisitedZonesInfo.
        /// </summary>
        public string VisitedZonesInfo
        {
            get
            {
                var infoBuilder = new StringBuilder();
                // Zone names are joined with ", "; no zones gives an empty string.
                foreach (var visitedZone in this.VisitedZones)
                {
                    if (infoBuilder.Length > 0)
                    {
                        infoBuilder.Append(", ");
                    }

                    infoBuilder.Append(visitedZone.ZoneName);
                }

                return infoBuilder.ToString();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating HasBreakes.
        /// </summary>
        public bool HasBreakes { get; set; }
    }

    /// <summary>
    /// событие проездки
    /// </summary>
    public class VoyageEvent
    {
        /// <summary>
        /// Gets or sets BeginDateTime.
        /// </summary>
        internal DateTime BeginDateTime { get; set; }

        /// <summary>
        /// Gets or sets EndDateTime.
        /// </summary>
        internal DateTime EndDateTime { get; set; }

        /// <summary>
        /// Gets Duration.
        /// </summary>
        internal TimeSpan Duration
        {
            get
            {
                return this.EndDateTime.Subtract(this.BeginDateTime);
            }
        }

        /// <summary>
        /// Gets or sets EventType.
        /// </summary>
        internal EventType EventType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsMovePart.
        /// </summary>
        internal bool IsMovePart { get; set; }

        /// <summary>
        /// Gets or sets Stage.
        /// </summary>
        internal double Stage { get; set; }

        /// <summary>
        /// Gets or sets StageCounter.
        /// </summary>
        internal double StageCounter { get; set; }
        
        /// <summary>
        /// Gets or sets BasePeriods.
        /// </summary>
        internal List<RoutePeriodBase> BasePeriods { get; set; }
        
        /// <summary>
        /// Gets or sets EventNumber.
        /// </summary>
        public int EventNumber { get; set; }

        /// <summary>
        /// Gets or sets Description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets Address.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Gets StageCounterInfo.
        /// </summary>
        public string StageCounterInfo
        {
            get
            {
                // Negative values, and NaN since the comparison fails, mean "no counter" and show
                // as an empty cell; zero still shows "0.0 км".
                if (!(this.StageCounter > -1))
                {
                    return "";
                }

                return this.StageCounter.ToString("0.0") + " км";
            }
        }

        /// <summary>
        /// Gets StageInfo.
        /// </summary>
        public string StageInfo
        {
            get
            {
                if (!(this.Stage > -1))
                {
                    return "";
                }

                return this.Stage.ToString("0.0") + " км";
            }
        }

        /// <summary>
        /// Gets EventCode.
        /// </summary>
        public int EventCode
        {
            get
            {
                // The numeric code of EventType is exposed because the enum itself is internal and
                // not serialized.
                return Convert.ToInt32(this.EventType);
            }
        }

        /// <summary>
        /// Gets BeginDateInfo.
        /// </summary>
        public string BeginDateInfo
        {
            get
            {
                // Parts of a move show time only, since they fall within the day of their parent
                // event.
                if (this.EventType == EventType.Move && this.IsMovePart)
                {
                    var dateTime = this.BeginDateTime;
                    return dateTime.ToString("HH:mm:ss");
                }
                else if (this.EventType != EventType.Base || this.StageCounterInfo.StartsWith("0"))
                {
                    return this.BeginDateTime.ToString("dd.MM.yyyy HH:mm");
                }

                return "";
            }
        }

        /// <summary>
        /// Gets EndDateInfo.
        /// </summary>
        public string EndDateInfo
        {
            get
            {
                if (this.EventType == EventType.Move && IsMovePart)
                {
                    var dateTime = this.EndDateTime;
                    return dateTime.ToString("HH:mm:ss");
                }
                else if (this.EventType == EventType.Base && this.StageCounterInfo.StartsWith("0"))
                {
                    return "";
                }

                return this.EndDateTime.ToString("dd.MM.yyyy HH:mm");
            }
        }

        /// <summary>
        /// Gets DurationInfo.
        /// </summary>
        public string DurationInfo
        {
            get
            {
                // Relies on StageCounterInfo, so a counter below -1 is empty and never starts with
                // "0".
                if (this.EventType == EventType.Base && this.StageCounterInfo.StartsWith("0"))
                {
                    return "";
                }

                return TimeFormatter.ToString(this.Duration, TimeFormatType.HoursAndMinutes);
            }
        }
    }
}
