/*
 * Data for the tech objects work report: TechObjectsWorkReportObject holds a column set and two
 * lists of TechObject rows, one for detail data and one for totals. Each TechObject describes one
 * period of an object, with its times, zone, distance, idle, work and move times, fuel values and
 * row flags, and it implements IFuelPeriod.
 */
using System.Xml.Serialization;
using Scout.Interfaces;

using System;
using System.Collections.Generic;
using ZalbeNex.Data;
using ZalbeNex.Data.Routes;

using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Objects
{
    using System.Collections.Generic;
    using System.Security.Permissions;

    class TechObjectsWorkReportObject : ReportBaseObject
    {
        public TechObjectsWorkReportObject()
        {
            // Both lists start empty, and a new column set is built for each report object.
            ReportColumns = new TechObjectsWorkReportColumns();
            ReportData = new List<TechObject>();
            TotalData = new List<TechObject>();
        }


        public TechObjectsWorkReportColumns ReportColumns { get; set; }

        public List<TechObject> TotalData { get; set; }

        public List<TechObject> ReportData { get; set; }
    }

    public class TechObject : IFuelPeriod
    {
        public TechObject()
        {
            Points = new List<RoutePoint>();
        }

        public int Numeration { get; set; }

        public int DowntimeCount { get; set; }

        public int TechObjectsCount { get; set; }

        public int ColorIndex { get; set; }

        public bool IsMotorSensorPresent { get; set; }

        public bool IsFuelSensorPresent { get; set; }

        public string GroupName { get; set; }

        public string TechObjectName { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public string ZoneName { get; set; }

        public TimeSpan Duration { get; set; }


        #region Доп. информация о периоде

        /// <summary>
        /// Internal access and the attribute both keep these raw points out of XML; the constructor
        /// starts them as an empty list.
        /// </summary>
        [XmlIgnore]
        internal List<RoutePoint> Points { get; set; }


        public double Distance { get; set; }

        public TimeSpan IdleTime { get; set; }

        public TimeSpan WorkedTime { get; set; }

        public TimeSpan MovedTime { get; set; }

        /// <summary>
        /// The percentages are stored as whole numbers and are not computed from the TimeSpans in
        /// this class.
        /// </summary>
        public int IdleTimePerc { get; set; }

        public int MovedTimePerc { get; set; }

        public double FillingsDownVolume { get; set; }

        public double Filling { get; set; }

        public double Draining { get; set; }

        public double FuelSpent { get; set; }

        public bool IsLastOne { get; set; }

        public bool IsTotalRow { get; set; }

        public bool IsBold { get; set; }

        public string TotalTime { get; set; }

        public string TotalHours { get; set; }

        #endregion

        public int Id { get; set; }


        public string TerminalSerialNo { get; set; } 
        public double BeginFuelLevel { get; set; }
        public double EndFuelLevel { get; set; }
    }
}
