using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    /// <summary>
    /// Nothing here is initialised, so Vehicles and Graphs stay null until a caller sets them.
    /// </summary>
    public class FuelTanksReportParams
    {
        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public FuelReportGraphParams Graphs { get; set; }

        public bool IncludeExtraOzkFormulars { get; set; }
        
    }
}
