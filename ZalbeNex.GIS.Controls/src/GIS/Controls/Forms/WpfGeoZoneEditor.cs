/*
 * Docking tool window that shows a WPF GeoZoneEditorView inside a Windows Forms ElementHost. The
 * view is created after InitializeComponent has built the host, and AddZoneGroupViewModel is
 * passed straight on to the view.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ZalbeNex.Wpf.GeoZoneEditor.Views;
using Telerik.WinControls.UI.Docking;

namespace ZalbeNex.GIS.Controls.Forms
{
    public partial class WpfGeoZoneEditor : ToolWindow
    {
        private IContainer components = null;
        private readonly GeoZoneEditorView _geoZoneEditorView;

        public WpfGeoZoneEditor()
        {
            this.InitializeComponent();

            this._geoZoneEditorView = new GeoZoneEditorView();
            this._elementHost.Child = this._geoZoneEditorView;
        }

        public void AddZoneGroupViewModel()
        {
            this._geoZoneEditorView.AddZoneGroupViewModel();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
