/*
 * Wraps an ActiveX map control so a Windows Forms program can host it and call it from C#. The
 * AxCityGuideControl class holds one COM interface pointer, fetched when the hosting framework
 * attaches the control. Each public method checks that pointer, then passes its arguments to the
 * control as they are. For events, CreateSink registers a sink object built around this wrapper
 * with the control's event interface, and DetachSink disconnects it. The internal Raise methods
 * pass each event to the .NET subscribers, using the argument classes and delegate types declared
 * further down.
 */
namespace AxCityGuideControlLib {
    
    
    /// <summary>
    /// The CLSID in this attribute is the same string the constructor passes to AxHost, so both
    /// must change together. DefaultEvent names SelfDraw as the event the designer opens first.
    /// </summary>
    [System.Windows.Forms.AxHost.ClsidAttribute("{5515fad2-996e-4576-95c6-91286c31c316}")]
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    [System.ComponentModel.DefaultEvent("SelfDraw")]
    public class AxCityGuideControl : System.Windows.Forms.AxHost {
        
        /// <summary>
        /// Interface pointer to the hosted control, assigned only in AttachInterfaces. It stays
        /// null before the control is created, or if the cast there fails, and every wrapper method
        /// tests it before calling through.
        /// </summary>
        private CityGuideControlLib._DCityGuideControl ocx;
        
        /// <summary>
        /// Sink object created in CreateSink with a reference to this wrapper, and handed to the
        /// connection point as the receiver of the control's events.
        /// </summary>
        private AxCityGuideControlEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Live connection between the control's event interface and the sink. DetachSink ends it,
        /// and it stays null if CreateSink did not get that far.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// AxHost creates the COM object from this CLSID string, which is the one in the class
        /// attribute without braces.
        /// </summary>
        public AxCityGuideControl() : 
                base("5515fad2-996e-4576-95c6-91286c31c316") {
        }
        
        /// <summary>
        /// Like every event here, this field is null while nothing is subscribed, and its Raise
        /// method checks for that before invoking it.
        /// </summary>
        public event System.EventHandler ClickEvent;
        
        public event System.EventHandler DblClick;
        
        /// <summary>
        /// The mouse events use their own delegate types, whose argument objects carry button,
        /// shift, x and y exactly as received.
        /// </summary>
        public event _DCityGuideControlEvents_MouseDownEventHandler MouseDownEvent;
        
        public event _DCityGuideControlEvents_MouseUpEventHandler MouseUpEvent;
        
        public event _DCityGuideControlEvents_MouseMoveEventHandler MouseMoveEvent;
        
        public event _DCityGuideControlEvents_SelfDrawEventHandler SelfDraw;
        
        public event _DCityGuideControlEvents_KeyDownEventHandler KeyDownEvent;
        
        public event _DCityGuideControlEvents_KeyPressEventHandler KeyPressEvent;
        
        public event _DCityGuideControlEvents_KeyUpEventHandler KeyUpEvent;
        
        /// <summary>
        /// Every method below follows this pattern. If ocx is null it throws
        /// InvalidActiveXStateException, naming itself and MethodInvoke as the kind of call.
        /// Otherwise it passes its arguments to the control with no range or null checks, and
        /// returns the control's result cast to the declared type.
        /// </summary>
        public virtual void CenterGeoPoint(double lat, double lon) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CenterGeoPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CenterGeoPoint(lat, lon);
        }
        
        public virtual void CenterScreenPoint(int x, int y) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CenterScreenPoint", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CenterScreenPoint(x, y);
        }
        
        /// <summary>
        /// The scale value and the x, y pair go to the control as given, so any meaning or limits
        /// for them are set by the control, not here.
        /// </summary>
        public virtual void SetScale(double scale, int x, int y) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetScale(scale, x, y);
        }
        
        /// <summary>
        /// The control's answer is cast to double. Calling this before the control is attached
        /// throws, as for every other method.
        /// </summary>
        public virtual double GetScale() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((double)(this.ocx.GetScale()));
        }
        
        /// <summary>
        /// lat and lon are passed by reference, so any value the control assigns to them lands in
        /// the caller's variables. The bool result is the control's own answer.
        /// </summary>
        public virtual bool ScreenToGeo(double x, double y, ref double lat, ref double lon) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ScreenToGeo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((bool)(this.ocx.ScreenToGeo(x, y, ref lat, ref lon)));
        }
        
        /// <summary>
        /// Mirror of ScreenToGeo: x and y go by reference and may be overwritten by the control,
        /// and the bool comes straight from the control.
        /// </summary>
        public virtual bool GeoToScreen(double lat, double lon, ref double x, ref double y) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GeoToScreen", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((bool)(this.ocx.GeoToScreen(lat, lon, ref x, ref y)));
        }
        
        /// <summary>
        /// The path string goes to the control as it is; null or empty paths are not checked here.
        /// </summary>
        public virtual bool InsertChart(string chartPath) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsertChart", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((bool)(this.ocx.InsertChart(chartPath)));
        }
        
        public virtual bool RemoveChart(string chartPath) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RemoveChart", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((bool)(this.ocx.RemoveChart(chartPath)));
        }
        
        /// <summary>
        /// Returns an unsigned count, matching the uint that GetChartInfo takes.
        /// </summary>
        public virtual uint GetNumberOfCharts() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNumberOfCharts", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((uint)(this.ocx.GetNumberOfCharts()));
        }
        
        /// <summary>
        /// The result is typed only as object, so callers must cast it to whatever type the control
        /// returns for the given number.
        /// </summary>
        public virtual object GetChartInfo(uint number) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetChartInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((object)(this.ocx.GetChartInfo(number)));
        }
        
        /// <summary>
        /// The four coordinates and routeType are passed as they are, and the route comes back as
        /// an untyped object.
        /// </summary>
        public virtual object MakeRoute(double latFrom, double lonFrom, double latTo, double lonTo, int routeType) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MakeRoute", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((object)(this.ocx.MakeRoute(latFrom, lonFrom, latTo, lonTo, routeType)));
        }
        
        public virtual void SetRouteDrawMode(int drawMode) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetRouteDrawMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetRouteDrawMode(drawMode);
        }
        
        /// <summary>
        /// As with the other getters returning object, the wrapper adds no typing; the caller casts
        /// the result.
        /// </summary>
        public virtual object GetCoordinateConverter() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCoordinateConverter", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((object)(this.ocx.GetCoordinateConverter()));
        }
        
        public virtual object GeoQuery(double lat, double lon) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GeoQuery", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((object)(this.ocx.GeoQuery(lat, lon)));
        }
        
        public virtual void DropHighlight() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DropHighlight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DropHighlight();
        }
        
        public virtual object GetContextSettings() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetContextSettings", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((object)(this.ocx.GetContextSettings()));
        }
        
        public virtual object GetIRoute() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetIRoute", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((object)(this.ocx.GetIRoute()));
        }
        
        /// <summary>
        /// dx and dy go to the control unchanged; no clamping is done here.
        /// </summary>
        public virtual void ShiftScreen(int dx, int dy) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ShiftScreen", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShiftScreen(dx, dy);
        }
        
        public virtual object GetIJams() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetIJams", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((object)(this.ocx.GetIJams()));
        }
        
        /// <summary>
        /// Arguments go in the order n, w, s, e, which is not the order of a left-top-right-bottom
        /// rectangle, so callers must match it exactly.
        /// </summary>
        public virtual void ShowGeoArea(double n, double w, double s, double e) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ShowGeoArea", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ShowGeoArea(n, w, s, e);
        }
        
        public virtual object GetIChartsCatalog() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetIChartsCatalog", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((object)(this.ocx.GetIChartsCatalog()));
        }
        
        /// <summary>
        /// This flag and those in EnableLazyRedraw and EnableDoubleBufferRedraw are passed as they
        /// are; the wrapper keeps no copy of their state.
        /// </summary>
        public virtual void EnableMouseWheel(bool enable) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EnableMouseWheel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EnableMouseWheel(enable);
        }
        
        public virtual void EnableLazyRedraw(bool enable) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EnableLazyRedraw", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EnableLazyRedraw(enable);
        }
        
        /// <summary>
        /// A direct call through to the control, with no flag or state kept on the .NET side.
        /// </summary>
        public virtual void ForceRedraw() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ForceRedraw", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ForceRedraw();
        }
        
        public virtual void EnableDoubleBufferRedraw(bool enable) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EnableDoubleBufferRedraw", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EnableDoubleBufferRedraw(enable);
        }
        
        /// <summary>
        /// buttonNumber and action are plain ints passed through; their valid values are set by the
        /// control.
        /// </summary>
        public virtual void SetMouseButtonAction(int buttonNumber, int action) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetMouseButtonAction", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetMouseButtonAction(buttonNumber, action);
        }
        
        public virtual object UserObjectContainer() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("UserObjectContainer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((object)(this.ocx.UserObjectContainer()));
        }
        
        /// <summary>
        /// The file path is forwarded as given, and success is the bool the control returns.
        /// </summary>
        public virtual bool DrawToPictureFile(string filePath) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DrawToPictureFile", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((bool)(this.ocx.DrawToPictureFile(filePath)));
        }
        
        /// <summary>
        /// Relies on AttachInterfaces having set ocx first, since the connection point is looked up
        /// on that object.
        /// </summary>
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxCityGuideControlEventMulticaster(this);
                // Connects eventMulticaster to the connection point for the control's event
                // interface. If the connection fails, the exception is caught, so the control
                // still works but raises no .NET events.
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(CityGuideControlLib._DCityGuideControlEvents));
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// Disconnects the event connection set up in CreateSink. If cookie was never assigned, the
        /// resulting exception is caught as well.
        /// </summary>
        protected override void DetachSink() {
            try {
                this.cookie.Disconnect();
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// Runs once the hosted object exists and fetches its interface for all the wrapper
        /// methods.
        /// </summary>
        protected override void AttachInterfaces() {
            try {
                // If GetOcx returns an object that does not implement the interface, the cast
                // throws, the exception is caught, and ocx stays null, so later method calls throw
                // InvalidActiveXStateException.
                this.ocx = ((CityGuideControlLib._DCityGuideControl)(this.GetOcx()));
            }
            catch (System.Exception) {
            }
        }

        /// <summary>
        /// Each Raise method invokes the subscribers to its event with the sender and arguments it
        /// is given, and does nothing when there are none. Being internal, they can be called only
        /// from this assembly.
        /// </summary>
        internal void RaiseOnClickEvent(object sender, System.EventArgs e) {
            if((this.ClickEvent != null)) {
                this.ClickEvent(sender, e);
            }
        }

        internal void RaiseOnDblClick(object sender, System.EventArgs e) {
            if((this.DblClick != null)) {
                this.DblClick(sender, e);
            }
        }

        internal void RaiseOnMouseDownEvent(object sender, _DCityGuideControlEvents_MouseDownEvent e) {
            if((this.MouseDownEvent != null)) {
                this.MouseDownEvent(sender, e);
            }
        }

        internal void RaiseOnMouseUpEvent(object sender, _DCityGuideControlEvents_MouseUpEvent e) {
            if((this.MouseUpEvent != null)) {
                this.MouseUpEvent(sender, e);
            }
        }

        internal void RaiseOnMouseMoveEvent(object sender, _DCityGuideControlEvents_MouseMoveEvent e) {
            if((this.MouseMoveEvent != null)) {
                this.MouseMoveEvent(sender, e);
            }
        }

        internal void RaiseOnSelfDraw(object sender, _DCityGuideControlEvents_SelfDrawEvent e) {
            if((this.SelfDraw != null)) {
                this.SelfDraw(sender, e);
            }
        }

        internal void RaiseOnKeyDownEvent(object sender, _DCityGuideControlEvents_KeyDownEvent e) {
            if((this.KeyDownEvent != null)) {
                this.KeyDownEvent(sender, e);
            }
        }

        internal void RaiseOnKeyPressEvent(object sender, _DCityGuideControlEvents_KeyPressEvent e) {
            if((this.KeyPressEvent != null)) {
                this.KeyPressEvent(sender, e);
            }
        }

        internal void RaiseOnKeyUpEvent(object sender, _DCityGuideControlEvents_KeyUpEvent e) {
            if((this.KeyUpEvent != null)) {
                this.KeyUpEvent(sender, e);
            }
        }
    }
}
namespace AxCityGuideControlLib {
    
    
    /// <summary>
    /// Plain holder for a mouse-down event: the constructor copies its four arguments into public
    /// fields, which handlers can read or change freely.
    /// </summary>
    public class _DCityGuideControlEvents_MouseDownEvent {
        
        public short button;
        
        public short shift;
        
        public int x;
        
        public int y;
        
        public _DCityGuideControlEvents_MouseDownEvent(short button, short shift, int x, int y) {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
    
    /// <summary>
    /// Same shape as the mouse-down holder: button, shift and the x, y position copied as received.
    /// </summary>
    public class _DCityGuideControlEvents_MouseUpEvent {
        
        public short button;
        
        public short shift;
        
        public int x;
        
        public int y;
        
        public _DCityGuideControlEvents_MouseUpEvent(short button, short shift, int x, int y) {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
    
    /// <summary>
    /// Same four fields as the other mouse holders, filled once by the constructor.
    /// </summary>
    public class _DCityGuideControlEvents_MouseMoveEvent {
        
        public short button;
        
        public short shift;
        
        public int x;
        
        public int y;
        
        public _DCityGuideControlEvents_MouseMoveEvent(short button, short shift, int x, int y) {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
    
    /// <summary>
    /// Holds the values passed to SelfDraw: hDc as a 32-bit int, and left, top, right, bottom as
    /// separate ints, stored unchanged by the constructor.
    /// </summary>
    public class _DCityGuideControlEvents_SelfDrawEvent {
        
        public int hDc;
        
        public int left;
        
        public int top;
        
        public int right;
        
        public int bottom;
        
        public _DCityGuideControlEvents_SelfDrawEvent(int hDc, int left, int top, int right, int bottom) {
            this.hDc = hDc;
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }
    }
    
    /// <summary>
    /// Key-down holder: keyCode and shift are stored exactly as passed in, with no conversion to
    /// Windows Forms key types.
    /// </summary>
    public class _DCityGuideControlEvents_KeyDownEvent {
        
        public short keyCode;
        
        public short shift;
        
        public _DCityGuideControlEvents_KeyDownEvent(short keyCode, short shift) {
            this.keyCode = keyCode;
            this.shift = shift;
        }
    }
    
    /// <summary>
    /// Holds a single short, stored as given, with no conversion to char.
    /// </summary>
    public class _DCityGuideControlEvents_KeyPressEvent {
        
        public short keyAscii;
        
        public _DCityGuideControlEvents_KeyPressEvent(short keyAscii) {
            this.keyAscii = keyAscii;
        }
    }
    
    /// <summary>
    /// Same two fields as the key-down holder, copied unchanged.
    /// </summary>
    public class _DCityGuideControlEvents_KeyUpEvent {
        
        public short keyCode;
        
        public short shift;
        
        public _DCityGuideControlEvents_KeyUpEvent(short keyCode, short shift) {
            this.keyCode = keyCode;
            this.shift = shift;
        }
    }
}
namespace AxCityGuideControlLib {
    
    
    /// <summary>
    /// One delegate per custom event argument class, each taking the sender and that class. Click
    /// and DblClick use the standard EventHandler instead.
    /// </summary>
    public delegate void _DCityGuideControlEvents_MouseDownEventHandler(object sender, _DCityGuideControlEvents_MouseDownEvent e);
    
    public delegate void _DCityGuideControlEvents_MouseUpEventHandler(object sender, _DCityGuideControlEvents_MouseUpEvent e);
    
    public delegate void _DCityGuideControlEvents_MouseMoveEventHandler(object sender, _DCityGuideControlEvents_MouseMoveEvent e);
    
    public delegate void _DCityGuideControlEvents_SelfDrawEventHandler(object sender, _DCityGuideControlEvents_SelfDrawEvent e);
    
    public delegate void _DCityGuideControlEvents_KeyDownEventHandler(object sender, _DCityGuideControlEvents_KeyDownEvent e);
    
    public delegate void _DCityGuideControlEvents_KeyPressEventHandler(object sender, _DCityGuideControlEvents_KeyPressEvent e);
    
    public delegate void _DCityGuideControlEvents_KeyUpEventHandler(object sender, _DCityGuideControlEvents_KeyUpEvent e);
}
