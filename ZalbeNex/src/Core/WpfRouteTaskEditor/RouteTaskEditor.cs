using System;
using ZalbeNex.Data;
using ZalbeNex.Data.Interfaces;
using NLog;
using Telerik.WinControls.UI.Docking;
using ZalbeNex.GIS.Controls.Forms;

namespace ZalbeNex.Core.WpfRouteTaskEditor
{
    /// <summary>
    /// Represents the WPF Route Task Editor.
    /// </summary>
    public class RouteTaskEditor
    {
        #region Members
        
        /// <summary>
        /// Host that supplies the docking manager.
        /// </summary>
        private readonly IPluginHost _host;
        private readonly Logger _logger;
        private bool _enabled;
        private System.Windows.Forms.ToolStripButton routeTaskEditorToolStripButton;
        private WpfRouteTasksEditors routeTasksEditorsForm;

        /// <summary>
        /// Gets or sets the route task editor toolstrip button.
        /// </summary>
        public System.Windows.Forms.ToolStripButton RouteTaskEditorToolStripButton 
        {
            get { return routeTaskEditorToolStripButton; }
            set { routeTaskEditorToolStripButton = value; }
        }

        /// <summary>
        /// Gets or sets the WpfRouteTasksEditors form.
        /// </summary>
        public WpfRouteTasksEditors EditorsForm 
        {
            get { return routeTasksEditorsForm; }
            set { routeTasksEditorsForm = value; }
        }

        /// <summary>
        /// Gets or sets whether the route task editor is enabled.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            // Start or Stop runs only on a real change, so setting the same value twice is a
            // no-op.
            set
            {
                if (_enabled == value) return;

                _enabled = value;

                if (_enabled)
                    Start();
                else Stop();
            }
        }
        #endregion

        #region CTOR
        /// <summary>
        /// Initializes a new instance of the <see cref="RouteTaskEditor"/> class.
        /// </summary>
        /// <param name="routeTaskEditorToolStripButton">The route task editor tool strip button.</param>
        /// <param name="host">The host.</param>
        public RouteTaskEditor(System.Windows.Forms.ToolStripButton routeTaskEditorToolStripButton, IPluginHost host)
        {            
            _host = host;
            
            RouteTaskEditorToolStripButton = routeTaskEditorToolStripButton;
            // Each click stops route playback and toggles Enabled. Start and Stop set the button's
            // check state themselves.
            routeTaskEditorToolStripButton.Click += RouteTaskEditorToolStripButtonCheckStateChanged;

            EditorsForm = new WpfRouteTasksEditors();
            // Closing the editor's window leaves the editing mode.
            host.DockingManager.DockWindowClosed += DockingManager_DockWindowClosed;

            _logger = LogManager.GetCurrentClassLogger();
        }
        #endregion

        #region Private Members
        private void DockingManager_DockWindowClosed(object sender, DockWindowEventArgs e)
        {
            if (e.DockWindow == EditorsForm)
                Enabled = false;
        }
        #endregion

        #region Events handlers
        private void Start()
        {
            // Editing mode hides the other tool windows and shows the editor's. Stop reverses each
            // of these steps.
            HideContent();
            RouteTaskEditorToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
        }

        private void Stop()
        {
            ShowContent();
            EditorsForm.Hide();
            RouteTaskEditorToolStripButton.CheckState = System.Windows.Forms.CheckState.Unchecked;
        }

        private void RouteTaskEditorToolStripButtonCheckStateChanged(object sender, EventArgs e)
        {
            _host.StopRoutePlaying();
            Enabled = !Enabled;
        }

        private void HideContent()
        {
            // Every docked tool window is hidden (the route player's too), and then only the
            // editor's window is shown, docked beside the map.
            foreach (ToolWindow window in _host.DockingManager.ToolWindows)
            {
                window.Hide();
            }

            _host.DockingManager.DockWindow(EditorsForm, DockPosition.Left);
            EditorsForm.Show();
        }

        private void ShowContent()
        {
            foreach (ToolWindow window in _host.DockingManager.ToolWindows)
            {
                window.Show();
            }

            // Restoring shows every tool window again; Stop then hides the editor's.
        }
        #endregion
    }
}
