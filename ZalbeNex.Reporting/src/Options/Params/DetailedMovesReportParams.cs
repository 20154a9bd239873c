/*
 * Carries the settings for a detailed moves report. The vehicle, period and column set are
 * XmlIgnore, so XmlSerializer persists only the midpoint options, route picture flag, zone flag
 * and zone collection. The constructor creates the column set and zone collection, so both are
 * non-null until a caller replaces them.
 */
using System;
using System.Xml.Serialization;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Options.Params
{
    public class DetailedMovesReportParams
    {
        public enum MidPointsParamType
        {
            Minutes,
            Kilometers
        }

        [XmlIgnore]
        public Vehicle Vehicle { get; set; }

        [XmlIgnore]
        public DateTime BeginDateTime { get; set; }

        [XmlIgnore]
        public DateTime EndDateTime { get; set; }

        public bool AddMoveMidPoints { get; set; }

        public double MidPointsParam { get; set; }

        public MidPointsParamType ParamType { get; set; }

        public bool IncludeRoutePicture { get; set; }

        [XmlIgnore]
        public DetailedMovesReportColumns ReportColumns { get; set; }

        public bool UseZones { get; set; }

        public MapZoneCollection Zones { get; set; }

        public DetailedMovesReportParams()
        {
            ReportColumns = new DetailedMovesReportColumns();
            Zones = new MapZoneCollection();
        }
    }
}
