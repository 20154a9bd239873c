// Stand-in for GMap.NET (GMap.NET.WindowsForms): the map control. It fetches no web tiles (the machine reaches
// no tile server): it paints a plain background, over which the subclasses draw their own objects in their
// projected places (OnPaintEtc), and it pans with the drag button and zooms with the mouse wheel.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET.Internals;

namespace GMap.NET.WindowsForms
{
    public delegate void TileLoadComplete(long elapsedMilliseconds);

    public class GMapControl : UserControl
    {
        private readonly Core _core = new Core();
        private System.Drawing.Point _dragStart;
        private bool _dragging;

        public GMapControl()
        {
            DoubleBuffered = true;
        }

        /// <summary>
        /// Raised when the view's tiles are loaded; with no tiles to fetch, as soon as it is painted.
        /// </summary>
        public event TileLoadComplete OnTileLoadComplete;

        public MouseButtons DragButton { get; set; }
        public bool CanDragMap { get; set; }
        public MouseWheelZoomType MouseWheelZoomType { get; set; }
        public bool MapScaleInfoEnabled { get; set; }
        public bool MarkersEnabled { get; set; }
        public bool RoutesEnabled { get; set; }
        public string CacheLocation { get; set; }
        public MapType MapType { get; set; }

        public int MinZoom
        {
            get { return _core.MinZoom; }
            set { _core.MinZoom = value; }
        }

        public int MaxZoom
        {
            get { return _core.MaxZoom; }
            set { _core.MaxZoom = value; }
        }

        public double Zoom
        {
            get { return _core.Zoom; }
            set { _core.Zoom = value; Invalidate(); }
        }

        public PointLatLng Position
        {
            get { return _core.Position; }
            set { _core.Position = value; Invalidate(); }
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            SyncSize();
            return _core.FromLocalToLatLng(x, y);
        }

        public Point FromLatLngToLocal(PointLatLng point)
        {
            SyncSize();
            return _core.FromLatLngToLocal(point);
        }

        public bool SetZoomToFitRect(RectLatLng rect)
        {
            SyncSize();
            bool fits = _core.SetZoomToFitRect(rect);
            Invalidate();
            return fits;
        }

        /// <summary>
        /// Loads the view's tiles again: with none to fetch, only repaints.
        /// </summary>
        public void ReloadMap()
        {
            Invalidate();
        }

        /// <summary>
        /// Draws the view and reports it loaded.
        /// </summary>
        public void StartPaint()
        {
            var watch = Stopwatch.StartNew();
            Refresh();
            OnTileLoadComplete?.Invoke(watch.ElapsedMilliseconds);
        }

        /// <summary>
        /// The view as a picture of the control's size.
        /// </summary>
        public Bitmap GetBitmap()
        {
            var bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                DrawMap(g);
            }
            return bitmap;
        }

        /// <summary>
        /// Draws over the map, after the background.
        /// </summary>
        protected virtual void OnPaintEtc(Graphics g)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DrawMap(e.Graphics);
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _dragging = CanDragMap && e.Button == DragButton;
            _dragStart = e.Location;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_dragging && CanDragMap)
            {
                SyncSize();
                _core.Drag(e.X - _dragStart.X, e.Y - _dragStart.Y);
                _dragStart = e.Location;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _dragging = false;
            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            SyncSize();
            _core.ZoomAt(e.X, e.Y, Zoom + Math.Sign(e.Delta));
            Invalidate();
            base.OnMouseWheel(e);
        }

        private void DrawMap(Graphics g)
        {
            SyncSize();
            g.Clear(BackColor);
            OnPaintEtc(g);
        }

        private void SyncSize()
        {
            _core.Width = Width;
            _core.Height = Height;
        }
    }
}
