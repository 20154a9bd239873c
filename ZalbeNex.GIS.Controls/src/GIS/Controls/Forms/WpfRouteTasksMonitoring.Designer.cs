using System.ComponentModel;
using System.Windows.Forms;
using ZalbeNex.Wpf.RouteTaskEditor.Views;
using Telerik.WinControls.UI.Docking;

namespace ZalbeNex.GIS.Controls.Forms
{
    public class WpfRouteTasksMonitoring : ToolWindow
    {
        private IContainer components = null;
        private System.Windows.Forms.Integration.ElementHost _elementHost;
        private MonitoringView CommonView { get; set; }

        public WpfRouteTasksMonitoring()
        {
            this.InitializeComponent();

            this.CommonView = new MonitoringView();
            this._elementHost.Child = this.CommonView;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WpfRouteTasksMonitoring));
            this._elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // WpfRouteTasksMonitoring
            // 
            this.Name = "WpfRouteTasksMonitoring";
            // 
            // _elementHost
            // 
            resources.ApplyResources(this._elementHost, "_elementHost");
            this._elementHost.Name = "_elementHost";
            this._elementHost.Child = null;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this._elementHost);
            this.ResumeLayout(false);
            
        }

        #endregion
    }
}
