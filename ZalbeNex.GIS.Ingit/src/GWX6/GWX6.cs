/*
 * Describes a COM table object and a map control's outgoing events for .NET interop, along with
 * the enums those calls use. IGWTable exposes row and column access that is called through
 * IDispatch. _IGWControlEvents lists the six events the control fires. _IGWControlEvents_Event
 * lets .NET code subscribe to those events, and ComEventInterface names
 * _IGWControlEvents_EventProvider as the provider that connects them. Each delegate repeats its
 * COM method's parameters, so ref and out values travel back to the control.
 */
namespace ZalbeNex.GIS.Ingit.GWX6
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The interface is dispatch-only, so every call is resolved by its DispId. The DispIds, not
    /// the order of the members, must match the COM server.
    /// </summary>
    [Guid("911F84E5-1A4A-11D3-B3C9-004033280B14"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short) 0x1040), ComImport]
    public interface IGWTable
    {
        [DispId(1)]
        int addNew();
        [DispId(2)]
        int colCount();
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string colName(int ColIndex);
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string colType(int ColIndex);
        [DispId(5)]
        int getIndex();
        [DispId(6)]
        object getValue(int ColIndex);
        [DispId(7)]
        int MoveFirst();
        [DispId(8)]
        int moveLast();
        [DispId(9)]
        int MoveNext();
        [DispId(10)]
        int move(object var1, object var2, object var3);
        [DispId(11)]
        int setValue(object value, int ColIndex);
        [DispId(12)]
        void sort(int ColIndex, int Asc, int Dist);
        [DispId(13)]
        int rowCount();
        [DispId(14)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object getTable(int ColIndex);
        [DispId(15)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getText(int ColIndex);
        [DispId(0x10)]
        void remove();
        [DispId(0x11)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string colDescription(int ColIndex);
        [DispId(0x12)]
        int addColumn([MarshalAs(UnmanagedType.BStr)] string colType, [MarshalAs(UnmanagedType.BStr)] string colName, [MarshalAs(UnmanagedType.BStr)] string colDescription);
        [DispId(0x13)]
        int IndexOf([MarshalAs(UnmanagedType.BStr)] string colName);
    }
    /// <summary>
    /// This is the source interface. The control calls these methods on subscribed sinks, with
    /// DispIds 1 to 6 identifying the events.
    /// </summary>
    [TypeLibType((short) 0x1000), Guid("FA7A5EB1-D402-11D2-A719-00C00CB08F5B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport]
    public interface _IGWControlEvents
    {
        /// <summary>
        /// bHandled is an out parameter, so each handler has to set it, and that value is returned
        /// to the control.
        /// </summary>
        [DispId(1)]
        void MouseAction(tagGWX_MouseAction Action, int uMsg, int x, int y, out int bHandled);
        [DispId(2)]
        void SelfDraw(int hDC, int left, int top, int right, int bottom);
        [DispId(3)]
        void Select(double South, double West, double North, double East);
        [DispId(4)]
        void KeyboardAction(GWX_KeyboardAction Action, int uMsg, int KeyCode, out int bHandled);
        /// <summary>
        /// CanContinue is passed both ways, so a handler can read it and overwrite the value the
        /// control receives back.
        /// </summary>
        [DispId(5)]
        void RouteProgress(int PercentDone, [In, Out] ref int CanContinue);
        /// <summary>
        /// All four values arrive from the control, and whatever the handler writes to them is
        /// returned to it.
        /// </summary>
        [DispId(6)]
        void DrawCoordGrid([In, Out] ref int DeltaLat, [In, Out] ref int DeltaLon, [In, Out] ref int LineColor, [In, Out] ref int ZOrder);
    }
    /// <summary>
    /// The ref parameters carry a subscriber's changes back to the control.
    /// </summary>
    public delegate void _IGWControlEvents_DrawCoordGridEventHandler([In, Out] ref int DeltaLat, [In, Out] ref int DeltaLon, [In, Out] ref int LineColor, [In, Out] ref int ZOrder);
    /// <summary>
    /// ComVisible(false) keeps this .NET-side event interface out of COM, and ComEventInterface
    /// links it to the source interface and its provider.
    /// </summary>
    [ComEventInterface(typeof(_IGWControlEvents), typeof(_IGWControlEvents_EventProvider)), ComVisible(false)]
    public interface _IGWControlEvents_Event
    {
        event _IGWControlEvents_MouseActionEventHandler MouseAction;

        event _IGWControlEvents_SelfDrawEventHandler SelfDraw;

        event _IGWControlEvents_SelectEventHandler Select;

        event _IGWControlEvents_KeyboardActionEventHandler KeyboardAction;

        event _IGWControlEvents_RouteProgressEventHandler RouteProgress;

        event _IGWControlEvents_DrawCoordGridEventHandler DrawCoordGrid;
    }
    /// <summary>
    /// C# requires every handler to assign bHandled before it returns.
    /// </summary>
    public delegate void _IGWControlEvents_KeyboardActionEventHandler(GWX_KeyboardAction Action, int uMsg, int KeyCode, out int bHandled);
    public delegate void _IGWControlEvents_MouseActionEventHandler(tagGWX_MouseAction Action, int uMsg, int x, int y, out int bHandled);
    public delegate void _IGWControlEvents_RouteProgressEventHandler(int PercentDone, [In, Out] ref int CanContinue);
    public delegate void _IGWControlEvents_SelectEventHandler(double South, double West, double North, double East);
    public delegate void _IGWControlEvents_SelfDrawEventHandler(int hDC, int left, int top, int right, int bottom);
    [TypeLibType((short) 0)]
    public enum tagGWX_DBF2MapResult
    {
        /// <summary>
        /// The numeric values are fixed by the type library and are not in declaration order, so
        /// keep them as written.
        /// </summary>
        GWX_DBF2Map_BadStyle = 2,
        GWX_DBF2Map_DBFNotFound = 3,
        GWX_DBF2Map_MapNoAttached = 1,
        GWX_DBF2Map_Ok = 0,
        GWX_DBF2Map_ServerError = 4,
    }
    [TypeLibType((short) 0)]
    public enum tagGWX_MapType
    {
        GWX_MapTypeChart = 0,
        GWX_MapTypeChart1 = 1,
        GWX_MapTypePlan = 2,
        GWX_MapTypeTopo = 3,
    }
    [TypeLibType((short) 0)]
    public enum tagGWX_MouseAction
    {
        /// <summary>
        /// Each member is a distinct single bit, from 0x01 through 0x40.
        /// </summary>
        GWX_LButtonDblClk = 0x20,
        GWX_LButtonDown = 1,
        GWX_LButtonUp = 4,
        GWX_MouseMove = 0x10,
        GWX_RButtonDblClk = 0x40,
        GWX_RButtonDown = 2,
        GWX_RButtonUp = 8,
    }
    [TypeLibType((short) 0)]
    public enum tagGWX_ObjectType
    {
        GWX_DBConObject = 3,
        GWX_DBObject = 1,
        GWX_GeoObject = 0,
        GWX_GraphicObject = 2,
        /// <summary>
        /// This is the only negative member, which keeps it apart from the known types numbered 0
        /// to 3.
        /// </summary>
        GWX_UnknownObject = -1,
    }
}
