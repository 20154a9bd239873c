/*
 * Declares the contract every report implementation follows: identity and description texts, links
 * back to its manager and to the views it fills, a cancellation flag, and building a result from
 * options, then previewing it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Scout.SystemTables;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Reports.Fuel;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Data.Routes;
using Manco.Licensing;
using ZalbeNex.Data.Drawing;
using Stimulsoft.Report;
using ZalbeNex.Data.Interfaces;

namespace ZalbeNex.Reporting.Base
{
    public interface IReportBuilder
    {
        string Name { get; set; }
        string ReportName { get; set; }
        string Description { get; set; }
        IReportManager ReportManager { get; set; }
        List<IReportView> ReportForms { get; set; }
        IReportZedGraphView ReportGraphForm { get; set; }
        bool CancellationPending { get; }
        void SaveReportToXml(object reportObject, string name);
        /// <summary>
        /// Options arrive as a plain object, so each implementation must cast them to its own type;
        /// the result returned here is what PreviewReport takes.
        /// </summary>
        ReportBuilderResult Build(object options);    
        void PreviewReport(ReportBuilderResult reportResult);
    }
}
