/*
 * Declares managed views of a native COM map component so that C# code can call it through COM
 * interop. IGWControl is the central interface. Many of its methods and properties return further
 * COM objects as raw IUnknown references or untyped VARIANTs. Callers reach the other interfaces
 * declared here by casting, which makes the runtime call QueryInterface with that interface's
 * Guid. Events raised by the control arrive through the _IGWControlEvents source interface and
 * reach managed code as .NET events through _IGWControlEvents_Event and the delegates below.
 * IDispatch-based interfaces bind each call by DispId, while IUnknown-based ones bind by vtable
 * slot, so DispIds, Guids and member order must stay in step with the native type library.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Ingit.GWX5
{
	/// <summary>
	/// Bound through IDispatch, so each call is made with the member's DispId, and the Guid must
	/// equal the native interface's IID; casting an object that does not answer QueryInterface for
	/// this IID throws InvalidCastException.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), Guid("FA7A5EAF-D402-11d2-A719-00C00CB08F5B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IGWControl
	{
		#region IGWControl Members
		/// <summary>
		/// DispIds in this region run from 2 to 58 with gaps, and MapName, InfoTooltip and
		/// MapAttached follow it with 1, 5 and 6; for a dispatch interface only the numbers matter,
		/// so members may move but a number must not change or be reused.
		/// </summary>
		[DispId(3)]
		void SetGeoCenter(double Lat, double Lon);
		[DispId(4)]
		void GetGeoCenter(out double Lat, out double Lon);
		[DispId(2)]
		double CurScale
		{
			get;
			set;
		}
		[DispId(7)]
		void Overview();
		[DispId(8)]
		tagGWX_DBF2MapResult DBF2Map([MarshalAs(UnmanagedType.BStr)] string DBFPathName, [MarshalAs(UnmanagedType.BStr)] string Style);
		[DispId(9)]
		void DeleteDBF([MarshalAs(UnmanagedType.BStr)] string DBFName);
		/// <summary>
		/// Returned as a raw IUnknown wrapped in a runtime callable wrapper; the caller must cast
		/// it to a COM interface the object implements before using it.
		/// </summary>
		[DispId(10)]
		object DBFLoadedList
		{
			[return: MarshalAs(UnmanagedType.IUnknown)]
			get;
		}
		[DispId(11)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetInfo(double Lat, double Lon);
		[DispId(12)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object Search([MarshalAs(UnmanagedType.BStr)] string Context);
		/// <summary>
		/// Gives back an int result and writes the found coordinates through the two out doubles.
		/// </summary>
		[DispId(13)]
		int SearchAddress([MarshalAs(UnmanagedType.BStr)] string Address, out double Lat, out double Lon);
		[DispId(14)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetInfoRect(double South, double West, double North, double East);
		[DispId(15)]
		void selectObject(int ID, int Select);
		[DispId(18)]
		void Refresh();
		[DispId(19)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object getAliasCodes();
		[DispId(20)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object getAliasAttributes();
		[DispId(21)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object getObject(int ID);
		[DispId(22)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string getModulePath();
		[DispId(23)]
		GWX_MouseType mouseLeftType
		{
			get;
			set;
		}
		[DispId(24)]
		GWX_MouseType mouseRightType
		{
			get;
			set;
		}
		/// <summary>
		/// The two frame outputs are untyped object, so they arrive as VARIANT contents converted
		/// by the runtime, for example a SAFEARRAY becomes a managed array.
		/// </summary>
		[DispId(25)]
		void getMapInfo(out tagGWX_MapType TypeMap, out int Scale, out object paGeoFrame, out object paMetreFrame);
		/// <summary>
		/// coord has no MarshalAs, so it is passed as a VARIANT built from whatever managed value
		/// is supplied.
		/// </summary>
		[DispId(26)]
		int getMeasure(object coord);
		[DispId(27)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object getUnloaderDBF();
		[DispId(28)]
		int showAddress([MarshalAs(UnmanagedType.BStr)] string Address);
		[DispId(29)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetInfoPolygon(object paPolygon, int mode);
		/// <summary>
		/// Takes North, West, South, East in that order, while GetInfoRect takes South, West,
		/// North, East; swapping the arguments gives a different rectangle without any error.
		/// </summary>
		[DispId(30)]
		void getBitmap([MarshalAs(UnmanagedType.BStr)] string sFileName, double North, double West, double South, double East, int pixWidth, int pixHeight, int nFontSize);
		[DispId(31)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object getExplore();
		[DispId(33)]
		void exploreApply([MarshalAs(UnmanagedType.BStr)] string Name, int set, [MarshalAs(UnmanagedType.BStr)] string Type);
		[DispId(34)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object getExploreDb();
		[DispId(35)]
		void exploreDbApply([MarshalAs(UnmanagedType.BStr)] string Name, int set, [MarshalAs(UnmanagedType.BStr)] string Type);
		[DispId(36)]
		void setPassWord([MarshalAs(UnmanagedType.BStr)] string pw);
		/// <summary>
		/// Same signatures as IGWProjection's members, but here each call is bound by DispId 37 to
		/// 39 instead of by vtable slot.
		/// </summary>
		[DispId(37)]
		void Geo2Dev(double Lat, double Lon, out int x, out int y);
		[DispId(38)]
		void Dev2GeoString(int x, int y, [MarshalAs(UnmanagedType.BStr)] out string Lat, [MarshalAs(UnmanagedType.BStr)] out string Lon);
		[DispId(39)]
		void Dev2Geo(int x, int y, out double Lat, out double Lon);
		[DispId(40)]
		double CurAngle
		{
			get;
			set;
		}
		[DispId(41)]
		int CoordGrid
		{
			get;
			set;
		}
		[DispId(42)]
		int SmoothDrawing
		{
			get;
			set;
		}
		[DispId(43)]
		int ScrollBars
		{
			get;
			set;
		}
		[DispId(44)]
		int ClientEdge
		{
			get;
			set;
		}
		[DispId(45)]
		int QuickRedraw
		{
			get;
			set;
		}
		[DispId(46)]
		GWX_ProjectionType Projection
		{
			get;
			set;
		}
		[DispId(47)]
		object LoadedMaps
		{
			[return: MarshalAs(UnmanagedType.IUnknown)]
			get;
		}
		[DispId(48)]
		GWX_Errors AddMap([MarshalAs(UnmanagedType.BStr)] string MapName, [MarshalAs(UnmanagedType.BStr)] string LookupName);
		[DispId(49)]
		void RemoveMap([MarshalAs(UnmanagedType.BStr)] string MapName);
		[DispId(50)]
		int SetLookup([MarshalAs(UnmanagedType.BStr)] string LookupName, [MarshalAs(UnmanagedType.BStr)] string MapName);
		[DispId(51)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetAvailableLookups([MarshalAs(UnmanagedType.BStr)] string MapOrCodifierName);
		/// <summary>
		/// pTable is sent as a plain IUnknown pointer, so any COM object can be passed here and the
		/// native side decides whether to accept it.
		/// </summary>
		[DispId(52)]
		GWX_Errors Table2Map([MarshalAs(UnmanagedType.BStr)] string LoadCmd, [MarshalAs(UnmanagedType.BStr)] string Style, [MarshalAs(UnmanagedType.IUnknown)] object pTable);
		[DispId(53)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object CreateGWTable();
		[DispId(54)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object CreateGWRoute([MarshalAs(UnmanagedType.BStr)] string MapName);
		/// <summary>
		/// The result has no MarshalAs, so it comes back as a VARIANT converted to a managed object
		/// rather than as an IUnknown like its neighbours.
		/// </summary>
		[DispId(55)]
		object GetDistancePath(double Lat1, double Lon1, double Lat2, double Lon2, int ResType);
		[DispId(56)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string FindNearestAddress(double Lat, double Lon);
		[DispId(57)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object getObjectTable(int ID);
		[DispId(58)]
		void setObjectVisibility(int ID, [MarshalAs(UnmanagedType.BStr)] string visMode);
		#endregion
		[DispId(1)]
		string MapName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[DispId(5)]
		int InfoTooltip
		{
			get;
			set;
		}
		[DispId(6)]
		int MapAttached { get; }
	}


	/// <summary>
	/// Dispatch interface with three members; load and write take file names as BSTRs, and getTable
	/// returns an IUnknown-wrapped object.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("D61686E3-7BD3-11D3-B4A2-004033280B14"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
	public interface IGWGraphics
	{
		#region IGWGraphics members

		[DispId(1)]
		void load([MarshalAs(UnmanagedType.BStr)] string filename);
		[DispId(2)]
		void write([MarshalAs(UnmanagedType.BStr)] string filename);



		[DispId(3)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object getTable();

		#endregion
	}

	/// <summary>
	/// Bound by vtable, not DispId, so these three methods must keep exactly this order because
	/// each call uses the slot after the IUnknown entries; TypeLibType 0 sets no flags.
	/// </summary>
	[ComImport, Guid("BBC4DE60-D974-11d2-A72A-00C00CB08F5B"), TypeLibType((short) 0), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IGWProjection
	{
		#region IGWProjection members

		void Dev2Geo(int x, int y, out double Lat, out double Lon);
		void Geo2Dev(double Lat, double Lon, out int x, out int y);
		void Dev2GeoString(int x, int y, [MarshalAs(UnmanagedType.BStr)] out string Lat, [MarshalAs(UnmanagedType.BStr)] out string Lon);
		#endregion
	}

	/// <summary>
	/// Also bound by vtable, with the same parameter shapes as IGWProjection under other names and
	/// another IID; getting it needs its own cast, which fails if the object lacks this IID.
	/// </summary>
	[ComImport, Guid("EE91F415-4DE1-4789-9516-63DC1845617C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType((short) 0)]
	public interface IGWProjectionAcc
	{
		#region IGWProjectionAcc members
		void Dev2GeoAcc(int x, int y, out double Lat, out double Lon);
		void Geo2DevAcc(double Lat, double Lon, out int x, out int y);
		void Dev2GeoStringAcc(int x, int y, [MarshalAs(UnmanagedType.BStr)] out string Lat, [MarshalAs(UnmanagedType.BStr)] out string Lon);
		#endregion
	}

	/// <summary>
	/// Source interface that the native control calls into; because it is dispatch-only, DispIds 1
	/// to 6 decide which handler receives each call.
	/// </summary>
	[ComImport, Guid("FA7A5EB1-D402-11d2-A719-00C00CB08F5B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface _IGWControlEvents
	{
		#region _IGWControlEvents members
		/// <summary>
		/// bHandled is an out parameter, so the value a handler assigns goes back to the control
		/// when the call returns; CanContinue in RouteProgress works the same way.
		/// </summary>
		[DispId(1)]
		void MouseAction(tagGWX_MouseAction Action, int uMsg, int x, int y, out int bHandled);
		[DispId(2)]
		void SelfDraw(int hDC, int left, int top, int right, int bottom);
		[DispId(3)]
		void Select(double South, double West, double North, double East);
		[DispId(4)]
		void KeyboardAction(GWX_KeyboardAction Action, int uMsg, int KeyCode, out int bHandled);
		[DispId(5)]
		void RouteProgress(int PercentDone, out int CanContinue);
		/// <summary>
		/// All four arguments are ref, so a handler sees the control's values and any change it
		/// makes is returned to the control.
		/// </summary>
		[DispId(6)]
		void DrawCoordGrid(ref int DeltaLat, ref int DeltaLon, ref int LineColor, ref int ZOrder);
		#endregion
	}


	/// <summary>
	/// Hidden from COM and meant for managed code only; ComEventInterface maps each event to the
	/// same-named _IGWControlEvents method and names the provider type the runtime uses to connect
	/// += and -= to the control.
	/// </summary>
	[ComVisible(false), ComEventInterface(typeof(_IGWControlEvents), typeof(_IGWControlEvents_EventProvider))]
	public interface _IGWControlEvents_Event
	{	
		#region _IGWControlEvents_Event members
		event _IGWControlEvents_MouseActionEventHandler MouseAction;
		event _IGWControlEvents_SelfDrawEventHandler SelfDraw;
		event _IGWControlEvents_SelectEventHandler Select;
		event _IGWControlEvents_KeyboardActionEventHandler KeyboardAction;
		event _IGWControlEvents_RouteProgressEventHandler RouteProgress;
		event _IGWControlEvents_DrawCoordGridEventHandler DrawCoordGrid;
		#endregion
	}

	/// <summary>
	/// Each delegate must match the same-named _IGWControlEvents method, including out and ref, so
	/// that values set by a handler reach the control.
	/// </summary>
	public delegate void _IGWControlEvents_MouseActionEventHandler(tagGWX_MouseAction Action, int uMsg, int x, int y, out int bHandled);
	public delegate void _IGWControlEvents_KeyboardActionEventHandler(GWX_KeyboardAction Action, int uMsg, int KeyCode, out int bHandled);
	public delegate void _IGWControlEvents_SelectEventHandler(double South, double West, double North, double East);
	public delegate void _IGWControlEvents_RouteProgressEventHandler(int PercentDone, out int CanContinue);
	public delegate void _IGWControlEvents_DrawCoordGridEventHandler(ref int DeltaLat, ref int DeltaLon, ref int LineColor, ref int ZOrder);

	/// <summary>
	/// Declared InterfaceIsIUnknown, so the DispIds are not used for managed calls; calls go
	/// through the vtable, and the order of accessors and methods must match the native layout.
	/// </summary>
	[ComImport, Guid("84BB8F21-FB50-11d2-A754-00C00CB08F5B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FDual)]
	public interface IGWObject
	{
		#region IGWObject members
		[DispId(1)]
		int ID { [MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(2)]
		tagGWX_ObjectType Type { [MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(3)]
		string Acronym { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(4)]
		uint MetricsType { [MethodImpl(MethodImplOptions.InternalCall)] get; }

		/// <summary>
		/// Both the result and paLen are marshalled as VARIANTs (UnmanagedType.Struct on object),
		/// so their managed types depend on what the native side stores in them.
		/// </summary>
		[DispId(5)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object get_Metrics([MarshalAs(UnmanagedType.Struct)] out object paLen);
		[DispId(6)]
		object  Attributes{[MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IUnknown)] get; }

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object getLinks([MarshalAs(UnmanagedType.BStr), In] string nameDbf);
		[DispId(8)]
		int Length { [MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(9)]
		int Square { [MethodImpl(MethodImplOptions.InternalCall)] get; }
		[DispId(10)]
		object Links { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IUnknown)] get; }
		/// <summary>
		/// Each of these four int properties has a getter and a setter, taking two vtable slots in
		/// getter-then-setter order.
		/// </summary>
		[DispId(11)]
		int Visible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
		[DispId(12)]
		int Marked { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
		[DispId(13)]
		int Contoured { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
		[DispId(14)]
		int Twinkling { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
		#endregion
	}

	/// <summary>
	/// Dispatch-bound, so the mixed DispId order below (13 first, 1 among the last) has no effect
	/// on calls; only each number must match.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), Guid("EB64D84A-4BC9-463d-B8FF-69E2220A3B06"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IGWRoute
	{
		#region IGWRoute members
		[DispId(13)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPointName(double Lat, double Lon);
		[DispId(14)]
		void DeletePoints();
		[DispId(15)]
		void AddPoint(double Lat, double Lon, GWX_RoutePointType PointType, [MarshalAs(UnmanagedType.BStr)] string Name, int Index);
		[DispId(16)]
		int CalculateRoute();
		[DispId(17)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetRoute();
		[DispId(12)]
		int RoutePointsCount { get; }
		[DispId(20)]
		double OptimizePriorityRatio { get; set; }
		[DispId(19)]
		double OptimizeTimeRatio { get; set; }
		[DispId(18)]
		int Priority { get; set; }
		[DispId(8)]
		int ProgressDelay { get; set; }
		[DispId(7)]
		int ReorderPoints { get; set; }
		[DispId(6)]
		int OptimizeByTime { get; set; }

		/// <summary>
		/// A DateTime on a COM interface is marshalled as an OLE Automation DATE, which does not
		/// carry DateTimeKind.
		/// </summary>
		[DispId(5)]
		DateTime StartTime { get; set; }
		[DispId(21)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetVariants();
		[DispId(22)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetVariantsTable();
		/// <summary>
		/// The setter and getter both repeat DispId 4; their order inside the property does not
		/// matter for dispatch calls.
		/// </summary>
		[DispId(4)]
		string VehicleType
		{
			[DispId(4)]
			set;
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(4)]
			get;
		}

		[DispId(3)]
		double Weight { set; get; }
		[DispId(2)]
		double Height { set; get; }
		[DispId(1)]
		double Width { set; get; }
		[DispId(9)]
		object VehicleTypes{ [return: MarshalAs(UnmanagedType.IUnknown)] get; }

		[DispId(11)]
		int RouteDuration{ get; }

		[DispId(10)]
		int RouteLength{ get; }
		#endregion
	}
	/// <summary>
	/// Dispatch interface whose columns are addressed by integer index; IndexOf gives the index for
	/// a column name, and the Move methods return int results.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), Guid("911F84E5-1A4A-11d3-B3C9-004033280B14"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IGWTable
	{
		[DispId(1)]
		int addNew();
		[DispId(15)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string getText(int ColIndex);
		[DispId(14)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object getTable(int ColIndex);
		[DispId(13)]
		int rowCount();
		[DispId(12)]
		void sort(int ColIndex, int Asc, int Dist);
		[DispId(11)]
		int setValue(object value, int ColIndex);
		/// <summary>
		/// Takes three untyped arguments, each sent as a VARIANT, so the managed values passed must
		/// be types COM can express.
		/// </summary>
		[DispId(10)]
		int move(object first, object second, object third);
		[DispId(16)]
		void remove();
		[DispId(9)]
		int MoveNext();
		[DispId(8)]
		int moveLast();
		[DispId(7)]
		int MoveFirst();
		/// <summary>
		/// The value returns as a VARIANT converted to a managed object, and setValue takes its
		/// value the same way.
		/// </summary>
		[DispId(6)]
		object getValue(int ColIndex);
		[DispId(5)]
		int getIndex();
		[DispId(4)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string colType(int ColIndex);
		[DispId(17)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string colDescription(int ColIndex);
		[DispId(18)]
		int addColumn([MarshalAs(UnmanagedType.BStr)] string colType, [MarshalAs(UnmanagedType.BStr)] string colName, [MarshalAs(UnmanagedType.BStr)] string colDescription);
		[DispId(2)]
		int colCount();
		[DispId(3)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string colName(int ColIndex);
		[DispId(19)]
		int IndexOf([MarshalAs(UnmanagedType.BStr)] string colName);
	}

	/// <summary>
	/// Bound by vtable, so ItemCount, MoveFirst, MoveNext and Item must keep this order; Item takes
	/// no index, so the string it yields depends on the MoveFirst and MoveNext calls made before
	/// it.
	/// </summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("BD885540-EAA1-11d2-A748-00C00CB08F5B"), TypeLibType(TypeLibTypeFlags.FDual)]
	public interface IGWStringList
	{

		int ItemCount();
		int MoveFirst();
		int MoveNext();

		/// <summary>
		/// The returned BSTR is copied into a managed string and freed by the marshaller.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string Item();
	}

}
