/*
 * Hosts the WPF route wizard view inside a dockable WinForms tool window. The constructor builds
 * the view model and points its double-click command and row events at the view model's own
 * handlers. It then places the view, bound to that view model, in an element host. Pressing Enter
 * runs the route-point query when the command allows it, and outside code can focus the window or
 * hand a selected vehicle to the view model.
 */
using System.Windows.Input;

using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using ZalbeNex.Core.Tools;
using ZalbeNex.Wpf.RouteWizard;
using ZalbeNex.Core;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Vehicles;

using DialogResult = System.Windows.Forms.DialogResult;

using Telerik.WinControls.UI.Docking;

namespace ZalbeNex.Core.Forms
{
    public class WpfRouteWizardForm : ToolWindow
    {
        #region Fields

        private readonly RouteWizardViewModel _vm;

        private readonly RouteWizardView _view;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Integration.ElementHost elementHost;

        #endregion

        #region Public Methods

        public void SelectForm()
        {
            Focus();
        }

        #endregion

        #region Constructors and Destructors

        public WpfRouteWizardForm()
        {
            // Must run first, because it creates elementHost, which receives the view at the end
            // of the constructor.
            InitializeComponent();
            // The synchronizer wraps this window, so view model callbacks can be marshalled onto
            // its UI thread. The program's main window is the plug-ins' host.
            _vm = new RouteWizardViewModel(IoC.Container.Resolve<IPluginHost>(), new WpfSynchronizeInvoke(this));
            _vm.DoubleClickCommand = _vm.OpenReportProperties;
            _vm.RefreshSelectedRow += _vm.RefreshBonuses;
            _vm.ErrorRowHandling += _vm.ShowErroRow;
            _view = new RouteWizardView
            {
                DataContext = _vm,
                LocationBox = { DataContext = _vm.Locations },
                VehicleBox = { DataContext = _vm.Vehicles }
            };
            _view.KeyDown += RouteWizardViewKeyDown;
            elementHost.Child = _view;
        }

        #endregion

        #region Methods

        public void SetSelectedVehicle(Vehicle vehicle)
        {
            _vm.SetSelectedVehicle(vehicle);
        }

        /// <summary>
        /// Enter runs the query only when the command can execute. Marking the key handled stops it
        /// from going any further.
        /// </summary>
        private void RouteWizardViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && _vm.GetRoutePoints.CanExecute())
            {
                _vm.GetRoutePoints.Execute();
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true.
            _vm.RefreshSelectedRow -= _vm.RefreshBonuses;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            elementHost = new System.Windows.Forms.Integration.ElementHost();
            SuspendLayout();
            // 
            // elementHost
            // 
            elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            elementHost.Location = new System.Drawing.Point(0, 0);
            elementHost.Name = "elementHost";
            elementHost.TabIndex = 0;
            elementHost.Child = null;
            // 
            // WpfRouteWizardForm
            // 
            Controls.Add(elementHost);
            Name = "WpfRouteWizardForm";
            ResumeLayout(false);
        }

        #endregion
    }
}
