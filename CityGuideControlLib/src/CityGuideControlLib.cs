/*
 * Declares the managed side of a COM map control: a dispatch interface of 28 methods, a creatable
 * class that exposes the same methods under the same DispIds, an outgoing event interface, and the
 * delegates that handlers use. Creating CityGuideControlClass makes the runtime instantiate the
 * COM object registered under the class GUID and return a runtime callable wrapper. Each method
 * call then goes through IDispatch by DispId to the native component, so no method here has a
 * managed body. Events flow the other way: the component calls methods of
 * _DCityGuideControlEvents, and the class's source-interface list lets the runtime route those
 * calls to the managed events typed by the delegates at the end. DispIds, parameter types and
 * GUIDs must stay identical to the component's own and between the interface and the class, or
 * calls reach the wrong member or fail.
 */
namespace CityGuideControlLib
{
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Wrapper object for component CityGuideControl.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(CityGuideControlClass))]
    [System.Runtime.InteropServices.GuidAttribute("41438A04-16CC-42EE-8EFC-62512838D6C4")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface CityGuideControl : _DCityGuideControl {
    }
    
    /// <summary>
    /// Coclass wrapper class for component CityGuideControl.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("5515FAD2-996E-4576-95C6-91286C31C316")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | System.Runtime.InteropServices.TypeLibTypeFlags.FControl)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("CityGuideControlLib._DCityGuideControlEvents\0\0")]
    public class CityGuideControlClass : _DCityGuideControl, CityGuideControl, _DCityGuideControlEvents_Event {
        
        /// <summary>
        /// extern together with InternalCall means the runtime supplies the call, and the body is a
        /// dispatch to DispId 1. The latitude and longitude go over as doubles, and only the
        /// component decides which values it accepts.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void CenterGeoPoint(double Lat, double Lon);
        
        /// <summary>
        /// The screen position is given in whole pixels as int. ScreenToGeo and GeoToScreen use
        /// doubles for screen coordinates instead.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void CenterScreenPoint(int X, int Y);
        
        /// <summary>
        /// Takes the new scale together with a screen point X, Y in one call. All three values pass
        /// through unchanged, with no range check on the managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetScale(double Scale, int X, int Y);
        
        /// <summary>
        /// The class declares no fields, so nothing is cached in managed code. Each read is a fresh
        /// dispatch call that returns the scale held inside the component.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern double GetScale();
        
        /// <summary>
        /// Lat and Lon are passed by reference so the component can write the converted position
        /// into the caller's variables. C# requires them to be assigned before the call. Read them
        /// together with the bool the component returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool ScreenToGeo(double X, double Y, ref double Lat, ref double Lon);
        
        /// <summary>
        /// The reverse of ScreenToGeo: the geographic input goes by value, and X and Y come back by
        /// reference. Because they are doubles, the result is not rounded to whole pixels on the
        /// managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool GeoToScreen(double Lat, double Lon, ref double X, ref double Y);
        
        /// <summary>
        /// The path is marshaled as a BSTR, the length-prefixed COM string type. The component
        /// reports the outcome through the bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool InsertChart([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ChartPath);
        
        /// <summary>
        /// Takes a path in the same BSTR form as InsertChart. The bool carries the component's
        /// result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool RemoveChart([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ChartPath);
        
        /// <summary>
        /// Returns the count as an unsigned 32-bit value, the same type as the index that
        /// GetChartInfo takes.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern uint GetNumberOfCharts();
        
        /// <summary>
        /// Number is uint, so an int must be cast first. In an unchecked context, casting -1 wraps
        /// to 4294967295, and nothing here rejects it. The IDispatch result comes back typed as
        /// object, so its members are reached late-bound, for example through dynamic.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object GetChartInfo(uint Number);
        
        /// <summary>
        /// Start and end are two latitude/longitude pairs in from-to order. RouteType is a plain
        /// int whose accepted values are defined by the component. The result is an IDispatch
        /// object, typed as object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object MakeRoute(double LatFrom, double LonFrom, double LatTo, double LonTo, int RouteType);
        
        /// <summary>
        /// DrawMode is an int passed through unchanged. No enum limits its values on the managed
        /// side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetRouteDrawMode(int DrawMode);
        
        /// <summary>
        /// Returns a separate IDispatch object rather than a value. Conversions done through that
        /// object are distinct from the ScreenToGeo and GeoToScreen calls on the control itself.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object GetCoordinateConverter();
        
        /// <summary>
        /// Takes a single geographic point. The component's answer comes back as an IDispatch
        /// object, typed as object, whose members are reached late-bound.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object GeoQuery(double Lat, double Lon);
        
        /// <summary>
        /// A parameterless void call, so any state it changes lives entirely inside the component.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void DropHighlight();
        
        /// <summary>
        /// Follows the same pattern as the other getters: the IDispatch result is wrapped by the
        /// runtime and typed as object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object GetContextSettings();
        
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object GetIRoute();
        
        /// <summary>
        /// Dx and Dy are integer offsets. A call with 0, 0 still crosses to the component as a full
        /// dispatch call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ShiftScreen(int Dx, int Dy);
        
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object GetIJams();
        
        /// <summary>
        /// The arguments run north, west, south, east. For example, a box spanning latitudes 55.5
        /// to 55.9 and longitudes 37.3 to 37.9 is ShowGeoArea(55.9, 37.3, 55.5, 37.9). Swapping the
        /// order sends latitudes where longitudes are expected, with no managed check to catch it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ShowGeoArea(double N, double W, double S, double E);
        
        /// <summary>
        /// Returns another dispatch object typed as object. Callers can use it late-bound or cast
        /// it to an interop interface that carries the matching IID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object GetIChartsCatalog();
        
        /// <summary>
        /// In COM interface methods, a bool parameter is marshaled as VARIANT_BOOL by default, so
        /// true and false reach the component in that form.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EnableMouseWheel(bool Enable);
        
        /// <summary>
        /// A bool toggle marshaled the same way as in EnableMouseWheel, with one dispatch call per
        /// change.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EnableLazyRedraw(bool Enable);
        
        /// <summary>
        /// Requests a repaint explicitly. It takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ForceRedraw();
        
        /// <summary>
        /// Another VARIANT_BOOL toggle. The wrapper keeps no record of the current setting, so
        /// callers cannot read it back here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EnableDoubleBufferRedraw(bool Enable);
        
        /// <summary>
        /// Both the button number and the action are plain ints. The component defines which
        /// numbers map to which buttons and actions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetMouseButtonAction(int ButtonNumber, int Action);
        
        /// <summary>
        /// Declared as a method even though the name reads like a property, so callers need
        /// parentheses. The container comes back as IDispatch, typed as object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(27)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object UserObjectContainer();
        
        /// <summary>
        /// The file path goes as a BSTR, like the chart paths. The bool is the component's result
        /// for the write.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(28)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool DrawToPictureFile([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FilePath);

        // The events of _DCityGuideControlEvents_Event, which the runtime connects through the event provider.
        public virtual extern event _DCityGuideControlEvents_ClickEventHandler Click;
        /// <summary>
        /// Backed by the stock DispId -601 on the event interface. Handlers take no arguments, just
        /// as for Click.
        /// </summary>
        public virtual extern event _DCityGuideControlEvents_DblClickEventHandler DblClick;
        /// <summary>
        /// MouseDown, MouseUp and MouseMove share one signature: button, shift state, and pixel X
        /// and Y.
        /// </summary>
        public virtual extern event _DCityGuideControlEvents_MouseDownEventHandler MouseDown;
        public virtual extern event _DCityGuideControlEvents_MouseUpEventHandler MouseUp;
        public virtual extern event _DCityGuideControlEvents_MouseMoveEventHandler MouseMove;
        /// <summary>
        /// Raised with a device-context handle packed into an int, plus the Left, Top, Right and
        /// Bottom edges of a rectangle.
        /// </summary>
        public virtual extern event _DCityGuideControlEvents_SelfDrawEventHandler SelfDraw;
        /// <summary>
        /// KeyDown and KeyUp pass KeyCode by reference, so a handler can replace the value before
        /// control returns to the component.
        /// </summary>
        public virtual extern event _DCityGuideControlEvents_KeyDownEventHandler KeyDown;
        /// <summary>
        /// KeyAscii is passed by reference in the same way as KeyCode in KeyDown.
        /// </summary>
        public virtual extern event _DCityGuideControlEvents_KeyPressEventHandler KeyPress;
        public virtual extern event _DCityGuideControlEvents_KeyUpEventHandler KeyUp;
    }
    
    /// <summary>
    /// Dispatch interface for _DCityGuideControl
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("41438A04-16CC-42EE-8EFC-62512838D6C4")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4096)))]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DCityGuideControl {
        
        /// <summary>
        /// Dispatch resolves calls by number, not by name or declaration order. Each DispId here
        /// must therefore equal the one on the matching CityGuideControlClass method and the
        /// component's own id.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CenterGeoPoint(double Lat, double Lon);
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CenterScreenPoint(int X, int Y);
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetScale(double Scale, int X, int Y);
        
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetScale();
        
        /// <summary>
        /// A ref double on a dispatch interface is sent as a by-reference VARIANT argument. That is
        /// how the component's writes to Lat and Lon reach the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool ScreenToGeo(double X, double Y, ref double Lat, ref double Lon);
        
        /// <summary>
        /// Uses the same by-reference mechanism as ScreenToGeo, here carrying X and Y back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool GeoToScreen(double Lat, double Lon, ref double X, ref double Y);
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool InsertChart([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ChartPath);
        
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool RemoveChart([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ChartPath);
        
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint GetNumberOfCharts();
        
        /// <summary>
        /// The index type must stay uint in both this interface and the class, so that the two
        /// signatures keep matching.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object GetChartInfo(uint Number);
        
        /// <summary>
        /// The argument order, from-pair then to-pair then RouteType, is positional in the dispatch
        /// call. Reordering the parameters here without the component doing the same would swap
        /// values silently.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object MakeRoute(double LatFrom, double LonFrom, double LatTo, double LonTo, int RouteType);
        
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetRouteDrawMode(int DrawMode);
        
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object GetCoordinateConverter();
        
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object GeoQuery(double Lat, double Lon);
        
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DropHighlight();
        
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object GetContextSettings();
        
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object GetIRoute();
        
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ShiftScreen(int Dx, int Dy);
        
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object GetIJams();
        
        /// <summary>
        /// Dispatch arguments are positional, so the N, W, S, E order must match the component
        /// exactly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ShowGeoArea(double N, double W, double S, double E);
        
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object GetIChartsCatalog();
        
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void EnableMouseWheel(bool Enable);
        
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void EnableLazyRedraw(bool Enable);
        
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ForceRedraw();
        
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void EnableDoubleBufferRedraw(bool Enable);
        
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetMouseButtonAction(int ButtonNumber, int Action);
        
        [System.Runtime.InteropServices.DispIdAttribute(27)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object UserObjectContainer();
        
        [System.Runtime.InteropServices.DispIdAttribute(28)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool DrawToPictureFile([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FilePath);
    }
    
    /// <summary>
    /// This is the outgoing interface: the component calls these methods on a sink.
    /// CityGuideControlClass names it in ComSourceInterfaces, as a null-separated list ending in a
    /// double null, so the runtime can turn those calls into managed events. TypeLibType 4096 is
    /// TypeLibTypeFlags.FDispatchable.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4096)))]
    [System.Runtime.InteropServices.GuidAttribute("4E5A8A13-E04E-4965-8B58-609A609DA74B")]
    public interface _DCityGuideControlEvents {
        
        /// <summary>
        /// DispIds -600 through -607 are the standard OLE stock event numbers for click, double
        /// click, key and mouse events. Only SelfDraw uses a custom id, 1.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-600)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Click();
        
        [System.Runtime.InteropServices.DispIdAttribute(-601)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DblClick();
        
        /// <summary>
        /// Button and Shift are 16-bit shorts. X and Y are tagged with the stdole pixel-position
        /// aliases, so they carry pixel coordinates as int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-605)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void MouseDown(
                        short Button, 
                        short Shift, 
                        [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_XPOS_PIXELS")] int X, 
                        [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_YPOS_PIXELS")] int Y);
        
        [System.Runtime.InteropServices.DispIdAttribute(-607)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void MouseUp(
                        short Button, 
                        short Shift, 
                        [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_XPOS_PIXELS")] int X, 
                        [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_YPOS_PIXELS")] int Y);
        
        /// <summary>
        /// MouseMove is declared after MouseUp, but its DispId, -606, falls between MouseDown's
        /// -605 and MouseUp's -607. Dispatch goes by number, so declaration order here has no
        /// effect.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-606)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void MouseMove(
                        short Button, 
                        short Shift, 
                        [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_XPOS_PIXELS")] int X, 
                        [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_YPOS_PIXELS")] int Y);
        
        /// <summary>
        /// The device-context handle is tagged OLE_HANDLE but typed int. Left, Top, Right and
        /// Bottom are passed as four separate ints, not as a rectangle structure.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SelfDraw([System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_HANDLE")] int hDc, int Left, int Top, int Right, int Bottom);
        
        /// <summary>
        /// KeyCode is by reference: a sink can assign a new value, and it travels back through the
        /// by-reference argument. Shift is by value, so changes to it are not returned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-602)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void KeyDown(ref short KeyCode, short Shift);
        
        /// <summary>
        /// The only key event without a Shift argument. KeyAscii is by reference, so it is writable
        /// in the same way as KeyCode.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-603)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void KeyPress(ref short KeyAscii);
        
        [System.Runtime.InteropServices.DispIdAttribute(-604)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void KeyUp(ref short KeyCode, short Shift);
    }

    /// <summary>
    /// ComVisible(false) keeps this delegate, and the ones below, hidden from COM. They are the
    /// managed handler types for the events, with parameter lists copied from
    /// _DCityGuideControlEvents, so any change to an event method must be repeated in its delegate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCityGuideControlEvents_ClickEventHandler();

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCityGuideControlEvents_DblClickEventHandler();

    /// <summary>
    /// Parameters, aliases and order mirror MouseDown on the event interface. X and Y arrive in
    /// pixels.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCityGuideControlEvents_MouseDownEventHandler(short Button, short Shift, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_XPOS_PIXELS")] int X, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_YPOS_PIXELS")] int Y);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCityGuideControlEvents_MouseUpEventHandler(short Button, short Shift, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_XPOS_PIXELS")] int X, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_YPOS_PIXELS")] int Y);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCityGuideControlEvents_MouseMoveEventHandler(short Button, short Shift, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_XPOS_PIXELS")] int X, [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_YPOS_PIXELS")] int Y);

    /// <summary>
    /// Mirrors SelfDraw: the handle arrives as an int, followed by the four edges in Left, Top,
    /// Right, Bottom order.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCityGuideControlEvents_SelfDrawEventHandler([System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_HANDLE")] int hDc, int Left, int Top, int Right, int Bottom);

    /// <summary>
    /// Because KeyCode is ref, a handler that assigns it changes the value seen after the event
    /// call returns. With several handlers attached, each one sees the value left by the handler
    /// before it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCityGuideControlEvents_KeyDownEventHandler(ref short KeyCode, short Shift);

    /// <summary>
    /// Carries the same by-reference rule as KeyDown, applied to the single KeyAscii argument.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCityGuideControlEvents_KeyPressEventHandler(ref short KeyAscii);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DCityGuideControlEvents_KeyUpEventHandler(ref short KeyCode, short Shift);
}
