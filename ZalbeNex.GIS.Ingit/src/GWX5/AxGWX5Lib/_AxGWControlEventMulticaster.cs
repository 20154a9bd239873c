/*
 * Relays callbacks from the COM event interface _IGWControlEvents to the AxGWControl that owns
 * this object. Each callback packs its arguments into a small event object and passes it to a
 * matching Raise method on the parent. Fields that a handler may change are then copied back into
 * the callback's out or ref parameters, which is how the reply reaches the control. The parent is
 * set once in the constructor and used by every callback.
 */
using ZalbeNex.GIS.Ingit.GWX5;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Runtime.InteropServices.ComTypes;

namespace ZalbeNex.GIS.Ingit.GWX5.AxGWX5Lib
{
    public class _IGWControlEvents_MouseActionEvent
    {
        public tagGWX_MouseAction action;
        public int uMsg;
        public int x;
        public int y;
        /// <summary>
        /// The constructor leaves this at zero, so MouseAction reports 0 unless a handler sets it
        /// during the raise.
        /// </summary>
        public int bHandled;
        public _IGWControlEvents_MouseActionEvent(tagGWX_MouseAction action, int uMsg, int x, int y)
        {
            this.action = action;
            this.uMsg = uMsg;
            this.x = x;
            this.y = y;
        }
    }
    public class _IGWControlEvents_SelfDrawEvent
    {
        public int hDC;
        public int left;
        public int top;
        public int right;
        public int bottom;
        public _IGWControlEvents_SelfDrawEvent(int hDC, int left, int top, int right, int bottom)
        {
            this.hDC = hDC;
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }
    }
    public class _IGWControlEvents_SelectEvent
    {
        public double south;
        public double west;
        public double north;
        public double east;
        public _IGWControlEvents_SelectEvent(double south, double west, double north, double east)
        {
            this.south = south;
            this.west = west;
            this.north = north;
            this.east = east;
        }
    }
    public class _IGWControlEvents_KeyboardActionEvent
    {
        public GWX_KeyboardAction action;
        public int uMsg;
        public int keyCode;
        /// <summary>
        /// Starts at zero like the mouse flag; KeyboardAction returns whatever value it holds once
        /// the handlers are done.
        /// </summary>
        public int bHandled;
        public _IGWControlEvents_KeyboardActionEvent(GWX_KeyboardAction action, int uMsg, int keyCode)
        {
            this.action = action;
            this.uMsg = uMsg;
            this.keyCode = keyCode;
        }
    }
    public class _IGWControlEvents_RouteProgressEvent
    {
        public int percentDone;
        /// <summary>
        /// The constructor does not set this, so RouteProgress hands back 0 unless a handler
        /// assigns a value.
        /// </summary>
        public int canContinue;
        public _IGWControlEvents_RouteProgressEvent(int percentDone)
        {
            this.percentDone = percentDone;
        }
    }
    /// <summary>
    /// Every field starts as the value the control passed in, and DrawCoordGrid writes all four
    /// back, so a field no handler touches returns unchanged.
    /// </summary>
    public class _IGWControlEvents_DrawCoordGridEvent
    {
        public int deltaLat;
        public int deltaLon;
        public int lineColor;
        public int zOrder;
        public _IGWControlEvents_DrawCoordGridEvent(int deltaLat, int deltaLon, int lineColor, int zOrder)
        {
            this.deltaLat = deltaLat;
            this.deltaLon = deltaLon;
            this.lineColor = lineColor;
            this.zOrder = zOrder;
        }
    }

    /// <summary>
    /// With ClassInterfaceType.None, COM sees this class only through the _IGWControlEvents
    /// interface it implements, with no generated class interface.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class AxGWControlEventMulticaster : _IGWControlEvents
    {

        /// <summary>
        /// There is no null check here, so a null parent makes every callback throw when it calls a
        /// Raise method.
        /// </summary>
        private AxGWControl parent;

        public AxGWControlEventMulticaster(AxGWControl parent)
        {
            this.parent = parent;
        }

        public virtual void MouseAction(tagGWX_MouseAction action, int uMsg, int x, int y, out int bHandled)
        {
            _IGWControlEvents_MouseActionEvent e = new _IGWControlEvents_MouseActionEvent(action, uMsg, x, y);
            parent.RaiseOnMouseAction(parent, e);
            // This is read after the raise call returns, so only changes made during that call
            // reach the control.
            bHandled = e.bHandled;
        }

        public virtual void SelfDraw(int hDC, int left, int top, int right, int bottom)
        {
            _IGWControlEvents_SelfDrawEvent e = new _IGWControlEvents_SelfDrawEvent(hDC, left, top, right, bottom);
            parent.RaiseOnSelfDraw(parent, e);
        }

        public virtual void Select(double south, double west, double north, double east)
        {
            _IGWControlEvents_SelectEvent e = new _IGWControlEvents_SelectEvent(south, west, north, east);
            parent.RaiseOnSelectEvent(parent, e);
        }

        public virtual void KeyboardAction(GWX_KeyboardAction action, int uMsg, int keyCode, out int bHandled)
        {
            _IGWControlEvents_KeyboardActionEvent e = new _IGWControlEvents_KeyboardActionEvent(action, uMsg, keyCode);
            parent.RaiseOnKeyboardAction(parent, e);
            bHandled = e.bHandled;
        }

        public virtual void RouteProgress(int percentDone, out int canContinue)
        {
            _IGWControlEvents_RouteProgressEvent e = new _IGWControlEvents_RouteProgressEvent(percentDone);
            parent.RaiseOnRouteProgress(parent, e);
            // The control gets the handler's answer here, and 0 if no handler assigned one.
            canContinue = e.canContinue;
        }

        public virtual void DrawCoordGrid(ref int deltaLat, ref int deltaLon, ref int lineColor, ref int zOrder)
        {
            _IGWControlEvents_DrawCoordGridEvent e = new _IGWControlEvents_DrawCoordGridEvent(deltaLat, deltaLon, lineColor, zOrder);
            parent.RaiseOnDrawCoordGrid(parent, e);
            // For example, if the control passes deltaLat 10 and a handler sets it to 5, the
            // control sees 5, while an untouched lineColor comes back as it was sent.
            deltaLat = e.deltaLat;
            deltaLon = e.deltaLon;
            lineColor = e.lineColor;
            zOrder = e.zOrder;
        }
    }
}
