namespace ZalbeNex.Core.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    using ZalbeNex.Data.Interfaces.Options;
    using common = Common;
    using ZalbeNex.Database.DAO;
    using ZalbeNex.Wpf.VehiclesDatabaseEditor;
    using ZalbeNex.Wpf.VehiclesDatabaseEditor.ViewModels;
    using ZalbeNex.Wpf.VehiclesDatabaseEditor.Views;

    /// <summary>
    /// The monitoring options view.
    /// </summary>
    public class MonitoringOptionsView : UserControl, IMonitoringOptions
    {
        #region Fields

        /// <summary>
        /// The editor view model lives in WPF and is shown through the elementHost, which is how a
        /// WPF editor appears on a Windows Forms page.
        /// </summary>
        private readonly EditorViewModel _editor;
        /// <summary>
        /// Group names are keyed by an int, while the GroupsNames property uses string keys, so any
        /// code that builds one from the other has to convert the keys.
        /// </summary>
        private Dictionary<int, string> _groupNames;
        /// <summary>
        /// The program's replicator, whose writing stops when the objects are saved: the program makes a new one on them.
        /// </summary>
        private readonly ZalbeNex.Data.Interfaces.IReplicator _replicator;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MonitoringOptionsView"/> class.
        /// </summary>
        /// <param name="config">
        /// The config.
        /// </param>
        /// <param name="replicator">
        /// The replicator.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MonitoringOptionsView(ZalbeNex.Data.Interfaces.IConfig config, ZalbeNex.Data.Interfaces.IReplicator replicator)
        {
            InitializeComponent();
            _replicator = replicator;
            _editor = new EditorViewModel(config);
            CreateGroupsDictionary();
            Load += MonitoringOptionsViewLoad;
        }
        #region Methods

        /// <summary>
        /// The create editor view.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateEditorView()
        {
            // Telerik's WPF controls take the windows' theme; its default is their own
            var themeName = Telerik.WinControls.ThemeResolutionService.ApplicationThemeName ?? string.Empty;
            if (themeName.Contains("Default"))
                themeName = string.Empty;
            elementHost.Child = new EditorView(themeName) { DataContext = _editor };
            _editor.CurrentGroup = MonitoringObjectGroup.AllObjectsGroup;
        }

        /// <summary>
        /// The create groups dictionary.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateGroupsDictionary()
        {
            _groupNames = _editor.AllGroups.ToDictionary(g => g.Id, g => g.Name);
        }
        #endregion

        #region Events Handling

        /// <summary>
        /// The monitoring options view_ load.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MonitoringOptionsViewLoad(object sender, EventArgs e)
        {
            // The WPF editor is made when the page is first shown
            if (elementHost.Child == null)
                CreateEditorView();
        }
        #endregion

        #region IMonitoringOptions Members

        /// <summary>
        /// Gets a value indicating whether [is changed].
        /// </summary>
        public bool IsChanged
        {
            // True once the editor has changed a group or an object, so that SaveChanges is called for this page.
            get
            {
                return _editor.IsDataChanged;
            }
        }

        /// <summary>
        /// Gets the changed objects.
        /// </summary>
        public List<MonitoringObjectDao> ChangedObjects
        {
            get
            {
                return _editor.ChangedObjects;
            }
        }

        /// <summary>
        /// Gets the removed objects.
        /// </summary>
        public List<MonitoringObjectDao> RemovedObjects
        {
            get
            {
                return _editor.RemovedObjects;
            }
        }

        /// <summary>
        /// Gets the all groups.
        /// </summary>
        public List<ZalbeNex.Database.DAO.Entities.Group> AllGroups
        {
            get
            {
                return _editor.AllGroups;
            }
        }

        /// <summary>
        /// Gets the groups names.
        /// </summary>
        public Dictionary<string, string> GroupsNames
        {
            // The groups renamed: each one's name when the page was made, with its name now.
            get
            {
                return _editor.AllGroups.Where(g => _groupNames.ContainsKey(g.Id) && _groupNames[g.Id] != g.Name)
                    .ToDictionary(g => _groupNames[g.Id], g => g.Name);
            }
        }

        /// <summary>
        /// The save changes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SaveChanges()
        {
            _replicator.StopDatabaseWrite();
            _editor.SaveChanges();
        }
        #endregion

        #region Methods

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                _editor.CloseWorkspaces();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// The initialize component.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            elementHost = new System.Windows.Forms.Integration.ElementHost();
            SuspendLayout();
            // 
            // elementHost
            // 
            elementHost.Dock = DockStyle.Fill;
            elementHost.Location = new System.Drawing.Point(0, 0);
            elementHost.Name = "elementHost";
            elementHost.TabIndex = 0;
            elementHost.Child = null;
            // 
            // MonitoringOptionsView
            // 
            Controls.Add(elementHost);
            Name = "MonitoringOptionsView";
            Size = new System.Drawing.Size(1013, 478);
            ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// This host places the WPF editor inside this Windows Forms control.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost;

        #endregion
    }
}
