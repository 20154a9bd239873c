/*
 * Holds special equipment group report settings. Vehicle groups and period are XmlIgnore, the
 * chart, type-code and calculation options persist, and the constructor creates an empty group
 * list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    [Serializable]
    public class SpecialEquipmentGroupReportParams
    {
        [XmlIgnore]
        public System.TimeSpan FilterTime { get; set; }

        /// <summary>
        /// FilterTime travels as an ISO 8601 duration element, so 90 seconds becomes PT1M30S; an
        /// empty element reads back as TimeSpan.Zero instead of going through XmlConvert.
        /// </summary>
        [XmlElement("FilterTime")]
        public string FilterTimeXml
        {
            get { return XmlConvert.ToString(FilterTime); }
            set { FilterTime = string.IsNullOrEmpty(value) ? System.TimeSpan.Zero : XmlConvert.ToTimeSpan(value); }
        }

        [XmlIgnore]
        public List<VehicleGroup> VehiclesGroups { get; set; }

        [XmlIgnore]
        public DateTime BeginDateTime { get; set; }

        [XmlIgnore]
        public DateTime EndDateTime { get; set; }

        public bool ShowTotalChart { get; set; }

        public bool ShowDailyChart { get; set; }

        public int ReportTypeCode { get; set; }

        public bool IsCalculateDut { get; set; }

        public bool IsCalculateDrt { get; set; }

        public SpecialEquipmentGroupReportParams()
        {
            VehiclesGroups = new List<VehicleGroup>();
        }
    }
}
