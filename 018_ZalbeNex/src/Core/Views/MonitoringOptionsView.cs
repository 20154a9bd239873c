namespace ZalbeNex.Core.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    using ZalbeNex.Core.Forms.Helpers;
    using ZalbeNex.Data.Interfaces.Options;
    using common = Common;
    using ZalbeNex.Database.DAO;
    using ZalbeNex.Database.DAO.Entities.Helpers;
    using ZalbeNex.Wpf.VehiclesDatabaseEditor;
    using ZalbeNex.Wpf.VehiclesDatabaseEditor.ViewModels;
    using ZalbeNex.Wpf.VehiclesDatabaseEditor.Wpf.Helpers;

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
        }
        #region Methods

        /// <summary>
        /// The create editor view.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateEditorView()
        {
        }

        /// <summary>
        /// The create groups dictionary.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateGroupsDictionary()
        {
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
        }
        #endregion

        #region IMonitoringOptions Members

        /// <summary>
        /// Gets a value indicating whether [is changed].
        /// </summary>
        public bool IsChanged
        {
            // Always true, so a caller that checks this flag will always call SaveChanges for this
            // page.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the changed objects.
        /// </summary>
        public List<MonitoringObjectDao> ChangedObjects
        {
            // Returns null, not an empty list, so callers must check for null before they
            // enumerate.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the removed objects.
        /// </summary>
        public List<MonitoringObjectDao> RemovedObjects
        {
            // Returns null, not an empty list; check for null before you enumerate.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the all groups.
        /// </summary>
        public List<ZalbeNex.Database.DAO.Entities.Group> AllGroups
        {
            // Returns null; callers must handle the missing list.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the groups names.
        /// </summary>
        public Dictionary<string, string> GroupsNames
        {
            // Returns null; callers must handle the missing dictionary.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The save changes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SaveChanges()
        {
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
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// The initialize component.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// This host places the WPF editor inside this Windows Forms control.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost;

        #endregion
    }
}
