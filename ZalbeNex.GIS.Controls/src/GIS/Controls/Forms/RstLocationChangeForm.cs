/*
 * Lets the user pick two points on the map and turns them into signed east and north offsets in
 * metres, which are passed to PanoramaMapControl.SetRasterLocation. A toolbar button drives
 * visibility: checking it shows the form, while unchecking it or closing the form clears the
 * points and hides it. Once shown, the form listens to the GIS manager's mouse events to collect
 * clicks and to its self-draw event to paint the picked points. ProcessMeasure stores the points,
 * CalcDistance derives the offsets, and the apply button consumes them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Routes;
using ZalbeNex.GIS.Interface;
using ZalbeNex.GIS.Panorama;
using ZalbeNex.GIS.Controls.Properties;
using ZalbeNex.UI.Forms;
using Scout.Common.Geo;

namespace ZalbeNex.GIS.Controls.Forms
{
    public partial class RstLocationChangeForm : BaseForm, IMapTool
    {
        /// <summary>
        /// Picked points in click order; holds zero, one or two entries, since ProcessMeasure stops
        /// adding at two.
        /// </summary>
        private readonly List<RoutePoint> _points;
        private readonly GisManager _gisManager;
        private ToolStripButton _button;
        /// <summary>
        /// _lButtonDown marks a press not yet followed by movement; _lButtonClick marks a completed
        /// click that is handled within the same mouse event.
        /// </summary>
        private bool _lButtonDown;
        private bool _lButtonClick;
        /// <summary>
        /// Offsets from the first to the second point; they keep their values after the points are
        /// cleared until they are reset or recomputed.
        /// </summary>
        private double _dx, _dy;

        public RstLocationChangeForm(GisManager gisManager, ToolStripButton btn)
        {
            InitializeComponent();
            _gisManager = gisManager;
            _button = btn;
            // The button becomes the single switch for showing and hiding the form.
            _button.CheckedChanged += new EventHandler(ButtonCheckedChanged);
            _points = new List<RoutePoint>();
            Opacity = 100;
        }

        void ButtonCheckedChanged(object sender, EventArgs e)
        {
            ToolStripButton button = (ToolStripButton)sender;
            if (button.Checked)
            {
                // Showing the form with the map form as its owner lets OnFormClosing tell an owner
                // shutdown apart from the user closing this window.
                Show(_gisManager.GisForm);
            }
            else
            {
                _points.Clear();
                Hide();
                // Repainting makes the self-draw handler erase the overlay, since the point list
                // is now empty.
                _gisManager.CurrentMapControl.Refresh();
            }
        }

        void MapControlSelfDraw(object sender, SelfDrawEventArgs e)
        {
            DrawMeasureRoute(e.Graphics, _points);
        }

        void MapControlMouseAction(object sender, MouseActionEventArgs e)
        {
            // Any mouse move between press and release cancels the click, so dragging the map adds
            // no point: Down then Up adds a point at the release position, but Down, Move, Up does
            // not.
            if (e.action == GIS_MouseAction.GIS_LButtonDown)
            {
                _lButtonDown = true;
            }
            if (e.action == GIS_MouseAction.GIS_MouseMove)
            {
                _lButtonDown = false;
                double lat, lon;
                _gisManager.CurrentMapControl.Dev2Geo(e.x, e.y, out lat, out lon);
                latLonLabel.Text = String.Format("Lat = {0}, Lon = {1}", lat.ToString("#.0000"), lon.ToString("#.0000"));
            }

            if (e.action == GIS_MouseAction.GIS_LButtonUp && _lButtonDown)
            {
                _lButtonClick = true;
                _lButtonDown = false;
            }
            if (_lButtonClick)
            {
                _lButtonClick = false;
                ProcessMeasure(e.x, e.y);
            }
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // A close by the user only hides the form and unchecks the button, so this instance
            // and its subscriptions are reused; the map handlers are detached only when the owner
            // closes.
            if (e.CloseReason != CloseReason.FormOwnerClosing)
            {
                _points.Clear();
                _gisManager.CurrentMapControl.Refresh();
                _button.Checked = false;
                e.Cancel = true; // Don't really close it, just hide it
                return;
            }
            _gisManager.SelfDraw -= new GIS_EventHandlers.SelfDrawEventHandler(MapControlSelfDraw);
            _gisManager.MouseAction -= new GIS_EventHandlers.MouseActionEventHandler(MapControlMouseAction);

        }

        private void OnFormShown(object sender, EventArgs e)
        {
            // Shown fires once per form instance, so these handlers are attached once and stay
            // attached while the form is hidden.
            _gisManager.MouseAction += new GIS_EventHandlers.MouseActionEventHandler(MapControlMouseAction);
            _gisManager.SelfDraw += new GIS_EventHandlers.SelfDrawEventHandler(MapControlSelfDraw);
        }

        private void BtnClearClick(object sender, EventArgs e)
        {
            _points.Clear();
            _dx = 0;
            _dy = 0;
            // With no points, CalcDistance only rewrites the labels with the zeroed offsets.
            CalcDistance();
            lblDescription.Text = "Выберите точку на карте.";
            _gisManager.CurrentMapControl.Refresh();
        }

        public void ProcessMeasure(int x, int y)
        {
            // The mouse handler stays subscribed while the form is hidden, so clicks are ignored
            // whenever the tool button is unchecked.
            if (_button.Checked)
            {
                // A third click adds nothing but still sets the prompt shown for two points.
                if (_points.Count < 2)
                {
                    double lat, lon;
                    _gisManager.CurrentMapControl.Dev2Geo(x, y, out lat, out lon);
                    RoutePoint routePoint = new RoutePoint {Lat = (float)lat, Lon = (float)lon};
                    _points.Add(routePoint);
                    CalcDistance();
                    _gisManager.CurrentMapControl.Refresh();
                }
                if (_points.Count == 1)
                {
                    lblDescription.Text =
                        "Укажите точку привязки";
                }
                else if (_points.Count == 2)
                {
                    lblDescription.Text =
                        "Нажмите кнопку применить.";
                }
            }
        }

        public void CalcDistance()
        {
            if (_points.Count == 2)
            {
                // dx is measured along the first point's latitude and dy along its longitude, so
                // each is a single-axis distance; each is negated when the second point lies west
                // or south of the first. For example, a first point at lon 30.0 and a second at
                // lon 29.9 give a negative dx.
                _dx = Scout.Common.Geo.GeoHelper.CalcStage(_points[0].Lat, _points[0].Lon, _points[0].Lat, _points[1].Lon);
                // Scout.Common.Geo.GeoHelper.CalcStage is scaled by 1000 here to give metres, as the labels show.
                _dx *= 1000;
                if (_points[0].Lon > _points[1].Lon)
                {
                    _dx = -_dx;
                }
                _dy = Scout.Common.Geo.GeoHelper.CalcStage(_points[0].Lat, _points[0].Lon, _points[1].Lat, _points[0].Lon);
                _dy *= 1000;
                if (_points[0].Lat > _points[1].Lat)
                {
                    _dy = -_dy;
                }
            }
            // The format rounds to whole numbers and appends a literal metre suffix; with fewer
            // than two points, the previous offsets are shown.
            lblDx.Text = _dx.ToString("#0 'м'");
            lblDy.Text = _dy.ToString("#0 'м'");
        }
        
        private void DrawMeasureRoute(Graphics graphics, IList<RoutePoint> points)
        {
            int x, y;

            Pen rpen = new Pen(Color.FromArgb(0xff, 0xe1, 0x00, 0x00), 4);
            SolidBrush rsb = new SolidBrush(Color.FromArgb(0xff, 0xff, 0x00, 0x00));
            Pen rpenb = new Pen(Color.Black);

            rpen.DashStyle = DashStyle.Dash;
            graphics.SmoothingMode = SmoothingMode.HighQuality;

            GraphicsPath myPath = new GraphicsPath();
            // The dashed line needs at least two points; with one point, only its marker is drawn.
            if (points.Count > 1)
            {
                for (int i = 1; i < points.Count; i++)
                {
                    RoutePoint p1 = points[i-1];
                    RoutePoint p2 = points[i];

                    _gisManager.CurrentMapControl.Geo2Dev(p1.Lat, p1.Lon, out x, out y);
                    int x2, y2;
                    _gisManager.CurrentMapControl.Geo2Dev(p2.Lat, p2.Lon, out  x2, out y2);
                    myPath.AddLine(x, y, x2, y2);

                }
            }

            graphics.DrawPath(rpen, myPath);

            foreach (RoutePoint point in points)
            {
                _gisManager.CurrentMapControl.Geo2Dev(point.Lat, point.Lon, out x, out y);
                // Each marker is an 8-pixel circle centred on the point, filled red with a black
                // outline.
                graphics.FillEllipse(rsb, x - 4, y - 4, 8, 8);
                graphics.DrawEllipse(rpenb, x - 4, y - 4, 8, 8);
            }
        }

        #region IMapTool Members

        public ToolStripButton Button
        {
            get { return _button; }
            set { _button = value; }
        }

        public Bitmap ToolImage
        {
            get { return Properties.Resources.route2_24x24; }
        }

        public string Author
        {
            get { return ""; }
        }

        public string Version
        {
            get { return "1.0.0.0"; }
        }

        public IPluginHost Host { get; set; }

        #endregion

        private void BtnApplyClick(object sender, EventArgs e)
        {
            // Apply only works when two points are set; the list is cleared first, so CalcDistance
            // just redisplays the offsets already computed from them.
            if (_points.Count == 2)
            {
                _points.Clear();
                CalcDistance();
                // The current map control must be a PanoramaMapControl at this point.
                PanoramaMapControl panoramaMapControl = (PanoramaMapControl)_gisManager.CurrentMapControl;
                if (panoramaMapControl.SetRasterLocation(_dx, _dy))
                {
                    System.Windows.Forms.MessageBox.Show(Resources.RstLocationChangeForm_btnApply_Click_BindingMsg, Resources.RstLocationChangeForm_btnApply_Click_Binding);
                    // The offsets are reset only when SetRasterLocation reports success; otherwise
                    // they remain on the labels.
                    _dx = 0;
                    _dy = 0;
                    _gisManager.CurrentMapControl.Refresh();
                }
            }
        }
    }
}
