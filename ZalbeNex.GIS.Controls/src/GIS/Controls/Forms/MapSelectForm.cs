/*
 * Dialog that lists map files from a folder in a checked list and returns the checked ones as
 * MapInfo objects, along with the folder path. The folder text box drives everything. The
 * constructor fills it from the map control's configured maps directory, which fires its
 * TextChanged handler and loads the list. Picking a folder with the browse button rewrites the box
 * and reloads the list. The map control's MapType decides which file extensions are scanned and
 * how each entry's display name is found, and the search box only moves the selection to the first
 * matching entry and tints itself by whether one was found.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Ini;
using ZalbeNex.Controls.Common;
using ZalbeNex.Data.Helpers;
using ZalbeNex.GIS.Interface;
using ZalbeNex.GIS.Maps;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.GIS.Controls.Forms
{
    /// <summary>
    /// Диалог выбора карты
    /// </summary>
    public partial class MapSelectForm : DialogBaseForm
    {
        /// <summary>
        /// Kept until Load, where it becomes the window caption.
        /// </summary>
        private readonly string _title;
        /// <summary>
        /// Supplies the starting maps directory, the MapType that picks the scan rules, and
        /// GetMapName for Map2011 files.
        /// </summary>
        private readonly IMapControl _mapControl;

        public MapSelectForm(string title, IMapControl mapControl)
        {
            InitializeComponent();
            // Starts fully transparent, overriding the 0.99 opacity set in InitializeComponent.
            Opacity = 0f;
            _mapControl = mapControl;
            _title = title;
            // Set after InitializeComponent has wired TextChanged, so this assignment already
            // fills the map list.
            directoryTextBox.Text = mapControl.MapControlConfig.MapsDirectory;
        }

        private void btnFolderSelect_Click(object sender, EventArgs e)
        {
            // The browse dialog opens at a fixed folder, not at the path currently typed.
            var dialog = new DirSelectForm(@"d:\Temp");
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Only an OK result changes the path; the new text triggers a rescan through
                // txtFolderPath_TextChanged.
                directoryTextBox.Text = dialog.SelectedDirectory;
            }
        }

        private void txtFolderPath_TextChanged(object sender, EventArgs e)
        {
            // An empty path leaves the current list as it is.
            if (directoryTextBox.Text != "")
            {
                // MapType values other than Ingit and Map2011 leave the list as it is.
                switch (_mapControl.MapType)
                {
                    case MapType.Ingit:
                        {
                            // When the typed folder does not exist, for example while a path is
                            // still being typed, the root of C:\ is scanned instead; .chart and
                            // .gwt files are then gathered into one list.
                            string[] files1 = Directory.Exists(directoryTextBox.Text) ? Directory.GetFiles(directoryTextBox.Text, "*.chart") : Directory.GetFiles(@"C:\", "*.chart");
                            string[] files2 = Directory.Exists(directoryTextBox.Text) ? Directory.GetFiles(directoryTextBox.Text, "*.gwt") : Directory.GetFiles(@"C:\", "*.gwt");
                            var files = new List<string>();
                            files.AddRange(files1);
                            files.AddRange(files2);
                            string[] fileArr = files.ToArray();

                            lbxMaps.Items.Clear();
                            lbxMaps.BeginUpdate();
                            foreach (string s in fileArr)
                            {
                                // Each map's display name is read from the Descr key of the
                                // RUSSIAN section in a same-named .inf file beside it; any
                                // exception while reading or adding skips that file.
                                string ini = Path.ChangeExtension(s, ".inf");
                                try
                                {
                                    var ini2 = new IniFile(ini);
                                    string s2 = ini2.IniReadValue("RUSSIAN", "Descr");
                                    var item2 = new MapInfo(s2, MapType.Ingit, s);
                                    var item0 = new ListItem(s2, item2);
                                    lbxMaps.Items.Add(item0);
                                }
                                catch
                                {
                                    // Ничего не делаем
                                }
                            }

                            lbxMaps.EndUpdate();

                            break;
                        }
                    case MapType.Map2011:
                        {
                            // Same missing-folder fallback as the Ingit case, scanning for .dcm
                            // files.
                            string[] files = Directory.Exists(directoryTextBox.Text) ? Directory.GetFiles(directoryTextBox.Text, "*.dcm") : Directory.GetFiles(@"C:\", "*.dcm");

                            lbxMaps.Items.Clear();
                            lbxMaps.BeginUpdate();
                            foreach (string s in files)
                            {
                                // GetMapName is called outside the try, so an exception from it is
                                // not swallowed and ends the loop.
                                string mapName = _mapControl.GetMapName(s);
                                try
                                {
                                    var item2 = new MapInfo(mapName, MapType.Map2011, s);
                                    var item0 = new ListItem(mapName, item2);
                                    lbxMaps.Items.Add(item0);
                                }
                                catch
                                {
                                    // Ничего не делаем
                                }
                            }

                            lbxMaps.EndUpdate();
                            break;
                        }
                }
            }
        }

        private void MapSelectForm_Load(object sender, EventArgs e)
        {
            Text = _title;
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            var textBox = sender as TextBox;
            if(textBox == null)
                return;

            // Linear scan for the first item whose text starts with the typed text, ignoring case
            // under current-culture rules; typing "ka" matches an item shown as "Kazan".
            int index = -1;
            for (int i = 0; i < lbxMaps.Items.Count; i++)
            {
                var listItem = lbxMaps.Items[i] as ListItem;
                if (listItem != null && listItem.ToString().StartsWith(textBox.Text, true, null))
                {
                    index = i;
                    break;
                }
            }
            // A match selects that item and gives the box the match colour; no match keeps the
            // current selection and shows the other colour.
            if (index >= 0)
            {
                textBox.BackColor = Color.FromArgb(0xff, 0x7f, 0xdc, 0x7f);
                lbxMaps.SelectedIndex = index;
            }
            else
            {
                textBox.BackColor = Color.FromArgb(0xff, 0xdc, 0x7f, 0x7f);
            }

            // Blank or whitespace-only text resets the colour to white; empty text still matches
            // the first item, so that item gets selected.
            if (textBox.Text.Trim() == "")
                textBox.BackColor = Color.White;
        }

        /// <summary>
        /// Walks the checked items in list order, which is sorted by display text; an item whose
        /// Data is not a MapInfo contributes null.
        /// </summary>
        public List<MapInfo> SelectedMaps
        {
            get
            {
                var ls = new List<MapInfo>();
                for (int i = 0; i < lbxMaps.CheckedItems.Count; i++)
                {
                    var tmp = (ListItem)lbxMaps.CheckedItems[i];
                    if (tmp != null)
                    {
                        ls.Add( tmp.Data as MapInfo);
                    }
                }
                return ls;
            }
        }

        /// <summary>
        /// Returns the text as typed; it may name a folder that does not exist, in which case the
        /// list was scanned from C:\ instead.
        /// </summary>
        public string SelectedDir
        {
            get
            {
                return directoryTextBox.Text;
            }
        }
    }
}
