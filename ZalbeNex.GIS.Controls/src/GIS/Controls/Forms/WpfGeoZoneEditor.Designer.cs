using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.UI.Docking;

namespace ZalbeNex.GIS.Controls.Forms
{
    partial class WpfGeoZoneEditor
    {
        private System.Windows.Forms.Integration.ElementHost _elementHost;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WpfGeoZoneEditor));
            this._elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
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
