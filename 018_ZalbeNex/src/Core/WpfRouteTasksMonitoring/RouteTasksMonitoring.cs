namespace ZalbeNex.Core.WpfRouteTasksMonitoring
{
	using NLog;
	using ZalbeNex.Core.RouteControl;
	using ZalbeNex.Data.Interfaces;
	using ZalbeNex.Data.Vehicles;
	using ZalbeNex.GIS.Controls.Forms;
	using ZalbeNex.Wpf.Controls.Events;
	using Scout.Common.Localization;
	using Scout.Common.MapLogic;
	using System;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using Telerik.WinControls.UI.Docking;

	/// <summary>
	/// Ties the route-task monitoring window to a toolbar button. The button's check state drives
	/// Start and Stop.
	/// </summary>
	public class RouteTasksMonitoring
	{
		/// <summary>
		/// Both readonly fields can only be assigned here or in the constructor.
		/// </summary>
		private readonly IPluginHost _host;

		private readonly Logger _logger;

		private bool _enabled;

		private ToolStripButton _routeTasksMonitoringToolStripButton;

		private WpfRouteTasksMonitoring _routeTasksMonitoringForm;

		public ToolStripButton RouteTasksMonitoringToolStripButton
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public WpfRouteTasksMonitoring RouteTasksMonitoringForm
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public bool Enabled
		{
			get
			{
				return this._enabled;
			}
			set
			{
			}
		}

		public RouteTasksMonitoring(ToolStripButton routeTasksMonitoringToolStripButton, IPluginHost host)
		{
		}

		/// <summary>
		/// Handles a docked window closing through the Telerik docking manager event.
		/// </summary>
		private void DockingManagerDockWindowClosed(object sender, DockWindowEventArgs e)
		{
		}

		private void Start()
		{
		}

		private void Stop()
		{
		}

		/// <summary>
		/// Handles the toolbar button's check-state changes.
		/// </summary>
		private void RouteTaskEditorToolStripButtonCheckStateChanged(object sender, EventArgs e)
		{
		}

		private void HideContent()
		{
		}

		private void ShowContent()
		{
		}

		/// <summary>
		/// Public so the host can stop background work from outside this class.
		/// </summary>
		public void AbortThreads()
		{
		}
	}
}
