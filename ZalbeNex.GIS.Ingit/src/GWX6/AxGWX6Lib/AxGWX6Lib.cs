/*
 * Turns callbacks from the control's COM event interface into .NET event raises on an owning
 * AxGWControl. Each callback in AxGWControlEventMulticaster packs its arguments into a matching
 * event-argument object. It then passes that object, with the parent as sender, to the parent's
 * RaiseOn method. Afterwards it copies any reply fields back into its out or ref parameters. The
 * argument classes only hold public fields, so handlers answer by writing those fields during the
 * raise; values written later are not copied back.
 */
namespace ZalbeNex.GIS.Ingit.GWX6.AxGWX6Lib
{
	using System.Runtime.InteropServices; 

	public class _IGWControlEvents_MouseActionEvent 
	{
		public tagGWX_MouseAction action;
		public int uMsg;
		public int x;
		public int y;
		/// <summary>
		/// Not set in the constructor, so it starts at 0, and MouseAction reports 0 back to the
		/// caller unless a handler assigns it.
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
		/// Starts as the value the caller passed in. RouteProgress returns whatever a handler
		/// leaves here, so an untouched field hands the incoming value straight back.
		/// </summary>
		public int canContinue;

		public _IGWControlEvents_RouteProgressEvent(int percentDone, int canContinue)
		{
			this.percentDone = percentDone;
			this.canContinue = canContinue;
		}
	}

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
	/// With no class interface generated, COM callers reach this object only through
	/// _IGWControlEvents.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class AxGWControlEventMulticaster : _IGWControlEvents
	{
		/// <summary>
		/// The control whose RaiseOn methods receive every event; it is also passed along as the
		/// sender.
		/// </summary>
		AxGWControl parent;

		public AxGWControlEventMulticaster(AxGWControl parent){
			this.parent=parent;
		}

		public virtual void MouseAction(tagGWX_MouseAction action, int uMsg, int x, int y, out int bHandled)
		{
			_IGWControlEvents_MouseActionEvent e = new _IGWControlEvents_MouseActionEvent(action, uMsg, x, y); 
			parent.RaiseOnMouseAction(parent, e);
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

		public virtual void RouteProgress(int percentDone, ref int canContinue)
		{
			_IGWControlEvents_RouteProgressEvent e = new _IGWControlEvents_RouteProgressEvent(percentDone, canContinue); 
			parent.RaiseOnRouteProgress(parent, e);
			canContinue = e.canContinue;
		}

		public virtual void DrawCoordGrid(ref int deltaLat, ref int deltaLon, ref int lineColor, ref int zOrder)
		{
			_IGWControlEvents_DrawCoordGridEvent e = new _IGWControlEvents_DrawCoordGridEvent(deltaLat, deltaLon, lineColor, zOrder); 
			parent.RaiseOnDrawCoordGrid(parent, e);
			// All four values go back through ref, so a handler may change any of them, and the
			// caller keeps its own value for those the handler leaves alone.
			deltaLat = e.deltaLat;
			deltaLon = e.deltaLon;
			lineColor = e.lineColor;
			zOrder = e.zOrder;
		}
	}
}
