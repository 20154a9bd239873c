// Stands in for Telerik UI for WinForms (Telerik.WinControls.UI.Docking): RadDock docks its windows as plain panels
// (left, right, top, bottom) and shows tabbed documents on a TabControl.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI.Docking
{
    public enum DockState { Docked, TabbedDocument, Hidden, AutoHide, Floating }
    public enum DockPosition { Left, Top, Right, Bottom, Fill }
    public enum DockWindowCloseAction { Close, CloseAndDispose, Hide }

    [Flags]
    public enum AllowedDockState { Docked = 1, TabbedDocument = 2, Hidden = 4, AutoHide = 8, Floating = 16, All = 31 }

    public delegate void DockWindowEventHandler(object sender, DockWindowEventArgs e);

    public class DockWindowEventArgs : EventArgs
    {
        public DockWindowEventArgs(DockWindow dockWindow) { DockWindow = dockWindow; }
        public DockWindow DockWindow { get; }
    }

    /// <summary>A window of RadDock: a panel docked on one side, or a tab of the document area.</summary>
    public class DockWindow : UserControl
    {
        private DockState _dockState;

        public RadDock DockManager { get; internal set; }
        public AllowedDockState AllowedDockState { get; set; } = AllowedDockState.All;
        public DockWindowCloseAction CloseAction { get; set; } = DockWindowCloseAction.CloseAndDispose;
        /// <summary>The icon of the window's tab and caption.</summary>
        public System.Drawing.Icon Icon { get; set; }

        public DockState DockState
        {
            get => _dockState;
            set
            {
                _dockState = value;
                DockManager?.Place(this);
            }
        }

        /// <summary>Closes the window as its CloseAction says and tells its RadDock.</summary>
        public void Close()
        {
            if (CloseAction == DockWindowCloseAction.Hide)
                DockState = DockState.Hidden;
            else
                DockManager?.Remove(this);
            var e = new DockWindowEventArgs(this);
            OnClosed(e);
            DockManager?.OnDockWindowClosed(e);
            if (CloseAction == DockWindowCloseAction.CloseAndDispose)
                Dispose();
        }

        protected virtual void OnClosed(DockWindowEventArgs e) { }
    }

    public class ToolWindow : DockWindow
    {
        public ToolWindow() { }
        public ToolWindow(string text) { Text = text; }
    }

    public class DocumentWindow : DockWindow
    {
        public DocumentWindow() { DockState = DockState.TabbedDocument; }
        public DocumentWindow(string text) : this() { Text = text; }
    }

    /// <summary>The docking manager: windows docked on its sides, documents as tabs in the middle.</summary>
    public class RadDock : Panel
    {
        private readonly TabControl _documents = new TabControl { Dock = DockStyle.Fill };
        private readonly List<DockWindow> _windows = new List<DockWindow>();
        private readonly Dictionary<DockWindow, DockPosition> _positions = new Dictionary<DockWindow, DockPosition>();

        public RadDock() { Controls.Add(_documents); }

        public event DockWindowEventHandler DockWindowAdded;
        public event DockWindowEventHandler DockWindowClosed;

        public IEnumerable<DockWindow> DockWindows => _windows;
        public IEnumerable<ToolWindow> ToolWindows => _windows.OfType<ToolWindow>();

        public void DockWindow(DockWindow window, DockPosition position)
        {
            _positions[window] = position;
            Add(window, DockState.Docked);
        }

        public void AddDocument(DockWindow window) => Add(window, DockState.TabbedDocument);

        /// <summary>Brings a window forward: a document's tab is selected.</summary>
        public void ActivateWindow(DockWindow window)
        {
            if (window.Parent is TabPage page)
                _documents.SelectedTab = page;
        }

        private void Add(DockWindow window, DockState state)
        {
            if (!_windows.Contains(window))
            {
                _windows.Add(window);
                window.DockManager = this;
                window.DockState = state;
                DockWindowAdded?.Invoke(this, new DockWindowEventArgs(window));
            }
            else
                window.DockState = state;
        }

        internal void Remove(DockWindow window)
        {
            Detach(window);
            _windows.Remove(window);
            window.DockManager = null;
        }

        internal void OnDockWindowClosed(DockWindowEventArgs e) => DockWindowClosed?.Invoke(this, e);

        /// <summary>Puts a window where its DockState says.</summary>
        internal void Place(DockWindow window)
        {
            Detach(window);
            window.Visible = window.DockState != DockState.Hidden;
            if (window.DockState == DockState.Hidden)
                Controls.Add(window);
            else if (window.DockState == DockState.TabbedDocument)
            {
                var page = new TabPage(window.Text);
                window.Dock = DockStyle.Fill;
                page.Controls.Add(window);
                _documents.TabPages.Add(page);
                _documents.SelectedTab = page;
            }
            else
            {
                _positions.TryGetValue(window, out var position);
                window.Dock = position == DockPosition.Left ? DockStyle.Left : position == DockPosition.Top ? DockStyle.Top
                    : position == DockPosition.Right ? DockStyle.Right : position == DockPosition.Bottom ? DockStyle.Bottom : DockStyle.Fill;
                Controls.Add(window);
                _documents.BringToFront();
            }
        }

        private void Detach(DockWindow window)
        {
            if (window.Parent is TabPage page)
            {
                page.Controls.Remove(window);
                _documents.TabPages.Remove(page);
            }
            else
                Controls.Remove(window);
        }
    }
}
