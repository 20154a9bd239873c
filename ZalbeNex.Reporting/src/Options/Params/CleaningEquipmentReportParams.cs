using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    /// <summary>
    /// The groups of cleaning vehicles, the period, and which of the two reports are shown: the groups'
    /// results and the details per vehicle.
    /// </summary>
    public class CleaningEquipmentReportParams
    {
        /// <summary>
        /// Both reports shown.
        /// </summary>
        public static CleaningEquipmentReportParams Default
        {
            get { return new CleaningEquipmentReportParams { BuildResultReport = true, BuildDetailReport = true }; }
        }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        [XmlIgnore]
        public List<VehicleGroup> VehicleGroups { get; set; }

        public bool BuildResultReport { get; set; }

        public bool BuildDetailReport { get; set; }
    }
}
