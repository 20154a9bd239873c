namespace ZalbeNex.Reporting.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using ZalbeNex.Data.Routes;
    using ZalbeNex.Data.Vehicles;
    using ZalbeNex.Reporting.Base;
    using ZalbeNex.Reporting.Options.Columns;
    using ZalbeNex.Reporting.Options.Params;
    using ZalbeNex.Reporting.ReportHelpers;

    /// <summary>
    /// отчет о состоянии парка транспортных средств
    /// </summary>
    public class VehicleParkStateReportObject : ReportBaseObject, IMapElement
    {
        /// <summary>
        /// Gets or sets ReportData.
        /// </summary>
        public List<VehicleState> ReportData { get; set; }

        /// <summary>
        /// Gets or sets Params.
        /// </summary>
        public VehicleParkStateReportParams Params { get; set; }

        /// <summary>
        /// Gets or sets ReportColumns.
        /// </summary>
        public VehicleParkStateReportColumns ReportColumns { get; set; }

        /// <summary>
        /// Gets or sets MapView.
        /// </summary>
        public Image MapView { get; set; }

        /// <summary>
        /// Gets MapWidth.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int MapWidth { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether IncludeMap.
        /// </summary>
        public bool IncludeMap { get; set; }

        /// <summary>
        /// Gets or sets CurrentDate.
        /// </summary>
        public DateTime CurrentDate { get; set; }

        /// <summary>
        /// Gets or sets Routes.
        /// </summary>
        internal Dictionary<Vehicle, Route> Routes { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VehicleParkStateReportObject"/> class.
        /// </summary>
        public VehicleParkStateReportObject()
        {
            // Params and ReportData start non-null so filling code and templates can rely on them;
            // ReportColumns and MapView start null.
            this.ReportData = new List<VehicleState>();
            this.Params = new VehicleParkStateReportParams();
            this.Routes = new Dictionary<Vehicle, Route>();
            // Map image width for this report; private setter and XmlIgnore keep it fixed and out
            // of the XML.
            this.MapWidth = 1087;
        }
    }
}
