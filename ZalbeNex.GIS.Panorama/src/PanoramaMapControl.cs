/*
 * Shows a Panorama GIS map in a Windows Forms control: a map handle opened from a path is rendered
 * by the MapAccess library into an off-screen bitmap, which is then copied onto the control.
 * Client pixels and map-picture pixels are linked through mapTop, the picture coordinate shown at
 * the client's top-left corner, so a device point equals the picture point minus mapTop. Panning,
 * zooming and centring each move mapTop and then repaint. Geographic conversions go from WGS84
 * degrees through Geo42 and plane coordinates to picture pixels, and back the same way. Mouse
 * handlers turn drags into panning, rubber-band zoom or selection events, and SelfDraw lets
 * subscribers draw over each frame before it reaches the screen.
 */
namespace ZalbeNex.GIS.Panorama
{
    using ZalbeNex.GIS.Interface;
    using ZalbeNex.GIS.Panorama.Core;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.Windows.Forms;

    public class PanoramaMapControl : UserControl, IMapControl, IGisPlugin, ISupportInitialize
    {
        /// <summary>
        /// Loaded from PanoramaSettings.xml in the constructor and saved again by SaveConfig and
        /// Dispose; MapControlConfig exposes it and casts any assigned value back to
        /// PanoramaConfig.
        /// </summary>
        private PanoramaConfig _config;
        /// <summary>
        /// Client-space corner where a zoom-window or select-window drag began; OnMouseUp pairs it
        /// with _endSelectPoint.
        /// </summary>
        private Point _beginSelectPoint;
        /// <summary>
        /// Last mouse position seen while a button is held; panning moves mapTop by the difference
        /// between this and the new position.
        /// </summary>
        private Point _curMousePoint;
        private Point _endSelectPoint;
        /// <summary>
        /// Library handle of the open map; zero means no map is open, and DrawMap, Dev2Geo, Zoom,
        /// SetScale and the picture-size properties skip the library when it is zero.
        /// </summary>
        private int _hMap;
        private bool _leftMouseDown;
        /// <summary>
        /// Fixed and moving corners of the rubber-band frame, in client coordinates; OnMouseMove
        /// converts them to screen coordinates to draw the frame.
        /// </summary>
        private Point _leftPathPoint1;
        private Point _leftPathPoint2;
        /// <summary>
        /// Last client size handled by ResizeMap, used to tell whether the control grew or shrank.
        /// </summary>
        private int _oldHeight;
        private int _oldWidth;
        private bool _rightMouseDown;
        /// <summary>
        /// Off-screen copy of the current view, sized to the client area; DrawMap renders into it
        /// and MoveMap replaces it with the scrolled image.
        /// </summary>
        private Bitmap _viewBuffer;
        /// <summary>
        /// Updated from every key event and read by OnMouseWheel, so wheel zooming only happens
        /// while Ctrl is held.
        /// </summary>
        private bool CtrlKeyDown;
        private IContainer components;
        public event GIS_EventHandlers.SelfDrawEventHandler SelfDraw;
        public event GIS_EventHandlers.MouseActionEventHandler MouseAction;
        public event GIS_EventHandlers.MouseSelectEventHandler MouseSelect;
        private string _debugMesage = "";
        /// <summary>
        /// Area the buffer was last sized for; Zoom, SetScale and MoveMap take the view's width and
        /// height from it rather than from ClientSize.
        /// </summary>
        private Rectangle _viewRect = new Rectangle(0, 0, 600, 600);
        private Size _viewSize = new Size();
        private string _mapName = "";
        /// <summary>
        /// Shared by every instance; DrawNoneBackground centres this text while no map is open.
        /// </summary>
        private static string StatusMesage = "Карта не загружена";
        /// <summary>
        /// A left drag pans the map by default, and a right drag zooms to the dragged box.
        /// </summary>
        private GIS_MouseType _mouseLeftType = GIS_MouseType.GIS_MouseTypeMove;
        private GIS_MouseType _mouseRightType = GIS_MouseType.GIS_MouseTypeZoomWindow;
        /// <summary>
        /// Picture-pixel coordinate shown at the client's top-left corner; every device/picture
        /// conversion in this class adds or subtracts it.
        /// </summary>
        private Point mapTop;

        public PanoramaMapControl()
        {
            // Settings are read before anything else, from the application's base directory, so
            // _config is set even if later steps fail.
            this._config = PanoramaConfig.Load(string.Format("{0}\\PanoramaSettings.xml", AppDomain.CurrentDomain.BaseDirectory));
            // User painting with double buffering and redraw-on-resize lets OnPaint draw every
            // pixel from the buffer, with no separate background erase.
            base.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            this.InitializeComponent();
            MapForms.gssLink();
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.DoubleBuffer, true);
            // The first buffer matches the client size at construction; LoadMap and ResizeBuffer
            // replace it when the size changes.
            this._viewBuffer = new Bitmap(base.ClientSize.Width, base.ClientSize.Height);
        }

        /// <summary>
        /// Setting this only moves the origin; the caller has to trigger a repaint for the view to
        /// follow.
        /// </summary>
        public Point MapTop
        {
            get
            {
                return this.mapTop;
            }
            set
            {
                this.mapTop = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return "КБ Панорама";
            }
        }

        /// <summary>
        /// Guarded close used by Dispose: the library is only called when a handle is open, and the
        /// handle is cleared so a second call does nothing.
        /// </summary>
        private void CloseData()
        {
            if (this._hMap != 0)
            {
                MapAccess.mapCloseData(this._hMap);
                this._hMap = 0;
            }
        }

        /// <summary>
        /// Calls the library whatever the handle is; LoadMap and the MapName setter check for a
        /// nonzero handle before calling it.
        /// </summary>
        public void CloseMap()
        {
            MapAccess.mapCloseData(this._hMap);
            this._hMap = 0;
        }

        public IMapControlConfig MapControlConfig
        {
            get { return _config; }
            set { _config = (PanoramaConfig)value; }
        }

        public void DoResize()
        {
            this.ResizeMap();
        }

        /// <summary>
        /// Subscribers get the buffer's Graphics plus the client bounds, so whatever they draw is
        /// part of the frame copied to the screen; nothing is raised while no map is open.
        /// </summary>
        private void DoSelfDraw(Graphics g)
        {
            if ((this.SelfDraw != null) && (this._hMap != 0))
            {
                SelfDrawEventArgs e = new SelfDrawEventArgs(g, base.ClientRectangle.Left, base.ClientRectangle.Top, base.ClientRectangle.Right, base.ClientRectangle.Bottom);
                this.SelfDraw(this, e);
            }
        }

        /// <summary>
        /// Adds mapTop to turn the client point into a picture point, then converts picture to
        /// plane, plane to Geo42 and Geo42 to WGS84; the result is multiplied by 180/π, e.g. 0.5
        /// rad gives about 28.65°. Both outputs are 0 while no map is open.
        /// </summary>
        public void Dev2Geo(int x, int y, out double lat, out double lon)
        {
            if (this._hMap != 0)
            {
                double xi = this.mapTop.X + x;
                double yi = this.mapTop.Y + y;
                MapAccess.mapPictureToPlane(this._hMap, ref xi, ref yi);
                MapAccess.mapPlaneToGeo42(this._hMap, ref xi, ref yi);
                MapAccess.mapGeo42ToGeoWGS84(this._hMap, ref xi, ref yi);
                lat = (xi * 180.0) / 3.1415926535897931;
                lon = (yi * 180.0) / 3.1415926535897931;
            }
            else
            {
                lat = 0.0;
                lon = 0.0;
            }
        }

        /// <summary>
        /// Writes a block of view-state values (mapTop, sizes, scroll state) at the top-left; two
        /// white copies offset by half a pixel either side of the green text give it a light
        /// outline so it reads on any background.
        /// </summary>
        private void DrawDebugMessage(Graphics graphics)
        {
            TextRenderingHint textRenderingHint = graphics.TextRenderingHint;
            graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            this._debugMesage = string.Format("ViewPoint = {0}\r\n_viewSize = {1}\r\nClientRectangle = {2}\r\n_viewBuffer = {3}\r\n{4}\r\n{5}", new object[] { this.mapTop, this._viewSize, base.ClientRectangle, this._viewBuffer.Size, base.AutoScrollPosition, base.AutoScroll });
            Font font = new Font("Arial", 9f, FontStyle.Regular);
            try
            {
                graphics.DrawString(this._debugMesage, font, Brushes.White, 10.5f, 10.5f);
                graphics.DrawString(this._debugMesage, font, Brushes.White, 9.5f, 9.5f);
                graphics.DrawString(this._debugMesage, font, Brushes.Green, 10f, 10f);
            }
            finally
            {
                if (font != null)
                {
                    font.Dispose();
                }
            }
            // The caller's text hint is restored so later text on the same Graphics is not
            // affected.
            graphics.TextRenderingHint = textRenderingHint;
        }

        /// <summary>
        /// Renders the whole visible area into the buffer and then copies it to g; nothing is drawn
        /// while no map is open.
        /// </summary>
        private void DrawMap(Graphics g)
        {
            if (this._hMap != 0)
            {
                g.Clear(Color.Black);
                // The buffer is resized to the client first, so the frame always covers the whole
                // control.
                this.CheckMapSize();
                Graphics image = Graphics.FromImage(this._viewBuffer);
                IntPtr hdc = image.GetHdc();
                Rectangle viewRect = this._viewRect;
                viewRect.Location = this.mapTop;
                // The request rectangle starts at mapTop in picture coordinates, and with the
                // viewport origin at 0,0 that picture point lands on the buffer's top-left pixel.
                RECT viewport = new RECT(this.mapTop.X, this.mapTop.Y, viewRect.Width, viewRect.Height);
                MapAccess.SetViewportOrgEx((int)hdc, 0, 0, 0);
                MapAccess.mapPaint95(this._hMap, (int)hdc, 0, ref viewport);
                // The HDC must be released before DoSelfDraw, because a GDI+ Graphics cannot be
                // drawn on while its HDC is held.
                image.ReleaseHdc(hdc);
                this.DoSelfDraw(image);
                image.Dispose();
                g.DrawImage(this._viewBuffer, 0, 0);
            }
        }

        /// <summary>
        /// Called on every paint, so a buffer that ResizeMap left at an old size is still replaced
        /// before it is drawn.
        /// </summary>
        private void CheckMapSize()
        {
            if (this._viewBuffer != null && 
                (this._viewBuffer.Width != this.ClientRectangle.Width || this._viewBuffer.Height != this.ClientRectangle.Height))
            {
                this.ResizeBuffer(this.ClientRectangle);
            }
        }

        /// <summary>
        /// Shown while no map is open: the client is filled white and the status text is centred
        /// inside a red frame padded by 8 pixels. For 100×14 text in a 600×400 control the frame is
        /// at (242,185) and measures 116×30.
        /// </summary>
        private void DrawNoneBackground(Graphics viewGraphics)
        {
            using (Font font = new Font("Tahoma", 8f, FontStyle.Regular))
            {
                using (Pen pen = new Pen(Color.Red))
                {
                    using (SolidBrush brush = new SolidBrush(Color.White))
                    {
                        using (SolidBrush textBrush = new SolidBrush(Color.Red))
                        {
                            SizeF textSize = viewGraphics.MeasureString(StatusMesage, font);
                            pen.Width = 2f;
                            int padding = 8;
                            Rectangle rect = new Rectangle((int)(((this.Width / 2.0) - (textSize.Width / 2.0)) - padding), (int)(((this.Height / 2.0) - (textSize.Height / 2.0)) - padding), (int)textSize.Width + (2 * padding), (int)textSize.Height + (2 * padding));
                            viewGraphics.FillRectangle(brush, this.ClientRectangle);
                            viewGraphics.DrawRectangle(pen, rect);
                            viewGraphics.DrawString(StatusMesage, font, textBrush, (float)((this.Width / 2) - (textSize.Width / 2f)), (float)((this.Height / 2) - (textSize.Height / 2f)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 whatever distances are passed.
        /// </summary>
        public double GetMeasure(double[] dist)
        {
            return 0.0;
        }

        /// <summary>
        /// Only fileName is used: the control's current look, at its own size, is drawn through
        /// DrawToBitmap and saved as a BMP file.
        /// </summary>
        public void GetBitmap(string fileName, double north, double west, double south, double east, int w, int h, int m)
        {
            using (Bitmap bmp = new Bitmap(Width, Height))
            {
                DrawToBitmap(bmp, new Rectangle(0, 0, Width, Height));
                bmp.Save(fileName, ImageFormat.Bmp);
            }
        }

        public IGISRoute CreateGWRoute(string mapName)
        {
            return null;
        }

        public UserControl SettingsView
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Returns no map type, scale 0 and two four-element frames filled with zeros.
        /// </summary>
        public void GetMapInfo(out object typeMap, out int scale, out object paGeoFrame, out object paMetreFrame)
        {
            typeMap = null;
            scale = 0;
            paGeoFrame = new double[4];
            paMetreFrame = new double[4];
        }

        /// <summary>
        /// Reverse of Dev2Geo: degrees become radians, then WGS84 goes to Geo42, to plane and to
        /// picture pixels. Each coordinate is rounded up and mapTop is subtracted, e.g. picture x
        /// 1234.2 becomes 1235, and with mapTop.X 1000 gives device x 235.
        /// </summary>
        public void Geo2Dev(double lat, double lon, out int x, out int y)
        {
            double xi = (3.1415926535897931 * lat) / 180.0;
            double yi = (3.1415926535897931 * lon) / 180.0;
            MapAccess.mapGeoWGS84ToGeo42(this._hMap, ref xi, ref yi);
            MapAccess.mapGeoToPlane(this._hMap, ref xi, ref yi);
            MapAccess.mapPlaneToPicture(this._hMap, ref xi, ref yi);
            x = ((int)Math.Ceiling(xi)) - this.mapTop.X;
            y = ((int)Math.Ceiling(yi)) - this.mapTop.Y;
        }

        /// <summary>
        /// Converts each point separately through Geo2Dev and keeps the input order; X is read as
        /// latitude and Y as longitude.
        /// </summary>
        public List<Point> BatchGeo2Dev(List<PointF> points)
        {
            List<Point> list = new List<Point>();
            foreach (PointF point in points)
            {
                int x;
                int y;
                this.Geo2Dev((double)point.X, (double)point.Y, out x, out y);
                list.Add(new Point(x, y));
            }
            return list;
        }

        public DataTable GetInfo(double Lat, double Lon)
        {
            return null;
        }

        public DataTable GetInfoRect(double southLat, double westLon, double northLat, double eastLon)
        {
            return null;
        }

        /// <summary>
        /// Returns the corners of the whole map picture, from its origin to its full size,
        /// whatever the current mapTop is.
        /// </summary>
        public GeoFrame GetGeoFrame()
        {
            // Dev2Geo adds mapTop back, so passing -mapTop gives picture pixel (0,0) and passing
            // the picture size minus mapTop gives the far corner.
            GeoFrame frame = new GeoFrame();
            double northLat;
            double westLon;
            this.Dev2Geo(-this.mapTop.X, -this.mapTop.Y, out northLat, out westLon);
            double southLat;
            double eastLon;
            this.Dev2Geo(this.MapPictureWidth - this.mapTop.X, this.MapPictureHeight - this.mapTop.Y, out southLat, out eastLon);
            frame.NorthLat = northLat;
            frame.SouthLat = southLat;
            frame.WestLon = westLon;
            frame.EastLon = eastLon;
            return frame;
        }

        /// <summary>
        /// Reports -1 with an empty list, since this control keeps no map list.
        /// </summary>
        public int GetMapList(out string[] maplist)
        {
            maplist = new string[0];
            return -1;
        }

        /// <summary>
        /// The path given is returned unchanged as the name.
        /// </summary>
        public string GetMapName(string path)
        {
            return path;
        }

        /// <summary>
        /// Asks the library directly without checking the handle; CurScale wraps it with the
        /// zero-handle check.
        /// </summary>
        public int GetScale()
        {
            return MapAccess.mapGetShowScale(this._hMap);
        }

        public int HMap
        {
            get
            {
                return this._hMap;
            }
        }

        public void InitMapList()
        {
        }

        /// <summary>
        /// Writes _config back through its own Save; Dispose does the same.
        /// </summary>
        public void SaveConfig()
        {
            this._config.Save();
        }

        /// <summary>
        /// Opens the map, resets the view to the client area with mapTop at the picture origin, and
        /// paints at once. If the library returns 0 an exception is thrown before any view state
        /// changes.
        /// </summary>
        private void LoadMap(string mapName)
        {
            if (this._hMap != 0)
            {
                this.CloseMap();
            }
            this._hMap = MapAccess.mapOpenData(mapName, 0);
            if (this._hMap == 0)
            {
                throw new Exception(string.Format("Can't open map {0}", mapName));
            }
            // A new map starts with a fresh buffer of the current client size, replacing one that
            // may have been sized for an earlier map.
            this._viewRect = base.ClientRectangle;
            if (this._viewBuffer != null)
            {
                this._viewBuffer.Dispose();
            }
            this._viewBuffer = new Bitmap(base.ClientRectangle.Width, base.ClientRectangle.Height);
            this.mapTop = new Point(0, 0);
            this.Redraw();
            // Set only after the first paint; nothing in this class resets it to 0.
            this._mapAttached = 1;
        }

        /// <summary>
        /// Scrolls the view by dx,dy pixels without re-rendering all of it: the buffer's pixels are
        /// shifted with a GDI blit, only the exposed strips are painted by the library, and the
        /// result is copied to g. For dy = -20 with a 400-pixel-high buffer, the strip at picture
        /// rows mapTop.Y+380 to mapTop.Y+400 is drawn at buffer row 380.
        /// </summary>
        public void MoveMap(Graphics g, int dx, int dy)
        {
            if (this._hMap != 0)
            {
                if (dx != 0 || dy != 0)
                {
                    var opHdc = g.GetHdc();

                    IntPtr hdcMem = Win32.CreateCompatibleDC(opHdc);
                    // GetHbitmap creates a new GDI bitmap from the buffer, which this method
                    // selects into its own memory DC and deletes at the end.
                    IntPtr hBitmap = _viewBuffer.GetHbitmap();
                    IntPtr hPrevBitmap = Win32.SelectObject(hdcMem, hBitmap);
                    
                    // 0xcc0020 is the SRCCOPY raster operation; the source and target are the same
                    // DC, so the whole image moves by dx,dy inside the bitmap.
                    Win32.BitBlt(hdcMem, dx, dy, this._viewRect.Width, this._viewRect.Height, hdcMem, 0, 0, 0xcc0020);
                    
                    RECT rect = new RECT();
                    if (dy != 0)
                    {
                        if (dy < 0)
                        {
                            // A negative dy scrolls content up, exposing a band of -dy rows at the
                            // bottom; the viewport origin moves down by the same offset so the
                            // band is drawn where it belongs.
                            rect = new RECT(this.mapTop.X, (this.mapTop.Y + this._viewBuffer.Height) + dy, this._viewBuffer.Width, -dy);
                            MapAccess.SetViewportOrgEx((int)hdcMem, 0, rect.top - this.mapTop.Y, 0);
                        }
                        else
                        {
                            // A positive dy exposes a band of dy rows at the top, drawn from the
                            // top-left of the current view.
                            rect = new RECT(this.mapTop.X, this.mapTop.Y, this._viewBuffer.Width, dy);
                            MapAccess.SetViewportOrgEx((int)hdcMem, 0, 0, 0);
                        }
                        MapAccess.mapPaint95(this._hMap, (int)hdcMem, 0, ref rect);
                    }
                    if (dx != 0)
                    {
                        if (dx < 0)
                        {
                            // A negative dx exposes -dx columns at the right edge, offset
                            // horizontally in the same way as the vertical case.
                            rect = new RECT((this.mapTop.X + this._viewBuffer.Width) + dx, this.mapTop.Y, -dx, this._viewBuffer.Height);
                            MapAccess.SetViewportOrgEx((int)hdcMem, rect.left - this.mapTop.X, 0, 0);
                        }
                        else
                        {
                            rect = new RECT(this.mapTop.X, this.mapTop.Y, dx, this._viewBuffer.Height);
                            MapAccess.SetViewportOrgEx((int)hdcMem, 0, 0, 0);
                        }
                        MapAccess.mapPaint95(this._hMap, (int)hdcMem, 0, ref rect);
                    }

                    // The origin is reset so the following blit to the target starts at 0,0.
                    MapAccess.SetViewportOrgEx((int)hdcMem, 0, 0, 0);
                    Win32.BitBlt(opHdc, 0, 0, _viewBuffer.Width, _viewBuffer.Height, hdcMem, 0, 0, 0xcc0020);
                    Win32.SelectObject(hdcMem, hPrevBitmap);
                    // The buffer is rebuilt from the scrolled HBITMAP before that handle is
                    // deleted. The previous Bitmap object is disposed before it is replaced.
                    _viewBuffer.Dispose();
                    _viewBuffer = Image.FromHbitmap(hBitmap);
                    Win32.DeleteObject(hBitmap);
                    Win32.DeleteDC(hdcMem);
                    g.ReleaseHdc(opHdc);
                }
            }
        }

        /// <summary>
        /// Reorders two points in place so p1 holds the smaller X and Y and p2 the larger, e.g.
        /// (50,10) and (20,40) become (20,10) and (50,40). When either point counts as empty, both
        /// are left as they are.
        /// </summary>
        private void NormalizedPoints(ref Point p1, ref Point p2)
        {
            if (!this.IsReallyEmptyPoint(p1) && !this.IsReallyEmptyPoint(p2))
            {
                if ((p1.X > p2.X) || (p1.Y > p2.Y))
                {
                    Point point = new Point(p1.X, p1.Y);
                    Point point2 = new Point(p2.X, p2.Y);
                    if (p1.X > p2.X)
                    {
                        point.X = p2.X;
                        point2.X = p1.X;
                    }
                    if (p1.Y > p2.Y)
                    {
                        point.Y = p2.Y;
                        point2.Y = p1.Y;
                    }
                    p1 = point;
                    p2 = point2;
                }
            }
        }

        /// <summary>
        /// Builds a rectangle with non-negative size from any two corners. When either point counts
        /// as empty, it returns p1's position with width and height -1.
        /// </summary>
        private Rectangle NormalizedRectangle(Point p1, Point p2)
        {
            Rectangle rectangle = new Rectangle();
            if (!this.IsReallyEmptyPoint(p1) && !this.IsReallyEmptyPoint(p2))
            {
                if (p1.X < p2.X)
                {
                    rectangle.X = p1.X;
                    rectangle.Width = p2.X - p1.X;
                }
                else
                {
                    rectangle.X = p2.X;
                    rectangle.Width = p1.X - p2.X;
                }
                if (p1.Y < p2.Y)
                {
                    rectangle.Y = p1.Y;
                    rectangle.Height = p2.Y - p1.Y;
                    return rectangle;
                }
                rectangle.Y = p2.Y;
                rectangle.Height = p1.Y - p2.Y;
                return rectangle;
            }
            rectangle.X = p1.X;
            rectangle.Y = p1.Y;
            rectangle.Width = -1;
            rectangle.Height = -1;
            return rectangle;
        }

        /// <summary>
        /// A point counts as empty only when both coordinates are negative; (-1,5) is not empty.
        /// </summary>
        private bool IsReallyEmptyPoint(Point pt)
        {
            return ((pt.X < 0) && (pt.Y < 0));
        }

        /// <summary>
        /// Draws an XOR-style dashed frame in screen coordinates; drawing the same frame a second
        /// time erases it, which is how OnMouseMove removes the previous frame.
        /// </summary>
        private void DrawReversibleRectangle(Point p1, Point p2)
        {
            Point point = base.PointToScreen(p1);
            Point point2 = base.PointToScreen(p2);
            this.NormalizedPoints(ref point, ref point2);
            Rectangle rect = this.NormalizedRectangle(point, point2);
            ControlPaint.DrawReversibleFrame(rect, Color.White, FrameStyle.Dashed);
        }

        /// <summary>
        /// Fits the whole picture into the client and returns to its origin. The smaller of the two
        /// size ratios is used so both dimensions fit, e.g. an 800×600 client and a 1600×2400
        /// picture give 0.5 and 0.25, so 0.25 is used.
        /// </summary>
        public void Overview()
        {
            double width = ((double)this.ClientRectangle.Width) / ((double)this.MapPictureWidth);
            double height = ((double)this.ClientRectangle.Height) / ((double)this.MapPictureHeight);
            double ratio = 0.0;
            ratio = (width < height) ? width : height;
            int xi = 0;
            int yi = 0;
            // The anchor passed is picture 0,0, and mapTop is then reset to the origin as well.
            MapAccess.mapChangeViewScale(this._hMap, ref xi, ref yi, (float)ratio);
            this.mapTop.X = 0;
            this.mapTop.Y = 0;
            this.Redraw();
        }

        /// <summary>
        /// Finds nothing: returns 0 with both coordinates 0.
        /// </summary>
        public int SearchAddress(string address, out double Lat2, out double Lon2)
        {
            Lat2 = 0.0;
            Lon2 = 0.0;
            return 0;
        }

        public DataTable Search(string context)
        {
            return null;
        }

        public string FindNearestAddress(double Lat, double Lon)
        {
            return "";
        }

        public IGisObject GetObject(int code)
        {
            return null;
        }

        public void SelectObject(int code, int param)
        {
        }

        /// <summary>
        /// Gives an empty table rather than null, so callers can read its rows without a null
        /// check.
        /// </summary>
        public DataTable GetAliasCodes()
        {
            return new DataTable();
        }

        public DataTable GetAliasAttributes()
        {
            return new DataTable();
        }

        /// <summary>
        /// The control shows one map at a time: an added map takes the place of the one shown.
        /// </summary>
        public void AddMap(string path)
        {
            this.MapName = path;
        }

        #region Routing: Panorama maps have none

        /// <summary>
        /// Returns an empty array with a null length, like the other routing members in this
        /// region, which do nothing or return an empty or failure result.
        /// </summary>
        public double[] GetObjectMetrics(out object paLen, object obj)
        {
            paLen = null;
            return new double[0];
        }

        public void MarkObject(object obj, int value)
        {
        }

        public void DeletePoints(object obj)
        {
        }

        public void AddPoint(object obj, double lat, double lon, GIS_RoutePointType pointType, string name, int index)
        {
        }

        public int CalculateRoute(object obj)
        {
            return -1;
        }

        public DataTable GetRoute(object obj)
        {
            return null;
        }

        public string GetVehicleType(object obj)
        {
            return "";
        }

        public void SetVehicleType(object obj, string vehicleType)
        {
        }

        public List<string> GetVehicleTypes(object obj)
        {
            return new List<string>();
        }

        #endregion

        #region IGisPlugin

        public string PluginName { get; set; }

        public IGisPluginHost Host { get; set; }

        /// <summary>
        /// The map registers itself with the host that found it among the plug-ins.
        /// </summary>
        public bool Initialize(IGisPluginHost host)
        {
            // The plug-in name is fixed here, and the result of the host's Register call is
            // returned as the result of initialisation.
            this.PluginName = "Panorama";
            this.Host = host;
            return host.Register(this);
        }

        #endregion

        /// <summary>
        /// Paints immediately through a temporary Graphics instead of waiting for the next
        /// WM_PAINT, for example straight after a map is loaded.
        /// </summary>
        private void Redraw()
        {
            Graphics graphics = this.CreateGraphics();
            this.DrawMap(graphics);
            graphics.Dispose();
        }

        /// <summary>
        /// Changes the scale so the given box fills the current view, then centres on the box. The
        /// larger of the two box-to-view ratios wins, e.g. a view 0.2° by 0.4° and a box 0.1° by
        /// 0.1° give 0.5 and 0.25, so a 50000 scale becomes 25000.
        /// </summary>
        private void ScaleMap(double northLat, double westLon, double southLat, double eastLon)
        {
            double bottomLeftLat;
            double topRightLat;
            double bottomLeftLon;
            // The view's geographic extent is measured from its bottom-left and top-right client
            // corners.
            this.Dev2Geo(0, base.Height, out bottomLeftLat, out bottomLeftLon);
            double topRightLon;
            this.Dev2Geo(base.Width, 0, out topRightLat, out topRightLon);
            GeoFrame frame = this.GetGeoFrame();
            double viewLatSpan = Math.Abs((double)(topRightLat - bottomLeftLat));
            double viewLonSpan = Math.Abs((double)(topRightLon - bottomLeftLon));
            double north = northLat;
            double east = eastLon;
            double south = southLat;
            double west = westLon;
            double latSpan = north - south;
            double lonSpan = east - west;
            double latRatio = latSpan / viewLatSpan;
            double lonRatio = lonSpan / viewLonSpan;
            double centerLat = (latSpan / 2.0) + south;
            double centerLon = (lonSpan / 2.0) + west;
            double newScale = (latRatio > lonRatio) ? (this.CurScale * latRatio) : (this.CurScale * lonRatio);
            // A result below 10000 is raised to 10000, but only when the current scale is already
            // at least 10000; a view below that keeps the computed value.
            if ((newScale < 10000.0) && (this.CurScale >= 10000.0))
            {
                newScale = 10000.0;
            }
            this.CurScale = newScale;
            this.SetGeoCenter(centerLat, centerLon);
        }

        /// <summary>
        /// Fits the view to the points that CheckPointInMap accepts, with a 10% margin, and centres
        /// on them. With a view 0.2° by 0.4° and points spanning 0.05° by 0.02°, the ratios are
        /// 0.25 and 0.05, so a 40000 scale becomes 11000. An empty list changes nothing.
        /// </summary>
        public void ScaleMap(List<GeoPoint> geoPoins)
        {
            if (geoPoins.Count != 0)
            {
                double bottomLeftLat;
                double topRightLat;
                double bottomLeftLon;
                this.Dev2Geo(0, this.Height, out bottomLeftLat, out bottomLeftLon);
                double topRightLon;
                this.Dev2Geo(this.Width, 0, out topRightLat, out topRightLon);
                GeoFrame frame = this.GetGeoFrame();
                double viewLatSpan = Math.Abs((double)(topRightLat - bottomLeftLat));
                double viewLonSpan = Math.Abs((double)(topRightLon - bottomLeftLon));
                double maxLat = 0.0;
                double maxLon = 0.0;
                double minLat = 1000.0;
                double minLon = 1000.0;
                foreach (GeoPoint point in geoPoins)
                {
                    if (ZalbeNex.Data.Helpers.GisHelper.CheckPointInMap(this, point.Lat, point.Lon))
                    {
                        if (point.Lat > maxLat)
                        {
                            maxLat = point.Lat;
                        }
                        if (point.Lon > maxLon)
                        {
                            maxLon = point.Lon;
                        }
                        if (point.Lat < minLat)
                        {
                            minLat = point.Lat;
                        }
                        if (point.Lon < minLon)
                        {
                            minLon = point.Lon;
                        }
                    }
                }
                // Only true when no point passed the map check, since the minimums still hold
                // their starting value of 1000; the view is then left as it was.
                if (minLat > maxLat || minLon > maxLon)
                {
                    return;
                }
                double latSpan = maxLat - minLat;
                double lonSpan = maxLon - minLon;
                double latRatio = latSpan / viewLatSpan;
                double lonRatio = lonSpan / viewLonSpan;
                double centerLat = (latSpan / 2.0) + minLat;
                double centerLon = (lonSpan / 2.0) + minLon;
                double newScale = (latRatio > lonRatio) ? ((this.CurScale * latRatio) * 1.1) : ((this.CurScale * lonRatio) * 1.1);
                // Unlike the box overload, the 10000 floor applies whatever the current scale is.
                if (newScale < 10000.0)
                {
                    newScale = 10000.0;
                }
                this.CurScale = newScale;
                this.SetGeoCenter(centerLat, centerLon);
            }
        }

        public MapType MapType
        {
            get
            {
                return MapType.Panorama;
            }
        }

        public bool SupportRstCorrection
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Moves mapTop so the given position lands on the client's centre pixel. With an 800-wide
        /// client, a point at device x 100 gives dx 300; mapTop.X drops by 300 and the point is
        /// then drawn at 400.
        /// </summary>
        public void SetGeoCenter(double lat, double lon)
        {
            int x;
            int y;
            this.Geo2Dev(lat, lon, out x, out y);
            Size clientSize = base.ClientSize;
            int centerX = clientSize.Width / 2;
            int centerY = base.ClientSize.Height / 2;
            int dx = centerX - x;
            int dy = centerY - y;
            this.mapTop.X -= dx;
            this.mapTop.Y -= dy;
            this.Invalidate();
        }

        /// <summary>
        /// Shifts raster number 1 of the map by the given offsets and repaints. Dy is subtracted
        /// from X and Dx from Y, following the axis order the raster calls use. Returns false if
        /// reading or writing the location fails.
        /// </summary>
        public bool SetRasterLocation(double Dx, double Dy)
        {
            DOUBLEPOINT dp = new DOUBLEPOINT();
            if (RstAPI.mapGetRstLocation(this._hMap, 1, ref dp) > 0)
            {
                dp.X -= Dy;
                dp.Y -= Dx;
                if (RstAPI.mapSetRstLocation(this._hMap, 1, ref dp) > 0)
                {
                    base.Refresh();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets an absolute scale while keeping the picture point at the view's centre in place;
        /// the library returns that point's new picture position and mapTop is moved to match.
        /// </summary>
        public void SetScale(float scale)
        {
            if (this._hMap != 0)
            {
                int num = this._viewRect.Width / 2;
                int num2 = this._viewRect.Height / 2;
                int xi = this.mapTop.X + num;
                int yi = this.mapTop.Y + num2;
                MapAccess.mapSetViewScale(this._hMap, ref xi, ref yi, (float)scale);
                this.mapTop.X = xi - num;
                this.mapTop.Y = yi - num2;
            }
        }

        /// <summary>
        /// Rebuilds the buffer only when both width and height changed; when only one changed,
        /// CheckMapSize replaces it at the next paint. An immediate redraw is done only when the
        /// control shrank in at least one dimension and grew in neither.
        /// </summary>
        private void ResizeMap()
        {
            // A minimised or collapsed control, with a zero dimension, is ignored, so the stored
            // size still reflects the last usable one.
            if ((base.ClientRectangle.Width != 0) && (base.ClientRectangle.Height != 0))
            {
                if (this._oldWidth != base.ClientRectangle.Width && this._oldHeight != base.ClientRectangle.Height)
                {
                    this.ResizeBuffer(base.ClientRectangle);
                }
                if ((((this._oldWidth > base.ClientRectangle.Width) && (this._oldHeight > base.ClientRectangle.Height)) || ((this._oldWidth > base.ClientRectangle.Width) && (this._oldHeight == base.ClientRectangle.Height))) || ((this._oldWidth == base.ClientRectangle.Width) && (this._oldHeight > base.ClientRectangle.Height)))
                {
                    this.Redraw();
                }
                this._oldWidth = base.ClientRectangle.Width;
                this._oldHeight = base.ClientRectangle.Height;
            }
        }

        /// <summary>
        /// The old bitmap is disposed before it is replaced, and _viewRect is updated to match, so
        /// MoveMap and Zoom use the new size.
        /// </summary>
        public void ResizeBuffer(Rectangle rect)
        {
            if (this._viewBuffer != null)
            {
                this._viewBuffer.Dispose();
            }
            this._viewBuffer = new Bitmap(rect.Width, rect.Height);
            this._viewRect = rect;
        }

        public void Zoom(float k)
        {
            int xi = this._viewRect.Width / 2;
            int yi = this._viewRect.Height / 2;
            this.Zoom(k, xi, yi);
        }

        /// <summary>
        /// Multiplies the view scale by k around client point xi,yi, so that point shows the same
        /// place before and after. The library gets the anchor's picture position by ref, and
        /// mapTop is taken back from the returned value.
        /// </summary>
        public void Zoom(float k, int xi, int yi)
        {
            if (this._hMap != 0)
            {
                int x = xi;
                int y = yi;
                int xi2 = this.mapTop.X + x;
                int yi2 = this.mapTop.Y + y;
                MapAccess.mapChangeViewScale(this._hMap, ref xi2, ref yi2, k);
                this.mapTop.X = xi2 - x;
                this.mapTop.Y = yi2 - y;
                this.Invalidate();
            }
        }

        /// <summary>
        /// A factor of 2 around the view centre; ZoomOut uses 0.5.
        /// </summary>
        public void ZoomIn()
        {
            this.Zoom(2f);
        }

        public void ZoomIn(int x, int y)
        {
            this.Zoom(2f, x, y);
        }

        public void ZoomOut()
        {
            this.Zoom(0.5f);
        }

        public void ZoomOut(int x, int y)
        {
            this.Zoom(0.5f, x, y);
        }

        /// <summary>
        /// Orders the two corners so begin is top-left and end is bottom-right, converts both to
        /// geographic positions and fits the view to that box. The swap acts on copies, so the
        /// caller's fields keep their original order.
        /// </summary>
        private void ZoomSelectedLocation(Point beginSelectPoint, Point endSelectPoint)
        {
            int y;
            int x;
            if (beginSelectPoint.X > endSelectPoint.X)
            {
                x = endSelectPoint.X;
                endSelectPoint.X = beginSelectPoint.X;
                beginSelectPoint.X = x;
            }
            if (beginSelectPoint.Y > endSelectPoint.Y)
            {
                y = endSelectPoint.Y;
                endSelectPoint.Y = beginSelectPoint.Y;
                beginSelectPoint.Y = y;
            }
            double beginLat = 0.0;
            double endLat = 0.0;
            double beginLon = 0.0;
            double endLon = 0.0;
            this.Dev2Geo(beginSelectPoint.X, beginSelectPoint.Y, out beginLat, out beginLon);
            this.Dev2Geo(endSelectPoint.X, endSelectPoint.Y, out endLat, out endLon);
            this.ScaleMap(beginLat, beginLon, endLat, endLon);
        }

        public System.Windows.Forms.Control Control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Assigning a new path closes any open map and loads the new one; assigning the current
        /// name does nothing. The name is stored before loading, so it stays set even when LoadMap
        /// throws.
        /// </summary>
        public string MapName
        {
            get
            {
                return this._mapName;
            }
            set
            {
                if (this._mapName != value)
                {
                    if (this._hMap != 0)
                    {
                        this.CloseMap();
                    }
                    this._mapName = value;
                    this.LoadMap(this._mapName);
                }
            }
        }

        /// <summary>
        /// Reads and writes go to the library only while a map is open; otherwise the getter gives
        /// 0 and assignments are dropped.
        /// </summary>
        public double CurScale
        {
            get
            {
                if (this._hMap != 0)
                {
                    return (double)this.GetScale();
                }
                return 0.0;
            }
            set
            {
                if (this._hMap != 0)
                {
                    this.SetScale((float)value);
                }
            }
        }

        /// <summary>
        /// Full picture size in pixels at the current scale, or 0 with no map; Overview,
        /// GetGeoFrame and panning limits depend on it.
        /// </summary>
        public int MapPictureWidth
        {
            get
            {
                if (this._hMap != 0)
                {
                    return MapAccess.mapGetPictureWidth(this._hMap);
                }
                return 0;
            }
        }

        public int MapPictureHeight
        {
            get
            {
                if (this._hMap != 0)
                {
                    return MapAccess.mapGetPictureHeight(this._hMap);
                }
                return 0;
            }
        }

        public Point TopPoint { get; set; }

        /// <summary>
        /// Always reports true; assigned values are discarded.
        /// </summary>
        public bool ShowScrollBars
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public GIS_MouseType MouseLeftType
        {
            get
            {
                return this._mouseLeftType;
            }
            set
            {
                this._mouseLeftType = value;
            }
        }

        public GIS_MouseType MouseRightType
        {
            get
            {
                return this._mouseRightType;
            }
            set
            {
                this._mouseRightType = value;
            }
        }

        private int _mapAttached;

        public int MapAttached
        {
            get
            {
                return this._mapAttached;
            }
        }

        /// <summary>
        /// Order matters: components are disposed, then the map handle is closed, then settings are
        /// saved, and only then does the base control release its window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            this.CloseData();
            _config.Save();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Taking focus on every click means the key events that keep CtrlKeyDown current reach
        /// this control.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.Select();
            if (e.Button == MouseButtons.Left)
            {
                this._leftMouseDown = true;
                if (this.MouseAction != null)
                {
                    // MouseAction subscribers hear about the press before the control acts on its
                    // own mouse mode.
                    this.MouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_LButtonDown, e.X, e.Y));
                }
                if (this._mouseLeftType == GIS_MouseType.GIS_MouseTypeMove)
                {
                    this.Cursor = Cursors.Hand;
                }
            }
            if (e.Button == MouseButtons.Right)
            {
                this._rightMouseDown = true;
                if (this.MouseAction != null)
                {
                    this.MouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_RButtonDown, e.X, e.Y));
                }
            }
            this._curMousePoint = e.Location;
            // Any of the three rubber-band modes records the drag start and collapses the frame to
            // a single point, so the first move has nothing to erase.
            if ((((this._leftMouseDown && this._mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow) || (this._rightMouseDown && this._mouseRightType == GIS_MouseType.GIS_MouseTypeSelectWindow)) || (this._rightMouseDown && this._mouseRightType == GIS_MouseType.GIS_MouseTypeZoomWindow)))
            {
                this._beginSelectPoint = e.Location;
                this._leftPathPoint1 = e.Location;
                this._leftPathPoint2 = e.Location;
                this.Cursor = Cursors.Cross;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Panning: mapTop moves opposite to the mouse, e.g. dragging from x 100 to x 130
            // lowers mapTop.X by 30 so the map follows the pointer.
            if ((this._leftMouseDown && (this._mouseLeftType == GIS_MouseType.GIS_MouseTypeMove)))
            {
                this.mapTop = new Point(this.mapTop.X - (e.X - this._curMousePoint.X), this.mapTop.Y - (e.Y - this._curMousePoint.Y));
                // When the picture fits within the client, the view cannot be dragged past the
                // picture's origin on that axis.
                if (this.mapTop.X > 0 && this.MapPictureWidth <= this.ClientSize.Width)
                {
                    this.mapTop.X = 0;
                    this._curMousePoint.X = e.X;
                }
                if (this.mapTop.Y > 0 && this.MapPictureHeight <= this.ClientSize.Height)
                {
                    this.mapTop.Y = 0;
                    this._curMousePoint.Y = e.Y;
                }
                this.Invalidate();
                this._curMousePoint = e.Location;
            }
            Point point;
            if ((((this._rightMouseDown && this._mouseRightType == GIS_MouseType.GIS_MouseTypeZoomWindow) || (this._leftMouseDown && this._mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow)) || (this._rightMouseDown && this._mouseRightType == GIS_MouseType.GIS_MouseTypeSelectWindow)))
            {
                // The moving corner is clamped to the client rectangle, so the frame never extends
                // past the control.
                point = new Point(e.X, e.Y);
                if (point.Y < base.ClientRectangle.Top)
                {
                    point.Y = base.ClientRectangle.Top;
                }
                if (point.X < base.ClientRectangle.Left)
                {
                    point.X = base.ClientRectangle.Left;
                }
                if (point.Y > base.ClientRectangle.Bottom)
                {
                    point.Y = base.ClientRectangle.Bottom;
                }
                if (point.X > base.ClientRectangle.Right)
                {
                    point.X = base.ClientRectangle.Right;
                }
                // The previous frame is drawn again to erase it before the new one is drawn.
                if (!this.IsReallyEmptyPoint(this._leftPathPoint2))
                {
                    this.DrawReversibleRectangle(this._leftPathPoint1, this._leftPathPoint2);
                }
                this._leftPathPoint2 = point;
                this.DrawReversibleRectangle(this._leftPathPoint1, this._leftPathPoint2);
                this._curMousePoint = e.Location;
            }

        }

        /// <summary>
        /// A double-click is reported only when the left button was still marked as down, and the
        /// flag is cleared so the following button-up does not see it.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            if (this._leftMouseDown)
            {
                this._leftMouseDown = false;
                if (this.MouseAction != null)
                {
                    this.MouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_LButtonDblClk, this._curMousePoint.X, this._curMousePoint.Y));
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this._leftMouseDown = false;
                if (this.MouseAction != null)
                {
                    this.MouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_LButtonUp, e.X, e.Y));
                }
            }
            if ((e.Button == MouseButtons.Right) && (this.MouseAction != null))
            {
                this.MouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_RButtonUp, e.X, e.Y));
            }
            // Zoom-window release: the box is only applied while the right-button flag is still
            // set and it has nonzero width and height, so a click without a drag does nothing.
            if ((e.Button == MouseButtons.Left && this._mouseLeftType == GIS_MouseType.GIS_MouseTypeZoomWindow) || 
                (e.Button == MouseButtons.Right && this._mouseRightType == GIS_MouseType.GIS_MouseTypeZoomWindow))
            {
                this._endSelectPoint = e.Location;
                if (this._rightMouseDown && 0 < Math.Abs(this._beginSelectPoint.X - this._endSelectPoint.X) && 
                    0 < Math.Abs(this._beginSelectPoint.Y - this._endSelectPoint.Y))
                {
                    this.ZoomSelectedLocation(this._beginSelectPoint, this._endSelectPoint);
                }
                this._rightMouseDown = false;
            }
            // Select-window release: nothing is converted unless MouseSelect has subscribers.
            if ((
                (e.Button == MouseButtons.Left && this._mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow) ||
                (e.Button == MouseButtons.Right && this._mouseRightType == GIS_MouseType.GIS_MouseTypeSelectWindow)))
            {
                this._endSelectPoint = e.Location;
                if (this.MouseSelect != null)
                {
                    double lat1 = 0;
                    double lon1 = 0;
                    double lat2 = 0;
                    double lon2 = 0;
                    Dev2Geo(this._beginSelectPoint.X, this._beginSelectPoint.Y, out lat1, out lon1);
                    Dev2Geo(this._endSelectPoint.X, this._endSelectPoint.Y, out lat2, out lon2);
                    // The box is passed as south, west, north, east from the end and begin points,
                    // whatever the direction of the drag.
                    this.MouseSelect(this, new MouseSelectEventArgs(Math.Min(lat1, lat2), Math.Min(lon1, lon2), Math.Max(lat1, lat2), Math.Max(lon1, lon2)));
                }
            }
            // Cleared again here for modes other than zoom window, so the next press starts from a
            // clean state.
            if (e.Button == MouseButtons.Right)
            {
                this._rightMouseDown = false;
            }
            this.Cursor = Cursors.Arrow;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            this.CtrlKeyDown = e.Control;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            this.CtrlKeyDown = e.Control;
        }

        /// <summary>
        /// Only acts while Ctrl is held: a negative Delta zooms by 2 and a positive one by 0.5,
        /// each anchored at the pointer.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            if (this.CtrlKeyDown)
            {
                if (e.Delta < 0)
                {
                    this.ZoomIn(e.X, e.Y);
                }
                else if (e.Delta > 0)
                {
                    this.ZoomOut(e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// Exceptions from rendering are caught and dropped, so a failed frame does not escape the
        /// paint handler; base.OnPaint still raises Paint afterwards.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this._hMap != 0)
            {
                this.CheckMapSize();
                try
                {
                    this.DrawMap(e.Graphics);
                }
                catch
                {
                }
            }
            else
            {
                this.DrawNoneBackground(e.Graphics);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Empty on purpose: DrawMap clears to black and DrawNoneBackground fills white, so every
        /// paint covers the whole client and an erase would only add flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Replaces the base handler, so only ResizeMap runs on resize.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            this.ResizeMap();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
        }

        /// <summary>
        /// Both ISupportInitialize calls are empty; nothing waits for the designer to finish
        /// initialising.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }

        public bool IsWpfControl
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The IMapControl size members forward to the Control members with the same names, so
        /// interface callers and form layout see one size.
        /// </summary>
        int IMapControl.Height
        {
            get { return this.Height; }
            set { this.Height = value; }
        }

        int IMapControl.Width
        {
            get { return this.Width; }
            set { this.Width = value; }
        }

        Size IMapControl.ClientSize
        {
            get { return this.ClientSize; }
        }

        Rectangle IMapControl.ClientRectangle
        {
            get { return this.ClientRectangle; }
        }
    }
}
