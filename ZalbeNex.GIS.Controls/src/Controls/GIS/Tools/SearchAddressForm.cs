/*
 * Lets the user pick a street from the map's address data and then either highlight that street or
 * find a building on it. On load, and again when another chart is picked, the info table for the
 * visible map area is read and turned into Street items for the list box. The map type decides
 * which row layout is read, how the search string is built and how a street is highlighted. A
 * successful search stores coordinates in selectedLat and selectedLon, and the SelfDraw handler
 * circles that point until the form closes, which clears the mark, the handler and the toolbar
 * button.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using NLog;
using ZalbeNex.GIS.Controls.Forms;
using ZalbeNex.Data.Helpers;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Interface;
using ZalbeNex.UI.Forms;
using ZalbeNex.UI;

namespace ZalbeNex.Controls.GIS.Tools
{
    using Properties = ZalbeNex.GIS.Controls.Properties;

    public partial class SearchAddressForm : BaseForm
    {
        /// <summary>
        /// Coordinates of the last found address; -1 in both means none, which is what
        /// mapControl_SelfDraw tests before drawing.
        /// </summary>
        public double selectedLat = -1;
        public double selectedLon = -1;

        /// <summary>
        /// Last table read by GetInfoRect; its column layout depends on the map type, as decoded in
        /// GetStreets.
        /// </summary>
        private DataTable tbl;
        private List<Street> streets = new List<Street>();
        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly IMapControl mapControl;
        /// <summary>
        /// The street object marked as selected by ShowStreet, kept so the mark can be reset on the
        /// next selection or on closing.
        /// </summary>
        private IGisObject selectedObject;

        public GisForm frm;
        /// <summary>
        /// Toolbar button that is unchecked when the form closes.
        /// </summary>
        private readonly ToolStripButton btn;
        
        public SearchAddressForm(IMapControl set_mapControl, ToolStripButton set_btn)
        {
            InitializeComponent();
            mapControl = set_mapControl;
            btn = set_btn;
            Opacity = 0.99;
        }

        private void SearchAddressForm_Load(object sender, EventArgs e)
        {
            // With no map attached the form opens with an empty list and no SelfDraw handler.
            if (mapControl.MapAttached == 0) return;

            mapControl.SelfDraw += mapControl_SelfDraw;
            var wait = new WaitForm { messageLabel = { Text = Properties.Resources.SearchAddressForm_SearchAddressForm_Load_Wait } };
            wait.Show();

            var geoFrame = GisHelper.GetGeoFrame(mapControl);
            if (mapControl.MapType == MapType.CityGuide)
            {
                string[] mapNames;
                // A negative index means no chart is current; the list then stays empty and tbl
                // keeps its previous value.
                var mapIndex = mapControl.GetMapList(out mapNames);
                if (mapIndex >= 0)
                {
                    for (var i = 0; i < mapNames.Length; i++)
                        chartcomboBox.Items.Add(mapNames[i]);
                    MapPanel.Visible = true;
                    // The handler is attached before SelectedIndex is set, so that assignment runs
                    // it and loads the list once. The lines that follow load it again, and
                    // GetStreets clears the list box first, so items are not doubled.
                    chartcomboBox.SelectedIndexChanged += ChartComboBoxSelectedIndexChanged;
                    chartcomboBox.SelectedIndex = mapIndex;
                    // For CityGuide maps the first argument is the chart index rather than the
                    // south latitude.
                    tbl = mapControl.GetInfoRect(mapIndex, geoFrame.WestLon, geoFrame.NorthLat, geoFrame.EastLon);
                }
            }
            else
            {
                MapPanel.Visible = false;
                AddressPanel.Dock = DockStyle.Fill;
                tbl = mapControl.GetInfoRect(geoFrame.SouthLat, geoFrame.WestLon, geoFrame.NorthLat, geoFrame.EastLon);
            }

            // The list is rebuilt from scratch, so a reload never adds to older entries.
            streets = new List<Street>();
            if (tbl != null && tbl.Rows.Count > 0) GetStreets(tbl);
            wait.Close();
        }

        private void SaveToFile(DataTable table)
        {
            try
            {
                var dataSet = new DataSet();
                dataSet.Tables.Add(table);
                dataSet.WriteXml(mapControl.MapName + ".xml");
                dataSet.WriteXmlSchema(mapControl.MapName + ".xsd");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Fills the list box with one Street per usable row. Panorama rows hold code, name, an
        /// optional qualifier, two coordinates and four metric values. CityGuide rows hold code and
        /// name. Other maps keep rows whose type starts with "ST" and whose name is not empty, and
        /// read their metrics from the map object.
        /// </summary>
        private void GetStreets(DataTable table)
        {
            addressListBox.Items.Clear();

            if (mapControl.MapType == MapType.Panorama)
            {
                string address = "";
                foreach (DataRow row in table.Rows)
                {
                    if (row[1] != DBNull.Value)
                    {
                        // For example, name "Park" with qualifier "East" gives "Park  (East)";
                        // showAddressButton_Click splits this form again on the parentheses.
                        address = row[2] == DBNull.Value ? 
                            (string) row[1] : 
                            (string) row[1] + "  (" + (string) row[2] + ")";

                        var code = (int)row[0];
                        var xCoord = (double)row[3];
                        var yCoord = (double)row[4];
                        var metricrow5 = (double)row[5];
                        var metricrow6 = (double)row[6];
                        var metricrow7 = (double)row[7];
                        var metricrow8 = (double)row[8];
                        var metrics = new[] { metricrow5, metricrow6, metricrow7, metricrow8 };

                        var str = new Street { Address = address, Code = code, Metrics = metrics, Xcoord = xCoord, Ycoord = yCoord };
                        streets.Add(str);
                        addressListBox.Items.Add(str);
                    }
                }
            }
            else if (mapControl.MapType == MapType.CityGuide)
            {
                foreach (DataRow row in table.Rows)
                {
                    var str = new Street { Address = (string)row[1], Code = (int)row[0] };
                    streets.Add(str);
                    addressListBox.Items.Add(str);
                }
            }
            else
            {
                foreach (DataRow row in table.Rows)
                {
                    string type = ((string)row[2]);
                    string name = ((string)row[3]);
                    if ((type.Substring(0, 2) == "ST") && (name != ""))
                    {
                        int code = (int)row[0];
                        // The map object is stored on the Street so ShowStreet can mark it later.
                        IGisObject obj = mapControl.GetObject(code);
                        object info;
                        double[] metric = obj.GetMetrics(out info);
                        Street str = new Street { Address = name, Code = code, Metrics = metric, GisObject = obj };
                        streets.Add(str);
                        addressListBox.Items.Add(str);
                    }
                }
            }
            // Sorting is switched on after the items are added, so the list shows alphabetically
            // by Street.ToString, that is by Address.
            addressListBox.Sorted = true;
        }

        private void addressListBox_MouseClick(object sender, MouseEventArgs e)
        {
            var ind = addressListBox.SelectedIndex;
            if (ind >= 0)
                searchMaskTextBox.Text = ((Street)addressListBox.Items[ind]).Address;
        }

        /// <summary>
        /// Also runs for buildingTextBox, but it always matches on the street text. FindString
        /// selects the first item whose text starts with the mask, ignoring case; since the list is
        /// sorted, "pa" selects the first address beginning with "Pa". If nothing matches, the
        /// selection is left unchanged.
        /// </summary>
        private void searchMaskTextBox_TextChanged(object sender, EventArgs e)
        {
            var mask = searchMaskTextBox.Text;
            var ind = addressListBox.FindString(mask);
            if (ind >= 0)
                addressListBox.SelectedIndex = ind;            
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
            if (frm != null) frm.searchAddressToolStripButton.Checked = false;
        }

        private void showAddressButton_Click(object sender, EventArgs e)
        {
            var ind = addressListBox.SelectedIndex;
            if (ind < 0) return;

            var address = "";
            if (mapControl.MapType == MapType.CityGuide)
            {
                // CityGuide searches use the street code and building, so code 57 with building
                // "12" becomes "57/12".
                address = ((Street)addressListBox.Items[ind]).Code.ToString();
                address = address + "/" + buildingTextBox.Text;
            }
            else
            {
                address = ((Street)addressListBox.Items[ind]).Address;
                // "Park  (East)" splits into three parts and becomes the trimmed name, a fixed
                // marker and the building, then "East". "Park" with no parentheses gives one part
                // and becomes "Park, 12".
                var raw = address.Split('(', ')');
                address = raw.Length > 2 ? raw[0].TrimEnd(' ') + ", ДОМ " + buildingTextBox.Text + ", " + raw[1] : raw[0] + ", " + buildingTextBox.Text;
            }
            double x, y;

            var result = mapControl.SearchAddress(address, out x, out y);
            if (result > 0)
            {
                // Storing the point lets the SelfDraw handler circle it on every redraw of the
                // map.
                selectedLat = x;
                selectedLon = y;
                mapControl.SetGeoCenter(x,y);
                // Zooms in to a fixed scale on the found point.
                mapControl.CurScale = 2000;
            }
            else
            {
                // Clearing the sentinel stops any earlier circle from being drawn.
                selectedLat = -1;
                selectedLon = -1;
                MessageBox.Show(Properties.Resources.SearchAddressForm_showAddressButton_Click_NoAddress, Properties.Resources.SearchAddressForm_showAddressButton_Click_Info);
            }
        }

        private void showStreetButton_Click(object sender, EventArgs e)
        {
            if (mapControl.MapType == MapType.Panorama)
            {
                var ind = addressListBox.SelectedIndex;
                if (ind < 0) return;
                var address = ((Street)addressListBox.SelectedItem).Address;
                mapControl.MarkObject(address, 10);
            }
            else if (mapControl.MapType == MapType.CityGuide)
            {
                var ind = addressListBox.SelectedIndex;
                if (ind < 0) return;
                var address = ((Street)addressListBox.SelectedItem).Address;
                var code = ((Street)addressListBox.SelectedItem).Code;
                mapControl.MarkObject(address, code);
            }
            else
            {
                // This branch needs GisObject, which only the third kind of row in GetStreets
                // fills.
                if (addressListBox.SelectedIndex < 0) return;

                var street = (Street)addressListBox.SelectedItem;
                if (street != null)
                    ShowStreet(street);
            }
        }

        /// <summary>
        /// Only one street stays marked: the previous object is reset before the new one is
        /// selected. Metrics elements 2 to 5 come from GetMetrics and are passed as the bounds to
        /// scale the map to.
        /// </summary>
        private void ShowStreet(Street street)
        {
            if (selectedObject != null)
                selectedObject.Marked = GisObject.MarkState.Resetting;
            street.GisObject.Marked = GisObject.MarkState.Selected;
            selectedObject = street.GisObject;
            if (street.Metrics != null) 
                GisHelper.ScaleMap(mapControl, street.Metrics[2], street.Metrics[3], street.Metrics[4], street.Metrics[5]);
        }

        /// <summary>
        /// Reloads the street list for the chosen chart and clears both text boxes so old input
        /// does not match against the new list.
        /// </summary>
        private void ChartComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            addressListBox.Items.Clear();
            searchMaskTextBox.Clear();
            buildingTextBox.Clear();
            var mapIndex = chartcomboBox.SelectedIndex;
            var wait = new WaitForm { messageLabel = { Text = Properties.Resources.SearchAddressForm_SearchAddressForm_Load_Wait } };
            wait.Show();

            var geoFrame = GisHelper.GetGeoFrame(mapControl);
            tbl = mapControl.GetInfoRect(mapIndex, geoFrame.WestLon, geoFrame.NorthLat, geoFrame.EastLon);
            streets = new List<Street>();
            if (tbl != null && tbl.Rows.Count > 0) GetStreets(tbl);
            wait.Close();
        }

        /// <summary>
        /// Undoes everything the form left on the map: the draw handler, the street mark and the
        /// circle, then refreshes so the map is redrawn without them.
        /// </summary>
        private void SearchAddressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            mapControl.SelfDraw -= mapControl_SelfDraw;
            if (selectedObject != null)
                selectedObject.Marked = GisObject.MarkState.Resetting;
            selectedLat = -1;
            selectedLon = -1;
            mapControl.Refresh();

            btn.Checked = false;
        }

        private void addressListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            showStreetButton_Click(this, null);
        }

        private void mapControl_SelfDraw(object sender, SelfDrawEventArgs e)
        {
            if (selectedLat != -1 && selectedLon != -1)
            {
                DrawSelectedAddress(e.Graphics, selectedLat, selectedLon);
            }
        }

        /// <summary>
        /// Converts the geographic point to device pixels and draws a red circle of 20 pixels
        /// across, 4 pixels thick, centred on it.
        /// </summary>
        private void DrawSelectedAddress(Graphics g, double lat, double lon)
        {
            g.SmoothingMode = SmoothingMode.HighQuality;

            int x, y;
            mapControl.Geo2Dev(lat, lon, out x, out y); 

            var myPen = new Pen(Color.FromArgb(255, 225, 0, 0), 4);
            g.DrawEllipse(myPen, new Rectangle(x - 10, y - 10, 20, 20));
        }
    }

    /// <summary>
    /// One list entry. Address and Code are always set; Metrics and GisObject are set only for the
    /// third row layout, and Metrics, Xcoord and Ycoord are set for Panorama rows.
    /// </summary>
    public class Street
    {
        public string Address { get; set; }
        public int Code { get; set; }
        public double[] Metrics { get; set; }
        public IGisObject GisObject { get; set; }
        public double Xcoord { get; set; }
        public double Ycoord { get; set; }
        /// <summary>
        /// The list box shows this text and FindString matches against it.
        /// </summary>
        public override string ToString()
        {
            return Address;
        }
    }
}
