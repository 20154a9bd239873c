/*
 * Dialog for managing the SQLite address databases used for geocoding. The constructor loads
 * AddressDataBaseConfig from the application folder and lists its databases. The toolbar adds a
 * database after reading its Description table through GetDescription, or removes the selected
 * row, and keeps the list view and _adddbList in the same order. The OpenStreetMap path downloads
 * a bz2 archive, unpacks it, converts it into a new database, registers it and saves the config.
 * OK saves the config file, and SaveConfig also sets GeocodingManager.UpdateDbFlag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.BZip2;
using ZalbeNex.GIS.Controls.MpParser;
using ZalbeNex.GIS.Controls.Properties;
using ZalbeNex.GIS.GeocodingDao.Entities;
using ZalbeNex.UI.Forms;
using Application = System.Windows.Forms.Application;

namespace ZalbeNex.GIS.Controls.Forms
{
    using Description = ZalbeNex.GIS.GeocodingDao.Entities.Description;
    using MapData = ZalbeNex.GIS.Controls.MpParser.MapData;
    /// <summary>
    /// Выбор базы данных адресного классификатора
    /// </summary>
    public partial class AddressDbForm : DialogBaseForm
    {
        /// <summary>
        /// Loaded once in the constructor; its AddressDatabases list is the same object held in
        /// _adddbList, so adds and removes on _adddbList already change the config before any save.
        /// </summary>
        private readonly AddressDataBaseConfig _config;
        private List<OpenStreetAdressDb> _openStreetAdressDbs;

        /// <summary>
        /// Список баз данных адресного классификатора
        /// </summary>
        private readonly List<AddressDb> _adddbList = new List<AddressDb>();

        /// <summary>
        /// Local name of the last OpenStreetMap download; set by UpdateOpenStreet and read by
        /// wc_DownloadFileCompleted when the download ends.
        /// </summary>
        private string _downloadedFilename = "";

        /// <summary>
        /// Конструктор формы
        /// </summary>
        public AddressDbForm()
        {
            // The path is built by plain concatenation, which relies on BaseDirectory ending with
            // a separator.
            _config = AddressDataBaseConfig.Load(AppDomain.CurrentDomain.BaseDirectory + "AddressDataBaseConfig.xml");

            // Replaces the empty list from the field initializer with the config's own list; if
            // the config holds null, LoadDbList's null check skips filling the view.
            _adddbList = _config.AddressDatabases;

            this.InitializeComponent();

            this.LoadDbList();

            // The list is fetched from OpenStreetHelper and stored in the config only when the
            // config has no OpenStreetMap entries.
            if (_config.OpenStreetAdressDbList == null || _config.OpenStreetAdressDbList.Count == 0)
            {
                _config.OpenStreetAdressDbList = OpenStreetHelper.GetDatabaseList();
            }

            this._openStreetAdressDbs = _config.OpenStreetAdressDbList;

            this.LoadOpenStreetList();
        }

        /// <summary>
        /// Builds one row per OpenStreetMap database with its name and last update time, shows
        /// Enabled as the checkbox, and keeps the entry in Tag for listViewOpenStreetDb_ItemChecked
        /// to write back to.
        /// </summary>
        private void LoadOpenStreetList()
        {
            foreach (var osmDb in this._openStreetAdressDbs)
            {
                var item = new ListViewItem(new[]
                            {
                                osmDb.Name,
                                osmDb.LastUpdate.ToString()
                            })
                               { Checked = osmDb.Enabled };

                item.Tag = osmDb;
            }
        }

        private void LoadDbList()
        {
            if (this._adddbList != null)
            {
                // Rows are added in list order, so a row's index equals its _adddbList index,
                // which ToolStripButton1Click depends on.
                for (int count = 0; count < this._adddbList.Count(); count++)
                {
                    // Columns are MapNameUser, MapName and a type label: MapType 0 gives the
                    // Verbose text and any other value gives the Localities text.
                    ListViewItem item1 = new ListViewItem(new[]
                                                        {
                                                          this._adddbList[count].MapNameUser, this._adddbList[count].MapName,
                                                          this._adddbList[count].MapType == 0
                                                              ? Resources.
                                                                    AddressDbForm_AddDBtoolStripButton_Click_Verbose
                                                              : Resources.
                                                                    AddressDbForm_AddDBtoolStripButton_Click_Localities
                                                          
                                                        });
                    AddressDBlistView.Items.Add(item1);
                }
            }
        }

        /// <summary>
        /// Asks the user for a display name, reads bounds and type from the file, and on success
        /// appends the database to both _adddbList and the list view.
        /// </summary>
        private void AddAdreessBd(string filename)
        {
            string[] lvItemCmp = new string[3];
            double[] coords;
            int type;
            using (MapEdit mapEdit = new MapEdit { Text = Resources.AddressDbForm_AddDBtoolStripButton_Click_ConnectNewAddressDb, MapName = Path.GetFileNameWithoutExtension(filename) })
            {
                if (mapEdit.ShowDialog() == DialogResult.OK)
                {
                    // A type of 0 or more means the database was read; -2 and -1 are the error
                    // codes reported in the branches below.
                    AddressDbForm.GetDescription(filename, out coords, out type);
                    if (type >= 0)
                    {
                        AddressDb addressDb = new AddressDb(filename, coords[0], coords[1], coords[2], coords[3], type, mapEdit.MapName);
                        // The duplicate test compares MapName only; a match shows an error and
                        // adds nothing.
                        var sameNameMaps = from d in this._adddbList
                                   where d.MapName == addressDb.MapName
                                   select d.MapType;

                        if (sameNameMaps.Count() != 0)
                        {
                            MessageBox.Show(Resources.AddressDbForm_AddDBtoolStripButton_Click_AlreadyExists,
                                            Resources.AddressDbForm_AddDBtoolStripButton_Click_Error,
                                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        else
                        {
                            this._adddbList.Add(addressDb);
                            lvItemCmp[0] = mapEdit.MapName;
                            lvItemCmp[1] = filename;
                            lvItemCmp[2] = type == 0
                                               ? Resources.AddressDbForm_AddDBtoolStripButton_Click_Verbose
                                               : Resources.AddressDbForm_AddDBtoolStripButton_Click_Localities;
                            ListViewItem lvItem = new ListViewItem(lvItemCmp);
                            AddressDBlistView.Items.Add(lvItem);
                        }
                    }
                    else if (type == -2)
                        MessageBox.Show(Resources.AddressDbForm_AddDBtoolStripButton_Click_InvalidTable,
                                            Resources.AddressDbForm_AddDBtoolStripButton_Click_Error,
                                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    else
                        MessageBox.Show(Resources.AddressDbForm_AddDBtoolStripButton_Click_ConnErr,
                                        Resources.AddressDbForm_AddDBtoolStripButton_Click_Error, MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);
                }
            }
            // Stored as the start folder for the next file dialog, even when the name dialog was
            // cancelled or the database was rejected.
            this._config.LastPath = Path.GetDirectoryName(filename);

        }

        private void AddDBtoolStripButton_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog
                                            {
                                                Filter = "Адресные базы данных(*.db)|*.db",
                                                FilterIndex = 1
                                            })
            {
                // Until a file has been chosen once, the dialog starts in the AddressDB subfolder
                // of the application.
                openFileDialog.InitialDirectory = _config.LastPath == null ? AppDomain.CurrentDomain.BaseDirectory + "AddressDB" : this._config.LastPath;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.AddAdreessBd(openFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Puts the current list into the config, saves it and sets GeocodingManager.UpdateDbFlag;
        /// wc_DownloadFileCompleted calls it after an OpenStreetMap import.
        /// </summary>
        public void SaveConfig()
        {
            _config.AddressDatabases = this._adddbList;

            _config.Save();

            GeocodingManager.UpdateDbFlag = true;
        }

        /// <summary>
        /// Reads every row of the Description table and reports the bounds and SettlementsFlag of
        /// the last row. type stays -1 when the file can't be read or the table is empty, becomes 0
        /// when the Description table is missing, and becomes -2 when the error text names a
        /// missing DescId column; coords stays all zeros in those cases. Example: rows with flags 0
        /// and then 1 give type 1 and the second row's Lat1, Lon1, Lat2 and Lon2.
        /// </summary>
        public static void GetDescription(string datasource, out double[] coords, out int type)
        {
            var descriptions = new List<Description>();
            coords = new double[4];
            type = -1;
            try
            {
                using (var connection = new SQLiteConnection(string.Format("Data Source={0};Version=3;New=False;Compress=True;", datasource))
                       )
                {
                    // Errors during open or read are wrapped and passed on, so the outer handler
                    // always finds the original error as the inner exception.
                    try
                    {
                        connection.Open();

                        using (var command = new SQLiteCommand("SELECT * FROM Description", connection))
                        {
                            SQLiteDataReader sqLiteDataReader = command.ExecuteReader();
                            while (sqLiteDataReader.Read())
                            {
                                // Columns 0 to 6 are read by position, so their order in the table
                                // must match these assignments.
                                var description = new Description()
                                                      {
                                                          DescId = sqLiteDataReader.GetInt32(0),
                                                          MapName = sqLiteDataReader.GetString(1),
                                                          Lat1 = sqLiteDataReader.GetDouble(2),
                                                          Lon1 = sqLiteDataReader.GetDouble(3),
                                                          Lat2 = sqLiteDataReader.GetDouble(4),
                                                          Lon2 = sqLiteDataReader.GetDouble(5),
                                                          SettlementsFlag = sqLiteDataReader.GetInt32(6)
                                                      };
                                descriptions.Add(description);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message, ex);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
            catch (Exception oEx)
            {
                // The type is chosen from the inner exception's message text; any other message
                // leaves type at -1.
                if (oEx.InnerException.Message.Contains("no such table: Description")) type = 0;
                else if (oEx.InnerException.Message.Contains("no such column: this_.DescId")) type = -2;
                return;
            }

            if (descriptions.Count != 0)
            {
                coords[0] = descriptions.Last().Lat1;
                coords[1] = descriptions.Last().Lon1;
                coords[2] = descriptions.Last().Lat2;
                coords[3] = descriptions.Last().Lon2;
                type = descriptions.Last().SettlementsFlag;
            }
        }

        /// <summary>
        /// Removes the first selected row and the _adddbList entry at the same index, relying on
        /// both being kept in the same order.
        /// </summary>
        private void ToolStripButton1Click(object sender, EventArgs e)
        {
            if (AddressDBlistView.SelectedIndices.Count > 0)
            {
                Int32 index = AddressDBlistView.SelectedIndices[0];
                AddressDBlistView.SelectedItems[0].Remove();
                _adddbList.RemoveAt(index);
            }
        }

        private void EscbuttonClick(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonUpdateOpenstreet_Click(object sender, EventArgs e)
        {
            this.UpdateOpenStreet();
        }

        /// <summary>
        /// Uses only the first OpenStreetMap entry. The file is saved under the last URL segment,
        /// relative to the current working directory; a URL ending in region.osm.bz2 is saved as
        /// region.osm.bz2.
        /// </summary>
        private void UpdateOpenStreet()
        {
            var osmDb = this._openStreetAdressDbs[0];

            var wc = new WebClient();
            var uri = new Uri(osmDb.Url);
            this._downloadedFilename = uri.Segments.Last();

            // An earlier download with the same name is removed before the new one starts.
            if (File.Exists(this._downloadedFilename))
            {
                File.Delete(this._downloadedFilename);
            }
            wc.DownloadFileAsync(uri, this._downloadedFilename);
            wc.DownloadFileCompleted += wc_DownloadFileCompleted;
        }

        /// <summary>
        /// Does nothing on error or cancellation. Otherwise it unpacks the bz2 file, converts the
        /// OSM data into a new SQLite database, registers that database the way AddAdreessBd does
        /// but without a name dialog, and saves the config.
        /// </summary>
        void wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
            {
                return;
            }
            var fs = File.OpenRead(this._downloadedFilename);
            var bz2Stream = new BZip2InputStream(fs);
            // Strips .bz2 to get the unpacked name, so region.osm.bz2 becomes region.osm.
            var filename = this._downloadedFilename.Replace(".bz2", "");
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
            var fsUnzipped = File.OpenWrite(filename);
            // Copies one byte at a time until ReadByte returns -1 at the end of the stream, then
            // closes both files.
            while (true)
            {
                int b = bz2Stream.ReadByte();
                if (b == -1)
                {
                    fsUnzipped.Close();
                    fs.Close();
                    break;
                }
                fsUnzipped.WriteByte((byte)b);
            }

            // Replaces every occurrence of osm in the name, so region.osm becomes region.db.
            var dbFilename = filename.Replace("osm", "db");

            // An existing database with that name is deleted so the import starts from a new file.
            if (File.Exists(dbFilename))
            {
                File.Delete(dbFilename);
            }
            var dbM = new SqlCeManager(string.Format("Data Source={0};Version=3;", dbFilename), dbFilename);

            var map = new MapData();
            // Parses the unpacked OSM file and writes its contents into the database file through
            // dbM.
            map.MapDataParseOsm(filename);
            map.WriteToDb(dbM);

            string[] lvItemCmp = new string[3];
            double[] coords;
            int type;

            AddressDbForm.GetDescription(dbFilename, out coords, out type);
            if (type >= 0)
            {
                // The file path is passed as both the file and the name argument; if an entry with
                // the same MapName already exists, nothing is added.
                var addressDb = new AddressDb(dbFilename, coords[0], coords[1], coords[2], coords[3], type, dbFilename);
                var sameNameMaps = from d in this._adddbList
                           where d.MapName == addressDb.MapName
                           select d.MapType;

                if (sameNameMaps.Count() == 0)
                {
                    this._adddbList.Add(addressDb);
                    lvItemCmp[0] = dbFilename;
                    lvItemCmp[1] = dbFilename;
                    lvItemCmp[2] = type == 0
                                       ? Resources.AddressDbForm_AddDBtoolStripButton_Click_Verbose
                                       : Resources.AddressDbForm_AddDBtoolStripButton_Click_Localities;
                    ListViewItem lvItem = new ListViewItem(lvItemCmp);
                    AddressDBlistView.Items.Add(lvItem);
                }
            }

            // The config is saved and the update flag set even when nothing was added.
            this.SaveConfig();
        }

        private void checkBoxOpenStreetEnabled_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves only the config object: _adddbList changes reach it through the shared list, but
        /// GeocodingManager.UpdateDbFlag is not set here.
        /// </summary>
        private void Okbutton_Click(object sender, EventArgs e)
        {
           _config.Save();
        }

        /// <summary>
        /// Tag holds the OpenStreetAdressDb object from the config list, so the checkbox state is
        /// written straight into the config.
        /// </summary>
        private void listViewOpenStreetDb_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ((OpenStreetAdressDb) e.Item.Tag).Enabled = e.Item.Checked;
        }
    }
}
