/*
 * Switches the route task monitoring window on and off from a toolbar button, keeping the button,
 * the docked window and the shared MonitoringVm threads in step. Every path runs through Enabled:
 * a button click flips it, closing the docked window clears it, and its setter calls Start or
 * Stop. Start docks and shows the window, starts the threads and checks the button. Stop aborts
 * the threads, hides the window and unchecks the button.
 */
namespace ZalbeNex.Core.WpfRouteTasksMonitoring
{
	using NLog;
	using ZalbeNex.Core.RouteControl;
	using ZalbeNex.Data.Interfaces;
	using ZalbeNex.Data.Vehicles;
	using ZalbeNex.GIS.Controls.Forms;
	using ZalbeNex.Wpf.RouteTaskEditor.ViewModels;
	using System;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using Telerik.WinControls.UI.Docking;

	public class RouteTasksMonitoring
	{
		private readonly IPluginHost _host;

		private readonly Logger _logger;

		private bool _enabled;

		private ToolStripButton _routeTasksMonitoringToolStripButton;

		private WpfRouteTasksMonitoring _routeTasksMonitoringForm;

		public ToolStripButton RouteTasksMonitoringToolStripButton
		{
			get
			{
				return this._routeTasksMonitoringToolStripButton;
			}
			set
			{
				this._routeTasksMonitoringToolStripButton = value;
			}
		}

		public WpfRouteTasksMonitoring RouteTasksMonitoringForm
		{
			get
			{
				return this._routeTasksMonitoringForm;
			}
			set
			{
				this._routeTasksMonitoringForm = value;
			}
		}

		/// <summary>
		/// Start or Stop runs only on a real change.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return this._enabled;
			}
			set
			{
				if (this._enabled == value)
				{
					return;
				}
				this._enabled = value;
				if (this._enabled)
				{
					this.Start();
				}
				else
				{
					this.Stop();
				}
			}
		}

		public RouteTasksMonitoring(ToolStripButton routeTasksMonitoringToolStripButton, IPluginHost host)
		{
			this._host = host;
			this._logger = LogManager.GetCurrentClassLogger();
			this.RouteTasksMonitoringToolStripButton = routeTasksMonitoringToolStripButton;
			// Start and Stop set the button's CheckState, so the click handler only needs to
			// toggle Enabled.
			routeTasksMonitoringToolStripButton.Click += this.RouteTaskEditorToolStripButtonCheckStateChanged;
			this.RouteTasksMonitoringForm = new WpfRouteTasksMonitoring();
			// Closing the monitoring window through the docking manager sets Enabled to false,
			// which stops the threads and unchecks the button. Other dock windows are ignored by
			// reference comparison.
			host.DockingManager.DockWindowClosed += this.DockingManagerDockWindowClosed;
		}

		private void DockingManagerDockWindowClosed(object sender, DockWindowEventArgs e)
		{
			if (e.DockWindow == this._routeTasksMonitoringForm)
			{
				this.Enabled = false;
			}
		}

		/// <summary>
		/// Shows the monitoring window and starts polling the route monitor service for the actual route tasks.
		/// </summary>
		private void Start()
		{
			this.ShowContent();
			MonitoringVm.Instance.StartThreads();
			this._routeTasksMonitoringToolStripButton.CheckState = CheckState.Checked;
			this._logger.Info("Route tasks monitoring started");
		}

		private void Stop()
		{
			this.AbortThreads();
			this.HideContent();
			this._routeTasksMonitoringToolStripButton.CheckState = CheckState.Unchecked;
			this._logger.Info("Route tasks monitoring stopped");
		}

		private void RouteTaskEditorToolStripButtonCheckStateChanged(object sender, EventArgs e)
		{
			this.Enabled = !this.Enabled;
		}

		private void HideContent()
		{
			this._routeTasksMonitoringForm.Hide();
		}

		/// <summary>
		/// The monitoring window, docked under the map.
		/// </summary>
		private void ShowContent()
		{
			this._host.DockingManager.DockWindow(this._routeTasksMonitoringForm, DockPosition.Bottom);
			this._routeTasksMonitoringForm.Show();
		}

		/// <summary>
		/// Public so the threads can be stopped without going through Enabled; that path leaves
		/// _enabled, the window and the button state unchanged.
		/// </summary>
		public void AbortThreads()
		{
			MonitoringVm.Instance.AbortThreads();
		}
	}
}
