/*
 * Settings for a report on a list of vehicles over a time range, choosing whether moves and stops
 * are shown and how short each may be before it is dropped. Default gives a preset that callers
 * then complete with vehicles and dates.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    public class MovesWithFuelReportParams
    {
        /// <summary>
        /// Defaults: moves and stops both shown; no minimum move length, stops under 5 minutes
        /// dropped.
        /// </summary>
        public static MovesWithFuelReportParams Default
        {
            // Each read builds a new object, so changing one result leaves the next Default
            // unchanged; Vehicles and both dates stay unset (null and DateTime.MinValue).
            get
            {
                return new MovesWithFuelReportParams
                           {
                               IsMovesIncluded = true,
                               IsStopsIncluded = true,
                               MinimalMoveMinutes = 0,
                               MinimalStopMinutes = 5,
                               IsStopSpentsIgnored = true,
                               IsSpeedDataIncluded = true
                           };
            }
        }

        /// <summary>
        /// Left out of XML, so a loaded instance has Vehicles null until a caller assigns it.
        /// </summary>
        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public bool IsMovesIncluded { get; set; }

        public bool IsStopsIncluded { get; set; }

        /// <summary>
        /// Both minimum lengths are in minutes; 0 keeps every move.
        /// </summary>
        public int MinimalMoveMinutes { get; set; }

        public int MinimalStopMinutes { get; set; }

        public bool IsStopSpentsIgnored { get; set; }

        public bool IsSpeedDataIncluded { get; set; }
    }
}
