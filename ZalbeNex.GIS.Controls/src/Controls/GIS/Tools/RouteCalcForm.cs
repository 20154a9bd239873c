/*
 * Hosts a route-calculation control in a top-most tool window; the constructor hands it the GIS
 * manager, and closing the window unchecks the toolbar button that opened it.
 */
using System.Windows.Forms;
using ZalbeNex.GIS.Controls;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Controls.GIS.Tools
{
    public partial class RouteCalcForm : BaseForm
    {
        public ToolStripButton btn;

        public ZalbeNex.GIS.Interface.IGISRoute gisRoute;
        
        public RouteCalcForm(GisManager gisManager, ToolStripButton set_btn)
        {
            InitializeComponent();
            btn = set_btn;
            routeCalcControl.SetGisManager(gisManager);
        }

        private void RouteCalc_Load(object sender, System.EventArgs e)
        {
            
        }

        private void RouteCalcFormClosing(object sender, FormClosingEventArgs e)
        {
            // Keeps the toolbar button in step with the window being closed.
            btn.Checked = false;
        }
    }
}
