using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    /// <summary>
    /// Vehicles stay null until a caller sets them.
    /// </summary>
    public class FuelTanksReportParams
    {
        /// <summary>
        /// Defaults: the tanks' fuel drawn over time.
        /// </summary>
        public static FuelTanksReportParams Default
        {
            get { return new FuelTanksReportParams { Graphs = new FuelReportGraphParams { DrawTime = true } }; }
        }

        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public FuelReportGraphParams Graphs { get; set; }

        public bool IncludeExtraOzkFormulars { get; set; }
        
    }
}
