using System;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    /// <summary>
    /// Nothing here is initialised, so Vehicle stays null until a caller sets it.
    /// </summary>
    public class SpecialEquipmentReportParams
    {
        public TimeSpan FilterTime { get; set; }

        [XmlIgnore]
        public Vehicle Vehicle { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public bool ShowTotalChart { get; set; }

        public bool ShowDailyChart { get; set; }

        public bool ShowOnlyTotals { get; set; }
    }
}
