/*
 * Exposes a creatable COM component to managed code as a class whose methods and events have no C#
 * bodies. A call such as SetMap or SearchAtPoint goes through the interop marshaler, which
 * converts the arguments (strings to BSTR, objects to interface pointers), invokes the COM member,
 * and converts any result back. Events flow the other way: handlers attached here are hooked to
 * the IWMClientXEvents source interface, and the component raises them. No managed state is kept
 * in the class; all state lives in the COM object behind the wrapper.
 */
namespace wmclient
{
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;


	/// <summary>
	/// ClassInterfaceType.None stops the runtime from generating a class interface, so members are
	/// reached through the implemented interfaces. ComImport makes the type a wrapper over the COM
	/// class named by the Guid, so constructing it creates that COM object. The ComSourceInterfaces
	/// string holds source interface names, each ended by a null character, with one more null
	/// closing the list; here it holds a single name. The TypeLibType flags mark the type as
	/// creatable and as a control.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("C37EB2D7-C445-4D25-9B81-3ACA09F9BC74")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
	[ComSourceInterfaces("wmclient.IWMClientXEvents\0\0")]
	public class WMClientXClass : IWMClientX, WMClientX, IWMClientXEvents_Event
	{
		/// <summary>
		/// Every extern InternalCall body is supplied by the runtime, which forwards the call to
		/// the COM object. A failing HRESULT surfaces as an exception, typically COMException, not
		/// as a return value, so void members like this one report failure only by throwing.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(83)]
		public virtual extern void InitializeClient();

		/// <summary>
		/// The map crosses as a COM interface pointer, so passing a Map wrapper hands over its
		/// underlying COM object, and null passes a null pointer whose handling is up to the
		/// component.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(90)]
		public virtual extern void SetMap([In][MarshalAs(UnmanagedType.Interface)] Map amap);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1)]
		public virtual extern void InvalidateMap([In] int mode);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(106)]
		public virtual extern int ClearInvalidateState();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(73)]
		public virtual extern void PrevView();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(74)]
		public virtual extern void NextView();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(75)]
		public virtual extern void ViewHistoryClear();

		/// <summary>
		/// fpth becomes a BSTR that the marshaler allocates for the call and frees afterwards, and
		/// a null string becomes a null BSTR. max_steps is passed unchanged as a 32-bit int, so any
		/// range check on it happens in the component, not here.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(69)]
		public virtual extern void SaveViewHistory([In][MarshalAs(UnmanagedType.BStr)] string fpth, [In] int max_steps);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(70)]
		public virtual extern void LoadViewHistory([In][MarshalAs(UnmanagedType.BStr)] string fpth);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(2)]
		public virtual extern bool LayersControl();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(52)]
		public virtual extern void ChangeViewDlg();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(4)]
		public virtual extern void ReadNetIniFile();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(9)]
		public virtual extern bool ConnectDialog([In] bool aactivate);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(8)]
		public virtual extern void WriteNetIniFile();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(5)]
		public virtual extern void ReadAliases();

		/// <summary>
		/// The returned BSTR is copied into a managed string and freed by the marshaler, so the
		/// caller gets an ordinary string with no cleanup to do, and a null BSTR comes back as
		/// null.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(17)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetAliases([In] int atype);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(22)]
		public virtual extern void CommitTransaction();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(23)]
		public virtual extern void RollbackTransaction();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(24)]
		public virtual extern int TransactionsCount();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(12)]
		public virtual extern bool StartEditSelected();

		/// <summary>
		/// The layer name goes in as a BSTR and the record as an interface pointer, in that order.
		/// [In] means nothing is copied back, but the component works on the same COM object as the
		/// caller, so changes it makes to the record show through that object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(57)]
		public virtual extern bool StartEditRecord([In][MarshalAs(UnmanagedType.BStr)] string alayername, [In][MarshalAs(UnmanagedType.Interface)] DataRecord db_record);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(21)]
		public virtual extern bool ShowEditInfo();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(62)]
		public virtual extern void ShowObjInfo([In][MarshalAs(UnmanagedType.BStr)] string acaption, [In][MarshalAs(UnmanagedType.Interface)] DataRecord db_record, [In] bool aedit);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(7)]
		public virtual extern void ClearObjInfo();

		/// <summary>
		/// A late-bound call through dispatch id 68 passes the four arguments in the order x, y,
		/// topobject, access_flag, all as plain values.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(68)]
		public virtual extern void SearchAtPoint([In] int x, [In] int y, [In] bool topobject, [In] int access_flag);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(67)]
		public virtual extern bool ObjectStyleDialog([In][MarshalAs(UnmanagedType.Interface)] Feature afeature);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(20)]
		public virtual extern bool EditStyleDialog();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(14)]
		public virtual extern void CancelEdit();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(15)]
		public virtual extern void SaveEdit();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(16)]
		public virtual extern void DeleteEdit();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(10)]
		public virtual extern bool StartEditEnabled([In] bool acheck);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(11)]
		public virtual extern bool InsertionEnabled();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(53)]
		public virtual extern bool LegendWinEnabled();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(63)]
		public virtual extern void UpdateMap();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(65)]
		public virtual extern void SaveMap([In] int dpi, [In] int wcm, [In] int hcm);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(66)]
		public virtual extern void PrintMap([In] int wcm, [In] int hcm);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(51)]
		public virtual extern void ShowLegendWin();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(56)]
		public virtual extern bool SetSQLVersionDlg([In][MarshalAs(UnmanagedType.BStr)] string db_path);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(76)]
		public virtual extern void NavigateDbDlg();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(80)]
		public virtual extern void SendGeosetToServer([In][MarshalAs(UnmanagedType.BStr)] string afilepath, [In][MarshalAs(UnmanagedType.BStr)] string aalias);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(77)]
		public virtual extern bool SendGeosetDlg();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(78)]
		public virtual extern void ServerReloadResources();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(79)]
		public virtual extern void ServerClearConnectionPool();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(97)]
		public virtual extern void TryReconnect();

		/// <summary>
		/// Four ints are followed by a BSTR path. wpix and hpix are passed through as given, with
		/// no check in managed code for zero or negative sizes.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(99)]
		public virtual extern void SaveMapToFile([In] int dpi, [In] int wpix, [In] int hpix, [In] int img_type, [In][MarshalAs(UnmanagedType.BStr)] string FilePath);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(100)]
		public virtual extern bool LayersControlExt([In] int ainvisible, [In] int adisable);

		/// <summary>
		/// aobject is marshaled as IDispatch: a COM wrapper passes its own dispatch pointer, while
		/// a plain managed object is exposed through a callable wrapper created by the runtime. The
		/// returned BrowWin pointer is wrapped in a runtime callable wrapper, which keeps the COM
		/// object alive until it is collected or released with Marshal.ReleaseComObject.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(101)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern BrowWin OpenBrowserFor([In][MarshalAs(UnmanagedType.IDispatch)] object aobject, [In] int aflags, [In][MarshalAs(UnmanagedType.BStr)] string aname);

		/// <summary>
		/// afile_path goes in as a BSTR and the three ints pass unchanged, and the returned BSTR
		/// arrives as a managed string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(104)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string OpenRasterLinkDlg([In][MarshalAs(UnmanagedType.BStr)] string afile_path, [In] int ahide_flags, [In] int aover_display_flag, [In] int aover_transf_type);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(105)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string OpenVectorLinkDlg([In] int ahide_flags, [In] int aover_display_flag, [In] int aover_transf_type);

		/// <summary>
		/// Dispatch id 201 stands apart from the other ids in this class, which run from 1 to 106.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(201)]
		public virtual extern void ShowParseAddressForm([In][MarshalAs(UnmanagedType.BStr)] string addr_alias, [In] int flags, [In] int show_flags);

		// The events of IWMClientXEvents_Event, which the runtime connects through the event provider.
		public virtual extern event IWMClientXEvents_OnActivateEventHandler OnActivate;
		/// <summary>
		/// A handler added to any of these events is held by the runtime's event sink while it
		/// stays attached. Removing handlers with -= before dropping the wrapper lets their targets
		/// be collected.
		/// </summary>
		public virtual extern event IWMClientXEvents_OnMouseDownEventHandler OnMouseDown;
		public virtual extern event IWMClientXEvents_OnMouseMoveEventHandler OnMouseMove;
		public virtual extern event IWMClientXEvents_OnMouseUpEventHandler OnMouseUp;
		public virtual extern event IWMClientXEvents_OnClickEventHandler OnClick;
		public virtual extern event IWMClientXEvents_OnDblClickEventHandler OnDblClick;
		public virtual extern event IWMClientXEvents_OnKeyDownEventHandler OnKeyDown;
		public virtual extern event IWMClientXEvents_OnKeyUpEventHandler OnKeyUp;
		public virtual extern event IWMClientXEvents_OnKeyPressEventHandler OnKeyPress;
		public virtual extern event IWMClientXEvents_OnCustomToolDownEventHandler OnCustomToolDown;
		public virtual extern event IWMClientXEvents_OnCustomToolMoveEventHandler OnCustomToolMove;
		public virtual extern event IWMClientXEvents_OnCustomToolUpEventHandler OnCustomToolUp;
		public virtual extern event IWMClientXEvents_BeforeInvalidateEventHandler BeforeInvalidate;
		public virtual extern event IWMClientXEvents_OnInvalidateEventHandler OnInvalidate;
		public virtual extern event IWMClientXEvents_OnViewChangeEventHandler OnViewChange;
		public virtual extern event IWMClientXEvents_OnSelectionChangeEventHandler OnSelectionChange;
		public virtual extern event IWMClientXEvents_OnStartEditEventHandler OnStartEdit;
		public virtual extern event IWMClientXEvents_OnStopEditEventHandler OnStopEdit;
		public virtual extern event IWMClientXEvents_OnUserDrawEventHandler OnUserDraw;
		public virtual extern event IWMClientXEvents_OnInfToolEventHandler OnInfTool;
		public virtual extern event IWMClientXEvents_OnCalcLengthEventHandler OnCalcLength;
		public virtual extern event IWMClientXEvents_OnSelectToolEventHandler OnSelectTool;
		public virtual extern event IWMClientXEvents_OnCustomToolDownExEventHandler OnCustomToolDownEx;
		public virtual extern event IWMClientXEvents_OnCustomToolMoveExEventHandler OnCustomToolMoveEx;
		public virtual extern event IWMClientXEvents_OnCustomToolUpExEventHandler OnCustomToolUpEx;
		public virtual extern event IWMClientXEvents_BeforeHintEventHandler BeforeHint;
		public virtual extern event IWMClientXEvents_AfterHintEventHandler AfterHint;
		public virtual extern event IWMClientXEvents_OnClearHintEventHandler OnClearHint;
		public virtual extern event IWMClientXEvents_OnNetErrorEventHandler OnNetError;
		public virtual extern event IWMClientXEvents_OnClientTimeOutEventHandler OnClientTimeOut;
	}
}
