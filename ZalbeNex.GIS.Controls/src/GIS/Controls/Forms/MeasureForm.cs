/*
 * Tool window that measures a route clicked on the map: each accepted click becomes a geographic
 * point, and the form shows the route's total length and the area of the polygon those points
 * enclose. The constructor subscribes to the map control's mouse and self-draw events, plus the
 * WPF draw event when the control is WPF-based. Clicks go through MapControlMouseAction to
 * ProcessMeasure, which adds a point only while the toolbar button is checked. Each change to the
 * point list recomputes the labels through DisplayDistance and refreshes the map, whose redraw
 * calls back into the GDI+ or WPF drawing method. Back, Clear and closing the form all edit the
 * same list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Scout.Common.Geo;
using ZalbeNex.Data.Routes;
using ZalbeNex.GIS.Interface;
using ZalbeNex.UI.Forms;
using Brush = System.Drawing.Brush;
using Color = System.Drawing.Color;
using DashStyle = System.Drawing.Drawing2D.DashStyle;
using Pen = System.Drawing.Pen;
using SmoothingMode = System.Drawing.Drawing2D.SmoothingMode;
using WpfColor = System.Windows.Media.Color;

namespace ZalbeNex.GIS.Controls.Forms
{
    public partial class MeasureForm : DialogBaseForm
    {
        /// <summary>
        /// Route vertices in click order, in geographic coordinates; shared by the labels and both
        /// drawing paths.
        /// </summary>
        private readonly List<RoutePoint> _points;
        private readonly IMapControl _mapControl;
        /// <summary>
        /// Toolbar button whose checked state gates point capture and which is unchecked when the
        /// form closes.
        /// </summary>
        private readonly ToolStripButton _btn;
        private bool _lButtonDown;
        /// <summary>
        /// Set and consumed within a single MapControlMouseAction call, so it never carries over to
        /// the next event.
        /// </summary>
        private bool _lButtonClick;

        public MeasureForm(IMapControl map, ToolStripButton b)
        {
            InitializeComponent();
            _mapControl = map;
            _mapControl.MouseAction += MapControlMouseAction;
            _mapControl.SelfDraw += MapControlSelfDraw;
            // The WPF draw event is hooked only when the control reports IsWpfControl; the cast
            // assumes such a control implements IWpfMapControl.
            if (_mapControl.IsWpfControl)
                ((IWpfMapControl) _mapControl).WpfSelfDraw += MapControlWpfSelfDraw;
            _btn = b;
            _points = new List<RoutePoint>();
            // Starts fully transparent, overriding the designer's 0.99.
            Opacity = 0f;
        }

        private void MapControlWpfSelfDraw(object sender, SelfDrawWpfEventArgs e)
        {
            WpfDrawMeasureRoute(_points);
        }

        private void MapControlSelfDraw(object sender, SelfDrawEventArgs e)
        {
            DrawMeasureRoute(e.Graphics, _points);
        }

        /// <summary>
        /// Only a button-up that follows a button-down seen by this form, with no mouse move between
        /// them, adds a point, so dragging the map adds none. A button-up also shows the released
        /// point's coordinates.
        /// </summary>
        private void MapControlMouseAction(object sender, MouseActionEventArgs e)
        {
            // нажата ЛК
            if (e.action == GIS_MouseAction.GIS_LButtonDown)
                _lButtonDown = true;
            if (e.action == GIS_MouseAction.GIS_MouseMove)
                _lButtonDown = false;
            if (e.action == GIS_MouseAction.GIS_LButtonUp)
            {
                double lat, lon;
                _mapControl.Dev2Geo(e.x, e.y, out lat, out lon);
                // The "#.0000" format keeps four decimals and drops a leading zero, so 0.5 shows
                // as .5000 and 55.75 as 55.7500.
                latLonLabel.Text = string.Format("Lat = {0}, Lon = {1}", lat.ToString("#.0000"), lon.ToString("#.0000"));
            }
            // ЛК была нажата
            if (e.action == GIS_MouseAction.GIS_LButtonUp && _lButtonDown)
            {
                _lButtonClick = true;
                _lButtonDown = false;
            }
            // The flag is reset before measuring so each click adds exactly one point.
            if (_lButtonClick)
            {
                _lButtonClick = false;
                // измерение расстояния
                ProcessMeasure(e.x, e.y);
            }
        }

        private void BtnBackClick(object sender, EventArgs e)
        {
            // An empty list makes Back do nothing; otherwise the newest point is dropped and the
            // labels and map are refreshed.
            int n = _points.Count;
            if (n > 0)
            {
                _points.RemoveAt(n - 1);
                DisplayDistance();
                _mapControl.Refresh();
            }
        }

        /// <summary>
        /// Shoelace-style area in a flat frame anchored at the first point. Each vertex's north
        /// offset is its meridian distance from the first point's latitude, measured at the first
        /// point's longitude. The east-west span between its two neighbours is measured along the
        /// first point's parallel. Fewer than three points give zero.
        /// </summary>
        private double CalcArea()
        {
            if (_points.Count < 3)
                return 0;
            double sum = 0;
            double x0 = _points[0].Lat;
            double y0 = _points[0].Lon;
            for (int i = 0; i < _points.Count; i++)
            {
                // Neighbour indices wrap around: with four points, i = 0 uses neighbours 3 and 1,
                // and i = 3 uses 2 and 0.
                int ii = i - 1;
                int jj = i + 1;
                if (ii < 0) ii = _points.Count - 1;
                if (jj > _points.Count - 1) jj = 0;
                // The CalcStage distance is multiplied by Math.Sign of the latitude difference, so
                // points south of the first one get a negative offset and the first point itself
                // contributes zero.
                double sylat = Math.Sign(_points[i].Lat - x0) * Scout.Common.Geo.GeoHelper.CalcStage(_points[i].Lat, y0, x0, y0);
                double sylon = Math.Sign(_points[jj].Lon - _points[ii].Lon) * Scout.Common.Geo.GeoHelper.CalcStage(x0, _points[jj].Lon, x0, _points[ii].Lon);
                sum += sylat*sylon;
            }
            // Halving the summed products gives the area; Abs removes the sign that click
            // direction (clockwise or not) would give. DisplayDistance reads the result as square
            // kilometres.
            return Math.Abs(sum/2);
        }

        private void MeasureFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // Detaches these handlers so the closed form stops drawing and taking points, then
            // clears the route and refreshes so it vanishes from the map.
            _mapControl.SelfDraw -= MapControlSelfDraw;
            _mapControl.MouseAction -= MapControlMouseAction;
            _points.Clear();
            _mapControl.Refresh();
            _btn.Checked = false;
        }

        private void BtnClearClick(object sender, EventArgs e)
        {
            // After clearing, the area label shows 0 because fewer than three points remain.
            _points.Clear();
            DisplayDistance();
            _mapControl.Refresh();
        }

        public void ProcessMeasure(int x, int y)
        {
            // Clicks while the toolbar button is unchecked are ignored; being public, this can
            // also be called outside the mouse handler.
            if (_btn.Checked)
            {
                double latitude, longitude;
                _mapControl.Dev2Geo(x, y, out latitude, out longitude);
                // Coordinates are stored as float, narrowing the double values from Dev2Geo.
                var rp = new RoutePoint { Lat = (float)latitude, Lon = (float)longitude};
                _points.Add(rp);
                DisplayDistance();
                _mapControl.Refresh();
            }
        }

        /// <summary>
        /// Выводит расстояния между всеми точками маршрута
        /// </summary>
        public void DisplayDistance()
        {
            // The total length is read as kilometres: below 10 it is shown as whole metres,
            // truncated, so 2.3456 becomes "2345 м"; from 10 up it keeps one decimal, so 12.34
            // becomes "12.3 км".
            var distance = RoutePointHelper.CalcDistance(_points);
            string dimension;
            if (distance < 10)
            {
                long result = (long)(distance * 1000);
                dimension = result.ToString("0' м'");
            }
            else
            {
                dimension = distance.ToString("####.0' км'");
            }
            lblDistance.Text = dimension;

            // площадь
            double area = CalcArea();
            // The area unit is chosen by size: below 0.0001 square metres, below 0.01 sotki (0.005
            // gives 50), below 1 hectares (0.25 gives 25), otherwise square kilometres, each with
            // up to two decimals.
            if (area < 0.0001)
            {
                areaLabel.Text = (area * 1000000).ToString("###0.##' кв.м'");
            }
            else if (area < 0.01)
            {
                areaLabel.Text = (area * 10000).ToString("###0.##' соток'");
            }
            else if (area < 1.0)
            {
                areaLabel.Text = (area * 100.0).ToString("###0.##' гектар'");
            }
            else
                areaLabel.Text = area.ToString("###0.##' кв.км'");
        }

        /// <summary>
        /// Joins consecutive points with a dashed 4-pixel line, converting each point through
        /// Geo2Dev at draw time, then marks every point with an 8-pixel circle centred on it; with
        /// one point the path is empty and only its marker is drawn.
        /// </summary>
        private void DrawMeasureRoute(Graphics graphics, IList<RoutePoint> points)
        {
            var pen = new Pen(Color.FromArgb(0xff, 0xe1, 0x00, 0x00), 4);
            var brush = new SolidBrush(Color.FromArgb(0xff, 0xff, 0x00, 0x00));
            var descrPen = new Pen(Color.Black);
            pen.DashStyle = DashStyle.Dash;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            var path = new System.Drawing.Drawing2D.GraphicsPath();
            if (points.Count > 1)
            {
                for (int i = 1; i < points.Count; i++)
                {
                    RoutePoint rp1 = points[i - 1];
                    RoutePoint rp2 = points[i];
                    int x1, y1, x2, y2;
                    _mapControl.Geo2Dev(rp1.Lat, rp1.Lon, out x1, out y1);
                    _mapControl.Geo2Dev(rp2.Lat, rp2.Lon, out x2, out y2);
                    path.AddLine(x1, y1, x2, y2);
                }
            }
            graphics.DrawPath(pen, path);
            foreach (RoutePoint rramPoint in points)
            {
                int x, y;
                _mapControl.Geo2Dev(rramPoint.Lat, rramPoint.Lon, out x, out y);
                graphics.FillEllipse(brush, x - 4, y - 4, 8, 8);
                graphics.DrawEllipse(descrPen, x - 4, y - 4, 8, 8);
            }
        }

        /// <summary>
        /// A new canvas is built on each redraw from _points; the parameter is not read. The canvas
        /// is handed to the map after the point loop, so with no points an empty one is set.
        /// </summary>
        private void WpfDrawMeasureRoute(List<RoutePoint> routePoints)
        {
            var canvas = new System.Windows.Controls.Canvas();
            if (_points.Count > 1)
            {
                for (int i = 1; i < _points.Count; i++)
                {
                    RoutePoint rp1 = _points[i - 1];
                    RoutePoint rp2 = _points[i];
                    int x1, y1, x2, y2;
                    _mapControl.Geo2Dev(rp1.Lat, rp1.Lon, out x1, out y1);
                    _mapControl.Geo2Dev(rp2.Lat, rp2.Lon, out x2, out y2);
                    // Each segment is its own two-point Polyline with a dash pattern of 2.
                    var pLine = new System.Windows.Shapes.Polyline
                        {
                            StrokeDashArray = new System.Windows.Media.DoubleCollection {2},
                            StrokeDashCap = System.Windows.Media.PenLineCap.Square,
                            StrokeDashOffset = 0,
                            Stroke = new System.Windows.Media.SolidColorBrush(WpfColor.FromArgb(0xff, 0xe1, 0x00, 0x00)),
                            StrokeThickness = 4,
                            Points = new System.Windows.Media.PointCollection {new System.Windows.Point(x1, y1), new System.Windows.Point(x2, y2)}
                        };
                    canvas.Children.Add(pLine);
                }
            }
            foreach (RoutePoint rramPoint in _points)
            {
                int x, y;
                _mapControl.Geo2Dev(rramPoint.Lat, rramPoint.Lon, out x, out y);
                // The Margin puts the 8x8 box's top-left corner 4 pixels up and left of the point,
                // centring the marker on it.
                var markEllipse = new System.Windows.Shapes.Ellipse
                    {
                        Fill = new System.Windows.Media.SolidColorBrush(WpfColor.FromArgb(0xff, 0xe1, 0x00, 0x00)),
                        StrokeThickness = 1,
                        Stroke = System.Windows.Media.Brushes.Black,
                        Width = 8,
                        Height = 8,
                        Margin = new Thickness(x - 4, y - 4, 0, 0)
                    };
                canvas.Children.Add(markEllipse);
            }
            ((IWpfMapControl) _mapControl).SetMarkLayer(canvas);
        }
    }
}
