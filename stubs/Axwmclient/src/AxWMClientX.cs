// Stands in for the ActiveX wrapper of Resident's WMClientX map client (Axwmclient.AxWMClientX), a renderer of a map
// server that no machine here has: a plain control that keeps the connection settings, the map and the view it is
// given, converts coordinates through the plain projection, raises the control's events, and draws nothing. With
// no map server here, asking a server for its maps fails as a refused connection does.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MapEngineStandIn;
using wmclient;

namespace Axwmclient
{
    public class AxWMClientX : Control, ISupportInitialize
    {
        private readonly MapObject _map;

        private string _mpr = "";

        private bool _active;

        private System.Drawing.Point _mouseDown;

        private bool _scrolling;

        public AxWMClientX()
        {
            _map = new MapObject(this);
            MouseDown += ControlMouseDown;
            MouseMove += ControlMouseMove;
            MouseUp += ControlMouseUp;
            Click += ControlClick;
            DoubleClick += ControlDoubleClick;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        internal PlainProjection Projection
        {
            get
            {
                _map.Projection.Width = ClientSize.Width;
                _map.Projection.Height = ClientSize.Height;
                return _map.Projection;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary> The control's state as the designer saved it: kept, not read. </summary>
        public AxHost.State OcxState { get; set; }

        #region Connection

        public TxNetMode NetMode { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public string ProxyServer { get; set; }

        public int ProxyPort { get; set; }

        /// <summary>
        /// The aliases of the maps that the map server offers, separated by CRLF. No map server answers here: in the
        /// server modes the request fails with the control's net error for a refused connection (552); the local
        /// modes have no server, so no aliases.
        /// </summary>
        public string GetAliases(int atype)
        {
            if (NetMode == TxNetMode.nmTTCP || NetMode == TxNetMode.nmHTTP || NetMode == TxNetMode.nmRTMP)
            {
                throw new COMException(string.Format("NetError 552: no map server answers at {0}:{1}", Host, Port));
            }
            return "";
        }

        #endregion

        #region The map and the view

        /// <summary> The map (its file, or its alias on the server). </summary>
        public string MPR
        {
            get { return _mpr; }
            set
            {
                _mpr = value ?? "";
                _map.Open(_active ? _mpr : null);
                Invalidate();
            }
        }

        /// <summary>
        /// An active control shows its map: a map file that exists is open, with one layer.
        /// </summary>
        public bool Active
        {
            get { return _active; }
            set
            {
                _active = value;
                _map.Open(_active ? _mpr : null);
                Invalidate();
            }
        }

        public Map Map
        {
            get { return _map; }
        }

        /// <summary> The width of the view in metres of the ground. </summary>
        public double Zoom
        {
            get { return Projection.MetresPerPixel * Math.Max(ClientSize.Width, 1); }
            set
            {
                Projection.MetresPerPixel = value / Math.Max(ClientSize.Width, 1);
                OnViewChanged();
            }
        }

        public bool DrawScale { get; set; }

        public TxMapTool CurrentTool { get; set; }

        /// <summary> Redraws the map, its layers or the user's drawing (all the same here). </summary>
        public void InvalidateMap(int mode)
        {
            Invalidate();
        }

        internal void OnViewChanged()
        {
            Invalidate();
            if (OnViewChange != null)
            {
                OnViewChange(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Events

        // The control's events, named as WMClientX names them (hiding Control's On... methods, which raise the
        // window's own events that the control turns into these)

        public event IWMClientXEvents_OnMouseDownEventHandler OnMouseDown;

        public event IWMClientXEvents_OnMouseMoveEventHandler OnMouseMove;

        public event IWMClientXEvents_OnMouseUpEventHandler OnMouseUp;

        public event EventHandler OnClick;

        public event EventHandler OnDblClick;

        public event EventHandler OnViewChange;

        public event IWMClientXEvents_OnUserDrawEventHandler OnUserDraw;

        private static int Shift()
        {
            return ((ModifierKeys & Keys.Shift) != 0 ? 1 : 0) | ((ModifierKeys & Keys.Control) != 0 ? 2 : 0) | ((ModifierKeys & Keys.Alt) != 0 ? 4 : 0);
        }

        private static TxMouseButton Button(MouseButtons button)
        {
            return button == MouseButtons.Right ? TxMouseButton.mbRight : button == MouseButtons.Middle ? TxMouseButton.mbMiddle : TxMouseButton.mbLeft;
        }

        /// <summary>
        /// Draws the background only, then lets the program draw over the map through OnUserDraw.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            if (OnUserDraw != null)
            {
                var hdc = e.Graphics.GetHdc();
                try
                {
                    OnUserDraw(this, new IWMClientXEvents_OnUserDrawEvent(hdc));
                }
                finally
                {
                    e.Graphics.ReleaseHdc(hdc);
                }
            }
        }

        private void ControlMouseDown(object sender, MouseEventArgs e)
        {
            _mouseDown = e.Location;
            _scrolling = e.Button == MouseButtons.Left && CurrentTool == TxMapTool.mtScroll;
            if (OnMouseDown != null)
            {
                OnMouseDown(this, new IWMClientXEvents_OnMouseDownEvent(Button(e.Button), Shift(), e.X, e.Y));
            }
        }

        /// <summary>
        /// With the scroll tool, dragging with the left button moves the map.
        /// </summary>
        private void ControlMouseMove(object sender, MouseEventArgs e)
        {
            if (_scrolling)
            {
                Projection.Recenter(ClientSize.Width / 2 - (e.X - _mouseDown.X), ClientSize.Height / 2 - (e.Y - _mouseDown.Y));
                _mouseDown = e.Location;
                OnViewChanged();
            }
            if (OnMouseMove != null)
            {
                OnMouseMove(this, new IWMClientXEvents_OnMouseMoveEvent(Shift(), e.X, e.Y));
            }
        }

        private void ControlMouseUp(object sender, MouseEventArgs e)
        {
            _scrolling = false;
            if (OnMouseUp != null)
            {
                OnMouseUp(this, new IWMClientXEvents_OnMouseUpEvent(Button(e.Button), Shift(), e.X, e.Y));
            }
        }

        private void ControlClick(object sender, EventArgs e)
        {
            if (OnClick != null)
            {
                OnClick(this, EventArgs.Empty);
            }
        }

        private void ControlDoubleClick(object sender, EventArgs e)
        {
            if (OnDblClick != null)
            {
                OnDblClick(this, EventArgs.Empty);
            }
        }

        #endregion
    }

    public delegate void IWMClientXEvents_OnMouseDownEventHandler(object sender, IWMClientXEvents_OnMouseDownEvent e);

    public delegate void IWMClientXEvents_OnMouseMoveEventHandler(object sender, IWMClientXEvents_OnMouseMoveEvent e);

    public delegate void IWMClientXEvents_OnMouseUpEventHandler(object sender, IWMClientXEvents_OnMouseUpEvent e);

    public delegate void IWMClientXEvents_OnUserDrawEventHandler(object sender, IWMClientXEvents_OnUserDrawEvent e);

    public class IWMClientXEvents_OnMouseDownEvent
    {
        public TxMouseButton button;
        public int shift;
        public int x;
        public int y;

        public IWMClientXEvents_OnMouseDownEvent(TxMouseButton button, int shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public class IWMClientXEvents_OnMouseUpEvent
    {
        public TxMouseButton button;
        public int shift;
        public int x;
        public int y;

        public IWMClientXEvents_OnMouseUpEvent(TxMouseButton button, int shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public class IWMClientXEvents_OnMouseMoveEvent
    {
        public int shift;
        public int x;
        public int y;

        public IWMClientXEvents_OnMouseMoveEvent(int shift, int x, int y)
        {
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// The device context to draw on over the map (a handle of this process: it is a pointer in a 64-bit one).
    /// </summary>
    public class IWMClientXEvents_OnUserDrawEvent
    {
        public IntPtr ahdc;

        public IWMClientXEvents_OnUserDrawEvent(IntPtr ahdc)
        {
            this.ahdc = ahdc;
        }
    }
}
