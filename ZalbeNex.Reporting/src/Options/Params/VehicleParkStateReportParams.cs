/*
 * Holds vehicle park state report settings. Vehicles is internal and XmlIgnore, so code outside
 * the assembly supplies it only through SetVehicles; the stop threshold is serialized through an
 * ISO 8601 string, so 30 minutes is written as PT30M.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Options.Params
{
    public class VehicleParkStateReportParams
    {
        [XmlIgnore]
        public DateTime BeginDateTime { get; set; }

        [XmlIgnore]
        public DateTime EndDateTime { get; set; }

        [XmlIgnore]
        public DateTime CurrentDate { get; set; }

        [XmlIgnore]
        public TimeSpan PreviousStopMinTime { get; set; }

        [XmlElement("PreviousStopMinTime")]
        public string PreviousStopMinTimeXml
        {
            get { return System.Xml.XmlConvert.ToString(PreviousStopMinTime); }
            set { PreviousStopMinTime = string.IsNullOrEmpty(value) ? TimeSpan.Zero : System.Xml.XmlConvert.ToTimeSpan(value); }
        }

        public bool IncludeMap { get; set; }

        [XmlIgnore]
        internal List<Vehicle> Vehicles { get; set; }

        [XmlIgnore]
        public VehicleParkStateReportColumns ReportColumns { get; set; }

        public string DirectoryPath { get; set; }

        public bool IsNeedToSaveMap { get; set; }

        /// <summary>
        /// XmlSerializer runs this constructor before reading XML, so the 30-minute threshold and
        /// map folder remain when the document lacks those elements; the folder ends in a backslash
        /// so a file name can be appended directly.
        /// </summary>
        public VehicleParkStateReportParams()
        {
            PreviousStopMinTime = TimeSpan.FromMinutes(30);
            DirectoryPath = Application.StartupPath + "\\" + "Maps" + "\\";
        }

        public void SetVehicles(List<Vehicle> vehicles)
        {
            Vehicles = vehicles;
        }
    }
}
