/*
 * Holds the fuel group report: one record per vehicle with fuel-up and fuel-down counts and
 * totals, driver and route list identifiers, and fuel spent by mode. It also holds the column
 * settings that control display. The constructor creates both the object list and the column
 * settings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Objects
{
    public class FuelGroupReportObject : Base.ReportBaseObject
    {
        public List<FuelGroupVehicleReport> Objects { get; set; }

        public FuelGroupReportColumns ReportColumns { get; set; }

        public FuelGroupReportObject() : base()
        {
            Objects = new List<FuelGroupVehicleReport>();
            ReportColumns = new FuelGroupReportColumns();
        }
    }

    public class FuelGroupVehicleReport
    {
        /// <summary>
        /// Properties marked XmlAttribute become attributes; the FuelSpent* values below have no
        /// marker and are written as child elements.
        /// </summary>
        [XmlAttribute]
        public int FuelUpCount { get; set; }

        [XmlAttribute]
        public double FuelUpTotal { get; set; }

        [XmlAttribute]
        public int FuelDownCount { get; set; }

        [XmlAttribute]
        public double FuelDownTotal { get; set; }

        [XmlAttribute]
        public double Stage { get; set; }

        /// <summary>
        /// An int, unlike the double FuelDownTotal above; the two are separate values.
        /// </summary>
        [XmlAttribute]
        public int TotalFuelDown { get; set; }

        [XmlAttribute]
        public string ObjectName { get; set; }

        [XmlAttribute]
        public string DriverName { get; set; }

        [XmlAttribute]
        public string TabNumber { get; set; }

        [XmlAttribute]
        public string RouteListNumber { get; set; }

        /// <summary>
        /// Per-mode totals: move, idle, work and no-GPS, then the overall total.
        /// </summary>
        public double FuelSpentTotalsMove { get; set; }

        public double FuelSpentTotalsIdle { get; set; }

        public double FuelSpentTotalsWork { get; set; }

        public double FuelSpentTotalsNoGps { get; set; }

        public double FuelSpentTotal { get; set; }

        /// <summary>
        /// Fact and norm pairs for move, idle and work, followed by the no-GPS value.
        /// </summary>
        public double FuelSpentMoveFact { get; set; }

        public double FuelSpentMoveNorm { get; set; }

        public double FuelSpentIdleFact { get; set; }

        public double FuelSpentIdleNorm { get; set; }

        public double FuelSpentWorkFact { get; set; }

        public double FuelSpentWorkNorm { get; set; }

        public double FuelSpentNoGps { get; set; }
    }
}
