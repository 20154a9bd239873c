/*
 * Declares the COM interfaces through which the client drives an external map component: layer
 * metadata, legends, the map window, object styles, routing, route descriptions, query results,
 * sample bitmaps and vehicles. Each interface is marked ComImport with a fixed Guid, so the
 * runtime binds it to the server's interface by that identifier and supplies every method body
 * itself, which is why each member carries InternalCall. TypeLibType 0x1040 combines the FDual and
 * FDispatchable flags, and with no InterfaceType given the interface is treated as dual:
 * early-bound calls go through the vtable in declaration order, while DispId values serve
 * late-bound IDispatch callers. No method uses PreserveSig, so a failing HRESULT from the server
 * is raised as an exception, and each declared return type is the COM retval.
 */
namespace wmclient
{
    using System.Runtime.CompilerServices;
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;


    /// <summary>
    /// Custom parameters are string name/value pairs; both sides travel as BSTRs, which the
    /// marshaler builds from .NET strings and converts back on return.
    /// </summary>
    [ComImport(), Guid("614BFB83-871D-4608-9DB1-61D25A8051F4"), TypeLibType((short) 0x1040)]
    public interface ILayerMetaData
    {
        /// <summary>
        /// Keep the members of every interface here in their current order, because the vtable slot
        /// of each comes from its position in the declaration, not from its DispId. Inserting,
        /// removing or reordering members sends early-bound calls to the wrong server function.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        string GetCustomParam([In, MarshalAs(UnmanagedType.BStr)]
        string aname);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void SetCustomParam([In, MarshalAs(UnmanagedType.BStr)]
        string aname, [In, MarshalAs(UnmanagedType.BStr)]
        string avalue);
        /// <summary>
        /// These three lookups each return a FieldMetaData interface pointer, found by field type,
        /// by alias, or by the value of one custom parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FieldMetaData GetFieldByType([In, MarshalAs(UnmanagedType.BStr)]
        string atype);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        FieldMetaData GetFieldByAlias([In, MarshalAs(UnmanagedType.BStr)]
        string aalias);
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FieldMetaData GetFieldByCustomParam([In, MarshalAs(UnmanagedType.BStr)]
        string aparam, [In, MarshalAs(UnmanagedType.BStr)]
        string avalue);
    }

    [ComImport(), Guid("88886E0A-2230-4120-8977-EE79A01A3473"), TypeLibType((short) 0x1040)]
    public interface ILegend
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Interface)]
        LegendInterval AddInterval();
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeleteInterval([In] int index);
        /// <summary>
        /// DispId 42 falls between 12 and 14 here. Only the position in the list fixes the vtable
        /// slot, so the numbering does not matter for early-bound calls, and the method must not be
        /// moved to sort the ids.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(42)]
        void SortIntervals();
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SpreadStyles();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        void Recalculate();
        /// <summary>
        /// SpecialName marks a property-style accessor, but it is declared as a plain method taking
        /// an index, so callers write get_ChartFields(i) rather than using an indexer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [SpecialName]
        ChartField get_ChartFields([In] int index);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int AddChartField([In, MarshalAs(UnmanagedType.BStr)]
        string fieldname);
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeleteChartField([In] int index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(44)]
        void RecalculateChartValue();
    }


    [ComImport(), TypeLibType((short) 0x1040), Guid("888885B0-E0A2-4443-AC8B-62838560A9AA")]
    public interface IMap
    {
        /// <summary>
        /// MapToScreen and ScreenToMap convert between map coordinates (RealPoint) and window
        /// pixels (ScreenPoint). Both points are passed as COM interface pointers, so the caller
        /// must pass objects that implement those interfaces, not plain structs.
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ScreenPoint MapToScreen([In, MarshalAs(UnmanagedType.Interface)]
        RealPoint apoi);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        RealPoint ScreenToMap([In, MarshalAs(UnmanagedType.Interface)]
        ScreenPoint apoi);
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RecenterByScreen([In] int x, [In] int y);
        /// <summary>
        /// The Optional and DefaultParameterValue attributes let C# callers pass only the table
        /// name; the marshaler then sends the declared defaults for the alias and the file.
        /// </summary>
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Layer AddLayer([In, MarshalAs(UnmanagedType.BStr)] string atable, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string aalias, [In, Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string adbfile);
        /// <summary>
        /// The index is marshaled as a VARIANT, so the CLR type of the boxed argument sets the
        /// VARIANT type: an int becomes VT_I4 and a string becomes VT_BSTR.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeleteLayer([In, MarshalAs(UnmanagedType.Struct)] object index);
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MoveLayer([In] int old_pos, [In] int new_pos);
        [DispId(0x15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Layer AddMemLayer([In, MarshalAs(UnmanagedType.BStr)] string aalias);
        /// <summary>
        /// The template is marshaled as an IDispatch pointer, not as a specific interface, so any
        /// object that exposes IDispatch can be passed. CloneLayer, in contrast, requires a Layer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Layer CreateMemLayerBy([In, MarshalAs(UnmanagedType.IDispatch)] object atemplate, [In, MarshalAs(UnmanagedType.BStr)] string aalias);
        [DispId(0x12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearSelection();
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveGeoset([In, MarshalAs(UnmanagedType.BStr)] string fpth);
        [DispId(0x11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ShowSelection([In] int flags, [In] int tr);
        [DispId(0x13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ShowFound([In] int flags, [In] int tr);
        [DispId(0x16)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        Layer CloneLayer([In, MarshalAs(UnmanagedType.Interface)] Layer atemplate, [In, MarshalAs(UnmanagedType.BStr)] string aname);
        [DispId(0x17)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomParam([In, MarshalAs(UnmanagedType.BStr)] string aname);
        [DispId(0x18)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetCustomParam([In, MarshalAs(UnmanagedType.BStr)] string aname, [In, MarshalAs(UnmanagedType.BStr)] string avalue);
        /// <summary>
        /// In a COM interface, a bool marshals as VARIANT_BOOL by default, so the server's true
        /// value (-1) arrives here as true.
        /// </summary>
        [DispId(0x19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool LayerExists([In, MarshalAs(UnmanagedType.BStr)] string aname);
        /// <summary>
        /// DispId 0xc9 is 201. The accessor takes a bool argument, so it is declared as a method
        /// rather than as a C# property.
        /// </summary>
        [DispId(0xc9)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_SelectionCount([In] bool astrict);

        /// <summary>
        /// The properties that the map plug-in reads: the layers (by number or name), their count and the window's
        /// height in pixels.
        /// </summary>
        int LayersCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        IndexedProperty<Layer> Layers { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        int Height { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    [ComImport(), TypeLibType((short) 0x1040), Guid("88882550-B391-49B0-83FA-2BBC50E0CD32")]
    public interface IObjectStyle
    {
        /// <summary>
        /// The invisible and disable arguments are ints, not bools, so callers pass integer flags.
        /// Only StyleSymbolDialog also takes the Map.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool StyleSymbolDialog([In, MarshalAs(UnmanagedType.Interface)] Map amap, [In] int ainvisible, [In] int adisable);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x2c)]
        bool StyleLineDialog([In] int ainvisible, [In] int adisable);
        [DispId(0x2d)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool StyleRegionDialog([In] int ainvisible, [In] int adisable);
        [DispId(0x2e)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool StyleTextDialog([In] int ainvisible, [In] int adisable);
        /// <summary>
        /// All six sizing and colour arguments are plain 32-bit ints. The resulting bitmap comes
        /// back as a SampleBitmap interface, and its handle is read through GetHandle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x2f)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SampleBitmap GetSampleBitmap([In] int awidth, [In] int aheight, [In] int ageo_mask, [In] int atransp_color, [In] int amarg, [In] int adrawmarg);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x30)]
        void SetBMPSymbolOrigSize();
    }

    [ComImport(), TypeLibType((short) 0x1040), Guid("6FD86C46-5132-452B-BD4E-A2D105114920")]
    public interface IRoute
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void InitializeGraph([In, MarshalAs(UnmanagedType.BStr)] string graphalias, [In, MarshalAs(UnmanagedType.Interface)] Map amap);
        /// <summary>
        /// Every point and direction is a RealPoint interface pointer. The three trailing bools are
        /// marshaled as VARIANT_BOOL, and the result comes back as a double.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        double BuildRoute([In, MarshalAs(UnmanagedType.Interface)] RealPoint astart, [In, MarshalAs(UnmanagedType.Interface)] RealPoint astart_dir, [In, MarshalAs(UnmanagedType.Interface)] RealPoint aend, [In, MarshalAs(UnmanagedType.Interface)] RealPoint aend_dir, [In] int atypes_mask, [In] bool ago_back, [In] bool abase_state, [In] bool ano_order);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double BuildTimeZone([In] double astop_tm, [In, MarshalAs(UnmanagedType.Interface)] RealPoint astart, [In, MarshalAs(UnmanagedType.Interface)] RealPoint astart_dir, [In] int atypes_mask, [In] bool ago_back, [In] bool abase_state);
        [DispId(0x15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double FindReachTime([In, MarshalAs(UnmanagedType.Interface)] RealPoint astart, [In, MarshalAs(UnmanagedType.Interface)] RealPoint astart_dir, [In] int atypes_mask, [In] bool ago_back, [In] bool abase_state);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DataRecord CreateRecord([In, MarshalAs(UnmanagedType.Interface)] DbTable atable);
        /// <summary>
        /// Points and Times are indexed read calls, not collections. Each call crosses into the
        /// server, so reading them in a loop costs one COM call per element.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RealPoint Points([In] int index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        int Times([In] int index);
        /// <summary>
        /// Intermediate points go in as point/direction pairs, like the start and end points of
        /// BuildRoute. InsertIntermediatePoint and DeleteIntermediatePoint address them by an int
        /// position.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddIntermediatePoint([In, MarshalAs(UnmanagedType.Interface)] RealPoint p, [In, MarshalAs(UnmanagedType.Interface)] RealPoint dir);
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearIntermediatePoints();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x16)]
        void InsertIntermediatePoint([In] int aindex, [In, MarshalAs(UnmanagedType.Interface)] RealPoint p, [In, MarshalAs(UnmanagedType.Interface)] RealPoint dir);
        [DispId(0x17)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeleteIntermediatePoint([In] int aindex);
        /// <summary>
        /// An arc is addressed by an id and a direction. RestoreArcSpeed takes the same pair, and
        /// RestoreArcSpeedAll takes no arguments.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int SetArcSpeed([In] int id, [In] int dir, [In] double speed);
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int RestoreArcSpeed([In] int id, [In] int dir);
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RestoreArcSpeedAll();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x12)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbCollection GetChangedArcs();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(10)]
        RouteDesc Descriptions([In] int index);
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReloadIniFile();
        /// <summary>
        /// Here the speed is an int, whereas SetArcSpeed takes a double, so a value such as 42.5
        /// must be converted by the caller before this call. DispId 0xc9 (201) is also used by
        /// members of other interfaces, which does not clash, because DispIds are scoped to their
        /// own interface.
        /// </summary>
        [DispId(0xc9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int SetArcSpeedByRoute([In, MarshalAs(UnmanagedType.Interface)] RealPoint astart, [In, MarshalAs(UnmanagedType.Interface)] RealPoint aend, [In] int aspeed);
    }

    [ComImport(), Guid("1F3D7867-5EED-42FE-989B-4999C5B2CAF8"), TypeLibType((short) 0x1040)]
    public interface IRouteDesc
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0xc9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        DataRecord CreateSymbol([In, MarshalAs(UnmanagedType.Interface)] DbTable atable);
    }

    [ComImport(), Guid("99EC339C-50A8-4AD0-98D0-09D57929648E"), TypeLibType((short) 0x1040)]
    public interface ISQLResult
    {
        /// <summary>
        /// The VARIANT result is converted to a CLR object by the runtime's standard mapping: VT_I4
        /// becomes int, VT_BSTR becomes string, VT_EMPTY becomes null and VT_NULL becomes
        /// DBNull.Value. Callers must therefore check the runtime type before casting.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        object FieldValues([In] int nrecord, [In] int nfield);
    }

    [ComImport(), TypeLibType((short) 0x1040), Guid("36476161-851A-49B9-8844-4F0DE267469F")]
    public interface ISampleBitmap
    {
        /// <summary>
        /// The handle is returned as a 32-bit unsigned integer.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        uint GetHandle();
    }

    [ComImport(), Guid("8708690F-DA49-4031-9AAA-9B78BC84D6EF"), TypeLibType((short) 0x1040)]
    public interface IVehicle
    {
        /// <summary>
        /// Field values in both directions are VARIANTs. The boxed CLR type given to SetField and
        /// SetTraceField decides the VARIANT type the server receives.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetField([In, MarshalAs(UnmanagedType.BStr)] string fieldname);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void SetField([In, MarshalAs(UnmanagedType.BStr)] string fieldname, [In, MarshalAs(UnmanagedType.Struct)] object Value);
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object GetTraceField([In, MarshalAs(UnmanagedType.BStr)] string fieldname);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void SetTraceField([In, MarshalAs(UnmanagedType.BStr)] string fieldname, [In, MarshalAs(UnmanagedType.Struct)] object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        void Update();
        /// <summary>
        /// All five values are out-only doubles, so no initial values are sent to the server; the
        /// caller just declares the variables.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPosition([Out] out double date_time, [Out] out double x, [Out] out double y, [Out] out double Angle, [Out] out double velocity);
        /// <summary>
        /// This returns the same five values as GetPosition, in the same order, with longitude and
        /// latitude in the places of x and y.
        /// </summary>
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPositionWGS([Out] out double date_time, [Out] out double longitude, [Out] out double latitude, [Out] out double Angle, [Out] out double velocity);
        /// <summary>
        /// The flag is a bool marshaled as VARIANT_BOOL. Show likewise takes an int flag together
        /// with a bool.
        /// </summary>
        [DispId(0x10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete([In] bool check_exists);
        [DispId(0x11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Show([In] int show_flag, [In] bool atrace);
    }
}
