/*
 * A settings panel that edits a GoogleMapsConfig: assigning Config binds the form's controls to
 * it, fills the access-mode combo and the checked list of map types, and loads the database-cache
 * and network-proxy state. Most later edits are written straight into the same config object and
 * saved at once. Handler wiring is suspended around programmatic updates so that loading values
 * does not act like user input. Config must be set before any handler runs, since each handler
 * reads _config.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.Internals;
using GMap.NET.WindowsForms;
using ZalbeNex.Controls.Common;
using ZalbeNex.Core;
using ZalbeNex.Data;
using ZalbeNex.Data.Helpers;
using ZalbeNex.GIS.GoogleMaps.Properties;
using Scout.Common;

namespace ZalbeNex.GIS.GoogleMaps
{
    using MapType = GMap.NET.MapType;
    public partial class MapSettingsView : UserControl
    {
        private GoogleMapsConfig _config;

        public GoogleMapsConfig Config
        {
            set
            {
                if (_config != value)
                {
                    _config = value;
                    googleMapsConfigBindingSource.DataSource = value;

                    // The combo shows each resource-text Value and binds its Key (the AccessMode)
                    // to the config's AccessMode through the binding source.
                    var accessModeDataSource = new Dictionary<AccessMode, string>
                                                   {
                                                       {
                                                           AccessMode.ServerOnly,
                                                           Resources.MapSettingsView_OnlyServer
                                                           },
                                                       {
                                                           AccessMode.ServerAndCache,
                                                           Resources.MapSettingsView_ServerAndCache
                                                           },
                                                       {
                                                           AccessMode.CacheOnly,
                                                           Resources.MapSettingsView_OnlyCache
                                                           }
                                                   };

                    accessModeComboBox.DataSource = new BindingSource(accessModeDataSource, null);
                    accessModeComboBox.DisplayMember = "Value";
                    accessModeComboBox.ValueMember = "Key";
                    cacheDirectoryTextBox.Enabled = value.UseCustomCacheLocation;
                    openMapButton.Enabled = value.UseCustomCacheLocation;

                    // Checking the box runs its toggle handler, which enables or disables the
                    // connection-string controls. Assigning the text then goes through
                    // connStrTextBox_TextChanged whenever the text changes, which stores the value
                    // back into _config and saves it. This is why _config is assigned first.
                    useGmapSecondaryCacheCheckBox.Checked = !string.IsNullOrWhiteSpace(_config.GmapCacheDatabaseConnectionString);
                    connStrTextBox.Text = _config.GmapCacheDatabaseConnectionString;
                    FillMapList();

                    networkSettingsView.NetworkSettings = _config.NetworkSettings;
                }
            }
        }

        /// <summary>
        /// Adds one entry per map type in MapNames.Default, with the display name as text and the
        /// MapType as data. Each entry starts checked when MapVisibility reports that type visible.
        /// ItemCheck is detached during the fill so SetItemChecked does not write visibility back
        /// or save.
        /// </summary>
        private void FillMapList()
        {
            mapsCheckedListBox.ItemCheck -= MapsCheckedListBoxItemCheck;

            Dictionary<MapType, string> items = MapNames.Default;

            foreach (MapType key in items.Keys)
            {
                string value = items[key];

                bool isChecked = _config.MapVisibility.IsVisible(key);

                int itemIndex = mapsCheckedListBox.Items
                    .Add(new ListItem(value, key));

                mapsCheckedListBox.SetItemChecked(itemIndex, isChecked);
            }

            // Runs the property setter rather than the field, so the checkbox and the enabled
            // state of the network panel match the loaded config.
            UseReplicatorNetworkSettings = _config.UseReplicatorNetworkSettings;

            mapsCheckedListBox.ItemCheck += MapsCheckedListBoxItemCheck;
        }

        private bool _useReplicatorNetworkSettings;

        /// <summary>
        /// The setter detaches the checkbox handler while it sets Checked, because that handler
        /// calls this setter again. The custom network panel is disabled whenever replicator
        /// settings are in use. The value is written to _config but not saved here.
        /// </summary>
        public bool UseReplicatorNetworkSettings
        {
            get
            {
                return _useReplicatorNetworkSettings;
            }

            set
            {
                _useReplicatorNetworkSettings = value;

                useNetworkSettings.ToggleStateChanged -= useNetworkSettings_ToggleStateChanged;
                useNetworkSettings.Checked = value;
                useNetworkSettings.ToggleStateChanged += useNetworkSettings_ToggleStateChanged;
                networkSettingsView.Enabled = !value;
                _config.UseReplicatorNetworkSettings = value;
            }
        }

        public MapSettingsView()
        {
            InitializeComponent();

            // The designer does not wire this handler, so it is attached only after
            // InitializeComponent has built the checkbox.
            useNetworkSettings.ToggleStateChanged += useNetworkSettings_ToggleStateChanged;
        }

        private void cacheLocationCheckBox_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            cacheDirectoryTextBox.Enabled = cacheLocationCheckBox.Checked;
            openMapButton.Enabled = cacheLocationCheckBox.Checked;
        }

        private void SelectDirButtonClick(object sender, EventArgs e)
        {
            // The dialog opens at the current cache path. A trailing backslash is appended to the
            // chosen folder before it is stored and saved. A cancel or a null selection leaves
            // everything unchanged.
            var form = new DirSelectForm(cacheDirectoryTextBox.Text);

            if (form.ShowDialog() == DialogResult.OK && form.SelectedDirectory != null)
            {
                cacheDirectoryTextBox.Text = form.SelectedDirectory + @"\";
                _config.CacheLocation = cacheDirectoryTextBox.Text;
                _config.Save();
            }
        }

        /// <summary>
        /// ItemCheck fires before the check state changes, so the new state is read from
        /// e.NewValue. The map type comes from the list's SelectedItem rather than e.Index, and
        /// nothing is stored when no item is selected.
        /// </summary>
        private void MapsCheckedListBoxItemCheck(object sender, ItemCheckEventArgs e)
        {
            object selItem = mapsCheckedListBox.SelectedItem;

            if (selItem != null)
            {
                var lstItem = (ListItem) selItem;
                var mapType = (MapType) lstItem.Data;

                _config.MapVisibility.GetItem(mapType).Visible = e.NewValue == CheckState.Checked;

                _config.Save();
            }
        }

        /// <summary>
        /// Returns the shared application network settings when replicator settings are chosen.
        /// Otherwise it returns the settings edited in the embedded panel.
        /// </summary>
        public NetworkSettings NetworkSettings
        {
            get
            {
                return UseReplicatorNetworkSettings ? ZalbeNex.Core.Config.Instance.NetworkSettings : networkSettingsView.NetworkSettings;
            }
        }

        /// <summary>
        /// The label, text box and change button are enabled only while the database cache is
        /// switched on.
        /// </summary>
        private void useGmapSecondaryCacheCheckBox_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            connStrLabel.Enabled = useGmapSecondaryCacheCheckBox.Checked;
            connStrTextBox.Enabled = useGmapSecondaryCacheCheckBox.Checked;
            changeConnStrButton.Enabled = useGmapSecondaryCacheCheckBox.Checked;

            // The database cache is off when the stored connection string is empty, so clearing
            // the box here writes that state back to the config through TextChanged.
            if (!useGmapSecondaryCacheCheckBox.Checked)
            {
                connStrTextBox.Text = string.Empty;
            }
        }

        private void changeConnStrButton_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current string. Only OK replaces the text, which then
            // saves through TextChanged.
            var frm = new ConnectionStringForm {ConnectionString = connStrTextBox.Text};
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                connStrTextBox.Text = frm.ConnectionString;
            }
        }

        /// <summary>
        /// The success box appears only when TestConnection returns normally. Any exception, from
        /// building the connector or from the test itself, is shown in an error box with its
        /// message.
        /// </summary>
        private void testDatabaseConnectionTextBox_Click(object sender, EventArgs e)
        {
            try
            {
                var connector = new MsSqlDbConnector();
                connector.TestConnection(connStrTextBox.Text);
                MessageBox.Show(Resources.MapSettingsView_testDatabaseConnectionTextBox_Click_ConnectionSuccess, Resources.NewDatabaseForm_NewDatabaseForm_FormClosing_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format(Resources.MapSettingsView_testDatabaseConnectionTextBox_Click_CannotAccessDatabase, ex.Message), Resources.ConnectionStringForm_UpdateDatabases_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs on every change to the text, including each typed character and programmatic
        /// assignments, and saves the config each time.
        /// </summary>
        private void connStrTextBox_TextChanged(object sender, EventArgs e)
        {
            _config.GmapCacheDatabaseConnectionString = connStrTextBox.Text;
            _config.Save();
        }

        /// <summary>
        /// Routes the user's toggle through the property so the panel state and the config stay in
        /// step.
        /// </summary>
        private void useNetworkSettings_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            UseReplicatorNetworkSettings = useNetworkSettings.Checked;
        }
    }
}
