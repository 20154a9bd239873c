using System.ComponentModel;
using System.Windows.Forms;
using ZalbeNex.Wpf.RouteTaskEditor.Views;
using Telerik.WinControls.UI.Docking;

namespace ZalbeNex.GIS.Controls.Forms
{
    public class WpfRouteTasksEditors : ToolWindow
    {
        private IContainer components = null;

        public WpfRouteTasksEditors()
        {
            this.InitializeComponent();

            var view = new EditorsView();
            this._elementHost.Child = view;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WpfRouteTasksEditors));
            this._elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // WpfRouteTasksEditors
            // 
            this.Name = "WpfRouteTasksEditors";
            // 
            // _elementHost
            // 
            resources.ApplyResources(this._elementHost, "_elementHost");
            this._elementHost.Name = "_elementHost";
            this._elementHost.Child = null;
            // 
            // $this
            // 
            this.Controls.Add(this._elementHost);
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            
        }

        private System.Windows.Forms.Integration.ElementHost _elementHost;

        #endregion
    }
}
