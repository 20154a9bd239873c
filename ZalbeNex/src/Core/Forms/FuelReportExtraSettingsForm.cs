using System.Windows.Forms;
using ZalbeNex.Data.Reports;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.Forms
{
    /// <summary>
    /// The fuel sensor's own parameters of the fuel report's algorithm, in a property grid, on a copy of the
    /// sensor's options: OK keeps the copy in <see cref="Options"/>.
    /// </summary>
    public class FuelReportExtraSettingsForm : DialogWithButtonsBaseForm
    {
        public FuelReportExtraSettingsForm(ReportFuelOptions options)
        {
            Options = (ReportFuelOptions)options.Clone();
            Text = "Параметры алгоритма";
            BaseRadPanel.Controls.Add(new PropertyGrid { Name = "propertyGrid", Dock = DockStyle.Fill, SelectedObject = Options, ToolbarVisible = false });
            ClientSize = new System.Drawing.Size(420, 480);
        }

        /// <summary>
        /// The parameters as edited.
        /// </summary>
        public ReportFuelOptions Options { get; private set; }
    }
}
