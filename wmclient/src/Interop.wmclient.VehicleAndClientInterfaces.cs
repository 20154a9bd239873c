/*
 * Declares managed views of three native COM interfaces so .NET code can call into the wmclient
 * library without writing any method bodies. Every member is an InternalCall stub that the runtime
 * binds to a native method: late-bound callers reach it by its DispId, and early-bound callers
 * reach it by its position in the declaration. Objects pass between the interfaces as COM
 * interface pointers. IVehicleEngine.AddLayer and GetLayer return VehicleLayer objects, the
 * IVehicleLayer lookups return Vehicle objects and accept DataRecord objects, and IWMClientX
 * accepts Map, DataRecord and Feature objects. Nothing is stored on the managed side, so all state
 * lives in the native objects behind the runtime callable wrappers.
 */
namespace wmclient
{
    /// <summary>
    /// Engine-level interface for creating, fetching and redrawing layers. The Guid is the IID the
    /// runtime sends to QueryInterface when a wrapper is cast to this type, so it must match the
    /// native IID exactly or the cast throws InvalidCastException. No InterfaceTypeAttribute is
    /// given, so the interface is treated as dual. Early-bound calls therefore go through vtable
    /// slots taken in declaration order, and moving, inserting or removing a member shifts every
    /// later slot.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [global::System.Runtime.InteropServices.GuidAttribute("8AD4FD77-9911-4EA0-A2A6-17B7AE5154EE")]
    public interface IVehicleEngine
    {

        /// <summary>
        /// All four strings are copied into freshly allocated BSTRs that are released after the
        /// call, and a null string is passed as a null BSTR. The returned interface pointer is
        /// wrapped as VehicleLayer, so later calls on that object go back to the same native
        /// instance. A failing HRESULT surfaces as a COMException instead of a null result.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        wmclient.VehicleLayer AddLayer([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string avehicle_layer, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string atrace_layer, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string atype_fld, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string astate_fld);

        /// <summary>
        /// The ind value is passed as a plain 32-bit int with no bounds check on this side, so the
        /// native method alone decides which indexes are valid. A null interface pointer comes back
        /// as a null reference. An error HRESULT is raised as an exception instead.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        wmclient.VehicleLayer GetLayer([global::System.Runtime.InteropServices.InAttribute()] int ind);

        /// <summary>
        /// Takes no arguments and returns nothing, so a failure reported by the native method can
        /// only show up as an exception thrown from the HRESULT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        void ShowCaptured();

        /// <summary>
        /// ashowflag is passed through unchanged as an int. The values it accepts are set by the
        /// native implementation, not checked here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(9)]
        void ShowSelection([global::System.Runtime.InteropServices.InAttribute()] int ashowflag);

        /// <summary>
        /// DispIds 1, 3, 8, 9 and 10 leave gaps, which is fine because dispatch ids only need to be
        /// unique within one interface. Any new member must pick an id not already used here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(10)]
        void Invalidate();
    }

    /// <summary>
    /// Per-layer interface covering vehicle positions, traces, selection, visibility and field
    /// updates. Its DispIds are listed out of numeric order. Late binding does not care, since it
    /// looks members up by id, but the vtable follows this declaration order, so the order of
    /// members here, not the ids, must stay as the native interface defines it.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("B9EF3E0D-6A27-4273-B7EF-8F5E4D0951C6")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface IVehicleLayer
    {

        /// <summary>
        /// A void method with no arguments. Its only observable failure is an exception from the
        /// HRESULT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(29)]
        void ClearCurrentTime();

        /// <summary>
        /// Each value crosses by value as a native int or double, and the bool result is converted
        /// from a COM VARIANT_BOOL. The same id paired with SetVehicleWGS, and the x/y pair versus
        /// the longitude/latitude pair, is the only difference between the two calls at this level.
        /// Which coordinate system x and y use is decided natively.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        bool SetVehicle([global::System.Runtime.InteropServices.InAttribute()] int id, [global::System.Runtime.InteropServices.InAttribute()] double date_time, [global::System.Runtime.InteropServices.InAttribute()] double x, [global::System.Runtime.InteropServices.InAttribute()] double y, [global::System.Runtime.InteropServices.InAttribute()] double Angle, [global::System.Runtime.InteropServices.InAttribute()] double velocity, [global::System.Runtime.InteropServices.InAttribute()] int astate);

        /// <summary>
        /// The parameter order is longitude first and latitude second, so a caller holding
        /// latitude-then-longitude values must swap them when calling. Everything else is marshaled
        /// exactly as in SetVehicle.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        bool SetVehicleWGS([global::System.Runtime.InteropServices.InAttribute()] int id, [global::System.Runtime.InteropServices.InAttribute()] double date_time, [global::System.Runtime.InteropServices.InAttribute()] double longitude, [global::System.Runtime.InteropServices.InAttribute()] double latitude, [global::System.Runtime.InteropServices.InAttribute()] double Angle, [global::System.Runtime.InteropServices.InAttribute()] double velocity, [global::System.Runtime.InteropServices.InAttribute()] int astate);

        /// <summary>
        /// pts is passed by reference as a pointer to a double, marked both In and Out, so the
        /// native side may read and write through it. To pass several values, a caller passes the
        /// first element of a double array by ref. The runtime pins the array for the call, so the
        /// elements after it are reachable from that address. npts is the count the native side is
        /// told. How many doubles make one point is not fixed on this side.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(26)]
        bool AddToTrace([global::System.Runtime.InteropServices.InAttribute()] int id, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] ref double pts, [global::System.Runtime.InteropServices.InAttribute()] int npts);

        /// <summary>
        /// Uses the same pointer-plus-count contract as AddToTrace, including the pinning of an
        /// array passed by its first element. The pts values are given in the longitude/latitude
        /// form that the WGS suffix also marks on SetVehicleWGS.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(27)]
        bool AddToTraceWGS([global::System.Runtime.InteropServices.InAttribute()] int id, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] ref double pts, [global::System.Runtime.InteropServices.InAttribute()] int npts);

        /// <summary>
        /// Looks a vehicle up by the same int id passed to SetVehicle. A null interface pointer
        /// from the native side arrives as a null reference, so callers should test the result
        /// before use.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        wmclient.Vehicle VehicleById([global::System.Runtime.InteropServices.InAttribute()] int id);

        /// <summary>
        /// Takes a position index rather than an id, unlike VehicleById. Iterating with it needs a
        /// count from the native side, since this interface exposes no count member.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        wmclient.Vehicle Vehicles([global::System.Runtime.InteropServices.InAttribute()] int ind);

        /// <summary>
        /// Index-based access to the current selection. Any range on ind is enforced natively, and
        /// a null pointer result comes back as null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(13)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        wmclient.Vehicle Selection([global::System.Runtime.InteropServices.InAttribute()] int ind);

        /// <summary>
        /// Takes no arguments. Presumably pairs with SelectInterval, and each call crosses into
        /// native code only once.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(14)]
        void ClearSelection();

        /// <summary>
        /// min_id and max_id are passed as two independent ints. Whether the bounds are inclusive,
        /// and what happens when min_id exceeds max_id, is decided by the native method.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(15)]
        void SelectInterval([global::System.Runtime.InteropServices.InAttribute()] int min_id, [global::System.Runtime.InteropServices.InAttribute()] int max_id);

        /// <summary>
        /// The trace counterpart of Selection. It uses a separate selection set reached through its
        /// own DispId (17 versus 13), with the same null-result behavior.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(17)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        wmclient.Vehicle TraceSelection([global::System.Runtime.InteropServices.InAttribute()] int ind);

        /// <summary>
        /// The trace counterpart of ClearSelection, with DispId 18 against 14. It is a void,
        /// argument-free call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(18)]
        void TraceClearSelection();

        /// <summary>
        /// Mirrors SelectInterval for traces. The two int bounds cross unchanged, and their
        /// interpretation is left to the native side.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(19)]
        void TraceSelectInterval([global::System.Runtime.InteropServices.InAttribute()] int min_id, [global::System.Runtime.InteropServices.InAttribute()] int max_id);

        /// <summary>
        /// atrace is a managed bool, which COM interop passes as a VARIANT_BOOL by default, so true
        /// becomes -1 and false becomes 0 on the native side. show_flag crosses as a plain int.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(23)]
        void Show([global::System.Runtime.InteropServices.InAttribute()] int id, [global::System.Runtime.InteropServices.InAttribute()] int show_flag, [global::System.Runtime.InteropServices.InAttribute()] bool atrace);

        /// <summary>
        /// Removes by id range instead of by index. Like the other interval calls, it validates
        /// nothing on the managed side.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(20)]
        void DeleteInterval([global::System.Runtime.InteropServices.InAttribute()] int min_id, [global::System.Runtime.InteropServices.InAttribute()] int max_id);

        /// <summary>
        /// Takes no arguments. It is the layer-wide counterpart of DeleteInterval and is declared
        /// after it, which fixes its vtable slot.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(21)]
        void Clear();

        /// <summary>
        /// Value is marshaled as a VARIANT, so any boxed primitive or string is converted to the
        /// matching VARIANT type, and null becomes VT_EMPTY. fieldname crosses as a BSTR. Whether
        /// the field exists and whether the value's type fits it are checked natively, with any
        /// failure surfacing as an exception.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        void SetFieldInterval([global::System.Runtime.InteropServices.InAttribute()] int min_id, [global::System.Runtime.InteropServices.InAttribute()] int max_id, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string fieldname, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        /// <summary>
        /// Marshals exactly like SetFieldInterval, so the same VARIANT rules for Value and BSTR
        /// rules for fieldname apply. It differs only in the DispId and vtable slot used to reach
        /// the native method.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(9)]
        void SetTraceFieldInterval([global::System.Runtime.InteropServices.InAttribute()] int min_id, [global::System.Runtime.InteropServices.InAttribute()] int max_id, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string fieldname, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        /// <summary>
        /// The bool Value crosses as a VARIANT_BOOL. The call applies to the whole layer at once,
        /// with no id range.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(10)]
        void SetHideAll([global::System.Runtime.InteropServices.InAttribute()] bool Value);

        /// <summary>
        /// Same marshaling as SetHideAll. It is a separate entry point with its own DispId 11.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(11)]
        void SetCapturedAll([global::System.Runtime.InteropServices.InAttribute()] bool Value);

        /// <summary>
        /// rec is passed as an interface pointer taken from the DataRecord wrapper, so it must be
        /// an object obtained from the native library and not a plain managed instance. The result
        /// is wrapped as a Vehicle, or is null if the native side returns no pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        wmclient.Vehicle VehicleByRecord([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] wmclient.DataRecord rec);

        /// <summary>
        /// The trace-record variant of VehicleByRecord. It takes the same DataRecord interface
        /// argument and has the same null-result behavior, but reaches a different native method
        /// through DispId 7.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        wmclient.Vehicle VehicleByTraceRecord([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] wmclient.DataRecord rec);

        /// <summary>
        /// Takes only an id and returns a VARIANT_BOOL converted to bool, so callers can test an id
        /// before calling VehicleById.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(30)]
        bool CheckVehicle([global::System.Runtime.InteropServices.InAttribute()] int id);
    }

    /// <summary>
    /// Client-level interface covering map setup, view history, network settings, transactions,
    /// editing, dialogs, export, printing and server operations. Like the other two interfaces, it
    /// is cast by its Guid and called through vtable slots in declaration order. Its DispIds run
    /// from 1 to 201 with gaps, and each is used only once here.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("435EDC4A-228D-469A-8298-017C08284A9B")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface IWMClientX
    {

        /// <summary>
        /// A void, argument-free entry point. Any failure during the native initialization comes
        /// back as an exception from the HRESULT.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(83)]
        void InitializeClient();

        /// <summary>
        /// amap is passed as a raw interface pointer taken from the Map wrapper. The native side
        /// receives its own reference to that object, so the managed wrapper may be released
        /// afterwards without the call being undone on this side.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(90)]
        void SetMap([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] wmclient.Map amap);

        /// <summary>
        /// mode is passed as an int with no range check here. Its meaning is defined by the native
        /// implementation.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        void InvalidateMap([global::System.Runtime.InteropServices.InAttribute()] int mode);

        /// <summary>
        /// The int result is the method's retval out parameter. A failing HRESULT throws rather
        /// than returning a sentinel.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(106)]
        int ClearInvalidateState();

        /// <summary>
        /// PrevView and NextView take no arguments, so the position they move within the history is
        /// kept entirely on the native side.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(73)]
        void PrevView();

        /// <summary>
        /// The counterpart of PrevView and shares its native history state. It is declared right
        /// after PrevView, which gives it the next vtable slot.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(74)]
        void NextView();

        /// <summary>
        /// Takes no arguments and is a void call. After it runs, PrevView and NextView work on
        /// whatever history the native side keeps.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(75)]
        void ViewHistoryClear();

        /// <summary>
        /// fpth is copied into a BSTR for the duration of the call. max_steps crosses as an int and
        /// the native method applies it, with no check on this side.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(69)]
        void SaveViewHistory([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string fpth, [global::System.Runtime.InteropServices.InAttribute()] int max_steps);

        /// <summary>
        /// Takes only the path as a BSTR. A missing or unreadable file is reported through the
        /// HRESULT, which surfaces as an exception.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(70)]
        void LoadViewHistory([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string fpth);

        /// <summary>
        /// The VARIANT_BOOL result is converted to a managed bool. Any dialog or window it opens
        /// runs inside the native call, so the call returns only when the native method does.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        bool LayersControl();

        /// <summary>
        /// A void dialog call with no arguments. It runs synchronously on the calling thread until
        /// the native method returns.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(52)]
        void ChangeViewDlg();

        /// <summary>
        /// ReadNetIniFile and WriteNetIniFile take no path, so the file they use is chosen
        /// natively.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        void ReadNetIniFile();

        /// <summary>
        /// aactivate and the result both cross as VARIANT_BOOL, each converted to and from a
        /// managed bool.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(9)]
        bool ConnectDialog([global::System.Runtime.InteropServices.InAttribute()] bool aactivate);

        /// <summary>
        /// The write counterpart of ReadNetIniFile. Despite their pairing, it sits at DispId 8 and
        /// is declared later, so its vtable slot comes after ConnectDialog.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        void WriteNetIniFile();

        /// <summary>
        /// Takes no arguments. GetAliases below is the only member here that returns alias data.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        void ReadAliases();

        /// <summary>
        /// The returned BSTR is copied into a managed string and then freed by the runtime, and a
        /// null BSTR becomes null. atype selects the set, and its accepted values are defined
        /// natively.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(17)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetAliases([global::System.Runtime.InteropServices.InAttribute()] int atype);

        /// <summary>
        /// CommitTransaction, RollbackTransaction and TransactionsCount share transaction state
        /// that lives only in the native object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(22)]
        void CommitTransaction();

        /// <summary>
        /// Carries no arguments, so what gets rolled back depends entirely on the native
        /// transaction state. An error comes back as an exception.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(23)]
        void RollbackTransaction();

        /// <summary>
        /// The count is returned as the retval int. A caller can read it before and after Commit or
        /// Rollback to see their effect.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(24)]
        int TransactionsCount();

        /// <summary>
        /// Returns a VARIANT_BOOL mapped to bool. The selection it works from is native state, not
        /// an argument.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(12)]
        bool StartEditSelected();

        /// <summary>
        /// alayername is marshaled as a BSTR and db_record as a DataRecord interface pointer. Both
        /// are inputs only, and the bool result reports the native outcome.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(57)]
        bool StartEditRecord([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string alayername, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] wmclient.DataRecord db_record);

        /// <summary>
        /// Takes no arguments, and its bool result comes from a VARIANT_BOOL. Any edit it reports
        /// on is held in native state.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(21)]
        bool ShowEditInfo();

        /// <summary>
        /// acaption crosses as a BSTR, db_record as an interface pointer, and aedit as a
        /// VARIANT_BOOL. The method returns nothing, so its outcome is visible only through native
        /// state or an exception.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(62)]
        void ShowObjInfo([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string acaption, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] wmclient.DataRecord db_record, [global::System.Runtime.InteropServices.InAttribute()] bool aedit);

        /// <summary>
        /// The argument-free counterpart of ShowObjInfo.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        void ClearObjInfo();

        /// <summary>
        /// x and y are ints, unlike the double coordinates used by IVehicleLayer. topobject crosses
        /// as a VARIANT_BOOL and access_flag as a plain int. Results are not returned through this
        /// call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(68)]
        void SearchAtPoint([global::System.Runtime.InteropServices.InAttribute()] int x, [global::System.Runtime.InteropServices.InAttribute()] int y, [global::System.Runtime.InteropServices.InAttribute()] bool topobject, [global::System.Runtime.InteropServices.InAttribute()] int access_flag);

        /// <summary>
        /// afeature must be a native Feature object, since only its interface pointer crosses. The
        /// bool result comes from a VARIANT_BOOL.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(67)]
        bool ObjectStyleDialog([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] wmclient.Feature afeature);

        /// <summary>
        /// Takes no arguments, unlike ObjectStyleDialog, so it works from whatever edit is
        /// currently active on the native side.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(20)]
        bool EditStyleDialog();

        /// <summary>
        /// CancelEdit, SaveEdit and DeleteEdit occupy consecutive DispIds 14 to 16 and consecutive
        /// vtable slots, and all act on the edit begun by a StartEdit call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(14)]
        void CancelEdit();

        /// <summary>
        /// Carries no arguments. A save rejected by the native side shows up as an exception, not a
        /// return value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(15)]
        void SaveEdit();

        /// <summary>
        /// A void, argument-free call like CancelEdit and SaveEdit. It finishes the same native
        /// edit state.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(16)]
        void DeleteEdit();

        /// <summary>
        /// acheck crosses as a VARIANT_BOOL and the result comes back as one. Both are converted to
        /// and from managed bool.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(10)]
        bool StartEditEnabled([global::System.Runtime.InteropServices.InAttribute()] bool acheck);

        /// <summary>
        /// The result comes from a VARIANT_BOOL. No arguments are passed, so it reflects native
        /// state only.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(11)]
        bool InsertionEnabled();

        /// <summary>
        /// A query with no arguments and a bool result. The companion ShowLegendWin sits at DispId
        /// 51 next to this one's 53.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(53)]
        bool LegendWinEnabled();

        /// <summary>
        /// A void call with no arguments. Compare InvalidateMap, which takes a mode int.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(63)]
        void UpdateMap();

        /// <summary>
        /// All three sizes cross as ints, with no check on this side. Unlike SaveMapToFile, no file
        /// path is passed here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(65)]
        void SaveMap([global::System.Runtime.InteropServices.InAttribute()] int dpi, [global::System.Runtime.InteropServices.InAttribute()] int wcm, [global::System.Runtime.InteropServices.InAttribute()] int hcm);

        /// <summary>
        /// Takes only width and height ints. The runtime adds no defaults or checks.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(66)]
        void PrintMap([global::System.Runtime.InteropServices.InAttribute()] int wcm, [global::System.Runtime.InteropServices.InAttribute()] int hcm);

        /// <summary>
        /// A void call with no arguments.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(51)]
        void ShowLegendWin();

        /// <summary>
        /// db_path is copied into a BSTR, and the bool result comes back from a VARIANT_BOOL.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(56)]
        bool SetSQLVersionDlg([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string db_path);

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(76)]
        void NavigateDbDlg();

        /// <summary>
        /// Both strings are copied into BSTRs that the runtime frees after the call, and a null
        /// string passes a null BSTR. Failures appear only as exceptions, since the method returns
        /// nothing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(80)]
        void SendGeosetToServer([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string afilepath, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string aalias);

        /// <summary>
        /// The dialog form of SendGeosetToServer. It takes no arguments and returns a VARIANT_BOOL
        /// mapped to bool.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(77)]
        bool SendGeosetDlg();

        /// <summary>
        /// ServerReloadResources, ServerClearConnectionPool and TryReconnect are void,
        /// argument-free calls, so a failed server operation can surface only as an exception.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(78)]
        void ServerReloadResources();

        /// <summary>
        /// A void call with no arguments. It sits between ServerReloadResources and TryReconnect in
        /// the vtable.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(79)]
        void ServerClearConnectionPool();

        /// <summary>
        /// Takes no arguments. If reconnecting fails, the native HRESULT becomes a managed
        /// exception.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(97)]
        void TryReconnect();

        /// <summary>
        /// dpi, wpix, hpix and img_type are passed as plain ints, and FilePath as a BSTR. The
        /// accepted img_type values and the file handling are defined natively.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(99)]
        void SaveMapToFile([global::System.Runtime.InteropServices.InAttribute()] int dpi, [global::System.Runtime.InteropServices.InAttribute()] int wpix, [global::System.Runtime.InteropServices.InAttribute()] int hpix, [global::System.Runtime.InteropServices.InAttribute()] int img_type, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FilePath);

        /// <summary>
        /// ainvisible and adisable are ints, not bools. The result is a VARIANT_BOOL converted to
        /// bool.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(100)]
        bool LayersControlExt([global::System.Runtime.InteropServices.InAttribute()] int ainvisible, [global::System.Runtime.InteropServices.InAttribute()] int adisable);

        /// <summary>
        /// aobject is marshaled as an IDispatch pointer, so the object passed must expose
        /// IDispatch, either as a native object or as a COM-visible managed one. The returned
        /// pointer is wrapped as BrowWin, or is null if the native side returns none.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(101)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        wmclient.BrowWin OpenBrowserFor([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)] object aobject, [global::System.Runtime.InteropServices.InAttribute()] int aflags, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string aname);

        /// <summary>
        /// The result is a BSTR copied into a managed string and freed. The three trailing ints
        /// pass unchanged, with their meanings defined natively.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(104)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string OpenRasterLinkDlg([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string afile_path, [global::System.Runtime.InteropServices.InAttribute()] int ahide_flags, [global::System.Runtime.InteropServices.InAttribute()] int aover_display_flag, [global::System.Runtime.InteropServices.InAttribute()] int aover_transf_type);

        /// <summary>
        /// Same marshaling as OpenRasterLinkDlg except that it takes no path argument. The returned
        /// BSTR becomes a managed string, or null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(105)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string OpenVectorLinkDlg([global::System.Runtime.InteropServices.InAttribute()] int ahide_flags, [global::System.Runtime.InteropServices.InAttribute()] int aover_display_flag, [global::System.Runtime.InteropServices.InAttribute()] int aover_transf_type);

        /// <summary>
        /// Both int flags pass unchanged, and addr_alias crosses as a BSTR. DispId 201 is the
        /// highest id in this interface, but the method's vtable slot comes from its place at the
        /// end of the declaration.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(201)]
        void ShowParseAddressForm([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string addr_alias, [global::System.Runtime.InteropServices.InAttribute()] int flags, [global::System.Runtime.InteropServices.InAttribute()] int show_flags);
    }
}
