/*
 * Declares the COM interop surface for a geographic table, its records and fields, map features,
 * address parsing, point binding and a browse window, plus two enumerations. Nothing here has a
 * managed body: every extern member is InternalCall, so the runtime forwards each call to the
 * underlying COM object. Strings cross as BSTRs, interface-typed arguments as COM interface
 * pointers, and object arguments as VARIANTs or IDispatch pointers as each MarshalAs states. The
 * types hand each other out: the table creates cursors, collections and records, a record exposes
 * its feature, and a feature measures itself against other features and collections.
 */
namespace wmclient
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The CoClass DbTableClass.
    /// </summary>
    [ComImport, Guid("88883B29-7284-45D0-BBA5-0D77B08149F6"), ClassInterface(ClassInterfaceType.None)]
    public class DbTableClass : IDbTable, DbTable, IObjectAccess
    {
        /// <summary>
        /// Calls on this class run no managed code; the runtime passes them to the COM object
        /// behind the class GUID. Because no member uses PreserveSig, a failing HRESULT arrives as
        /// a thrown exception instead of a return value. GeoToMap takes a RealPoint interface and
        /// returns another RealPoint interface; no conversion happens on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1f)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RealPoint GeoToMap([In, MarshalAs(UnmanagedType.Interface)] RealPoint LongLat);
        /// <summary>
        /// Takes and returns RealPoint interfaces in the opposite direction to GeoToMap, so a round
        /// trip needs two COM calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x20)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RealPoint MapToGeo([In, MarshalAs(UnmanagedType.Interface)] RealPoint xy);
        /// <summary>
        /// Has the same point-in, point-out shape as the two methods above, with WGSToLocal and
        /// LocalToWGS forming the second conversion pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x21)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RealPoint WGSToLocal([In, MarshalAs(UnmanagedType.Interface)] RealPoint LongLat);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x22)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RealPoint LocalToWGS([In, MarshalAs(UnmanagedType.Interface)] RealPoint LongLat);
        /// <summary>
        /// The name is sent as a BSTR. The int comes straight from the COM side, and no managed
        /// check is applied to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x17)]
        public virtual extern int FieldPosByName([In, MarshalAs(UnmanagedType.BStr)] string fld_name);
        /// <summary>
        /// Takes no arguments and returns the DataField interface the COM side creates.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x18)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DataField AddField();
        /// <summary>
        /// A bool parameter without MarshalAs crosses a COM call as a VARIANT_BOOL, so by_word
        /// reaches the COM side as -1 or 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12)]
        public virtual extern void CreateIndex([In, MarshalAs(UnmanagedType.BStr)] string fld_name, [In] bool by_word);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x13)]
        public virtual extern void DropIndex([In, MarshalAs(UnmanagedType.BStr)] string fld_name);
        /// <summary>
        /// CreateCursor takes no argument. CreateWinCursor below differs only in passing a
        /// RealBound interface pointer as its window.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DbCursor CreateCursor();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DbCursor CreateWinCursor([In, MarshalAs(UnmanagedType.Interface)] RealBound rect);
        /// <summary>
        /// Searches by a point interface and a radius. SearchByRadiusXY below takes the same search
        /// as three plain doubles, so callers holding raw coordinates need no RealPoint.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DbCollection SearchByRadius([In, MarshalAs(UnmanagedType.Interface)] RealPoint real_point, [In] double r);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DbCollection SearchByRadiusXY([In] double x, [In] double y, [In] double r);
        /// <summary>
        /// Optional and DefaultParameterValue are compiled into each call site. A call such as
        /// NearestObjects(p) therefore sends max_objects = 1 and max_dist = 0.0, and changing a
        /// default here has no effect until callers are recompiled.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DbCollection NearestObjects([In, MarshalAs(UnmanagedType.Interface)] RealPoint real_point, [Optional, DefaultParameterValue(1), In] int max_objects, [Optional, DefaultParameterValue(0.0), In] double max_dist);
        /// <summary>
        /// The geo_type value crosses as the plain integer of FeatureType. For example,
        /// ftPolyFeature is sent as 4.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DataRecord CreateRecord([In] FeatureType geo_type);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DbCollection CreateEmptyCollection();
        /// <summary>
        /// Both the file path and the character set name are sent as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        public virtual extern void ExportToFile([In, MarshalAs(UnmanagedType.BStr)] string afilepth, [In, MarshalAs(UnmanagedType.BStr)] string mifcharset);
        /// <summary>
        /// Six arguments in a fixed order. The two ints pass through unchanged, and aoverride
        /// crosses as a VARIANT_BOOL like every other unmarshaled bool in this file.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
        public virtual extern void LoadToSQL([In, MarshalAs(UnmanagedType.Interface)] Database asqldb, [In, MarshalAs(UnmanagedType.BStr)] string atabname, [In, MarshalAs(UnmanagedType.BStr)] string ascheme, [In] int index_lev, [In] int aflags, [In] bool aoverride);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(15)]
        public virtual extern bool LoadToSQLDlg();
        /// <summary>
        /// Returns a DbTable interface. The acopydata flag is the only input besides the new name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DbTable Clone([In, MarshalAs(UnmanagedType.BStr)] string anewname, [In] bool acopydata);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x15)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DbTable CloneDlg([In, MarshalAs(UnmanagedType.BStr)] string anewname);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x16)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DbTable ModifyDlg();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x19)]
        public virtual extern void Update();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)]
        public virtual extern void Drop();
        /// <summary>
        /// The records argument is marshaled as an IDispatch pointer, so whatever object is given
        /// reaches the COM side only through late-bound dispatch. UpdateRecords and DeleteRecords
        /// below use the same shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1a)]
        public virtual extern void InsertRecords([In, MarshalAs(UnmanagedType.IDispatch)] object records);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1b)]
        public virtual extern void UpdateRecords([In, MarshalAs(UnmanagedType.IDispatch)] object records);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1c)]
        public virtual extern void DeleteRecords([In, MarshalAs(UnmanagedType.IDispatch)] object records);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1d)]
        public virtual extern void ClearMemData();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x23)]
        public virtual extern void RefreshStatistic();

        /// <summary>
        /// Read-only property with no setter. Each read is a fresh call to the COM object.
        /// </summary>
        public virtual extern RealBound Bounds { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// The CoClass FeatureClass.
    /// </summary>
    [ComImport, Guid("888878AA-4CCB-4649-ABED-BD770D6DA63B"), ClassInterface(ClassInterfaceType.None)]
    public class FeatureClass : IFeature, Feature, IObjectAccess
    {
        /// <summary>
        /// Like DbTableClass, this class only forwards calls to its COM object, which it reaches
        /// through IFeature, Feature and IObjectAccess.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        public virtual extern void Validate();
        /// <summary>
        /// Shares DispId 8 with set_Nodes. Together they are the getter and setter of a single
        /// indexed COM property, written as methods because C# cannot declare properties that take
        /// arguments. A node is addressed by part number first, then node number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern RealPoint get_Nodes([In] int npart, [In] int nnode);
        /// <summary>
        /// The new value comes after the two index arguments, following the COM property-put rule
        /// that the value is the last parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        public virtual extern void set_Nodes([In] int npart, [In] int nnode, [In, MarshalAs(UnmanagedType.Interface)] RealPoint Value);
        /// <summary>
        /// Both the point and the direction are passed as RealPoint interfaces, and the double
        /// result comes from the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        public virtual extern double Distance([In, MarshalAs(UnmanagedType.Interface)] RealPoint real_point, [In, MarshalAs(UnmanagedType.Interface)] RealPoint direction);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
        public virtual extern bool Contains([In, MarshalAs(UnmanagedType.Interface)] RealPoint real_point);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        public virtual extern void AddPart([In] int increment);
        /// <summary>
        /// If increment is omitted, 1 is sent, because the default is compiled into the caller.
        /// AddPart above has no such default, so its increment must always be given.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(15)]
        public virtual extern void AddNode([In] int npart, [Optional, DefaultParameterValue(1), In] int increment);
        /// <summary>
        /// Uses the same (npart, nnode) addressing as get_Nodes and set_Nodes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
        public virtual extern void DeleteNode([In] int npart, [In] int nnode);
        /// <summary>
        /// DistanceToFeature takes a single Feature, and DistanceToCollection below takes a whole
        /// DbCollection such as one returned by the table's search methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)]
        public virtual extern double DistanceToFeature([In, MarshalAs(UnmanagedType.Interface)] Feature obj);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12)]
        public virtual extern double DistanceToCollection([In, MarshalAs(UnmanagedType.Interface)] DbCollection acollect);
        /// <summary>
        /// Shares DispId 1 with set_AllNodes as the two halves of one indexed property. The nodes
        /// of a part come back as a VARIANT unwrapped to object, and callers must cast the result
        /// to whatever type the COM side stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_AllNodes([In] int npart);
        /// <summary>
        /// The value is wrapped into a VARIANT, so the element type the caller supplies decides
        /// what the COM side receives.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        public virtual extern void set_AllNodes([In] int npart, [In, MarshalAs(UnmanagedType.Struct)] object Value);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x15)]
        public virtual extern void CalcTextRect([In, MarshalAs(UnmanagedType.Interface)] RealPoint aleft_top, [In] double amap_scale);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x16)]
        public virtual extern bool TextObjEditDialog([In, MarshalAs(UnmanagedType.Interface)] Map amap);

        /// <summary>
        /// Center and Bounds are read-only and are fetched from the COM object on every access.
        /// </summary>
        public virtual extern RealPoint Center { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern RealBound Bounds { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// The CoClass FieldMetaDataClass.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("D603BA56-82C8-4A4F-BF7C-8CDDF64C14F7"), ClassInterface(ClassInterfaceType.None)]
    public class FieldMetaDataClass : IFieldMetaData, FieldMetaData
    {
        /// <summary>
        /// FCanCreate marks this coclass as creatable in the type library, unlike DbTableClass and
        /// FeatureClass above. Custom parameters are read and written as name/value string pairs
        /// through GetCustomParam and SetCustomParam.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCustomParam([In, MarshalAs(UnmanagedType.BStr)] string aname);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        public virtual extern void SetCustomParam([In, MarshalAs(UnmanagedType.BStr)] string aname, [In, MarshalAs(UnmanagedType.BStr)] string avalue);
    }

    /// <summary>
    /// The interface IAddress.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("06EA893C-9C8C-45F8-ADDD-24FF06FF771D"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IAddress
    {
        /// <summary>
        /// On an imported dual interface, member declaration order fixes the vtable slots used for
        /// early-bound calls, so inserting or reordering members here sends calls to the wrong
        /// methods. is_building crosses as a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ParseAddress([In, MarshalAs(UnmanagedType.BStr)] string addr_alias, [In, MarshalAs(UnmanagedType.BStr)] string asrc, [In] bool is_building);
        /// <summary>
        /// Takes an int index and returns a ParseResult interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ParseResult ParseResults([In] int index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AddressMeta AddressMeta([In, MarshalAs(UnmanagedType.BStr)] string addr_alias);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xc9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAliases();
    }

    /// <summary>
    /// The interface IBindPointsEngine.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("6ECB9FBA-9A82-4A56-B060-482F047976C9")]
    public interface IBindPointsEngine
    {
        /// <summary>
        /// AddLayer and AddZoneLayer both take a layer name and return a BindPointsLayer interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        BindPointsLayer AddLayer([In, MarshalAs(UnmanagedType.BStr)] string layername);
        /// <summary>
        /// Points travel in and out as a single BSTR, so their layout is set entirely by the COM
        /// side and is not checked here. BindPointsGeo, ConvertGeoToMap and ConvertMapToGeo share
        /// this string-in, string-out shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string BindPointsXY([In, MarshalAs(UnmanagedType.BStr)] string Points);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string BindPointsGeo([In, MarshalAs(UnmanagedType.BStr)] string Points);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ConvertGeoToMap([In, MarshalAs(UnmanagedType.BStr)] string Points);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ConvertMapToGeo([In, MarshalAs(UnmanagedType.BStr)] string Points);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        BindPointsLayer AddZoneLayer([In, MarshalAs(UnmanagedType.BStr)] string layername);
    }

    /// <summary>
    /// The interface IBindPointsLayer.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("C3B81BE3-5AC0-4F83-9BB3-E11B236C26F5"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IBindPointsLayer
    {
        /// <summary>
        /// Takes a field name and an int group, both passed through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void AddField([In, MarshalAs(UnmanagedType.BStr)] string fieldname, [In] int group);
    }

    /// <summary>
    /// The interface IBrowWin.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), Guid("E7426500-301B-4A13-855C-2E7FE18BC420")]
    public interface IBrowWin
    {
        /// <summary>
        /// Both members take no arguments and return nothing, so any failure shows up only as an
        /// exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xc9)]
        void Close();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xca)]
        void Refresh();
    }

    /// <summary>
    /// The interface IDataField.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("8888CAFF-5B63-4A2E-BA1D-31FAF8085C8F"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IDataField
    {
        /// <summary>
        /// Like every interface here, this one is dual, so declaration order matters for
        /// early-bound calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        void Drop();

        /// <summary>
        /// Read-only property with no setter.
        /// </summary>
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// The interface IDataRecord.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual), Guid("8888B1DE-5DA8-4BF6-A028-556D136A9648"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDataRecord
    {
        /// <summary>
        /// The index is boxed into a VARIANT. An int arrives as VT_I4 and a string as VT_BSTR, so
        /// the COM side decides by the VARIANT type how to look up the field.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DataField get_Fields([In, MarshalAs(UnmanagedType.Struct)] object index);
        /// <summary>
        /// Insert, Update and Delete take no arguments and act on the record itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        void Insert();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        void Update();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        void Delete();

        /// <summary>
        /// The record's fields and their values, by number or name, and the map object it describes.
        /// </summary>
        int FieldsCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        IndexedProperty<DataField> Fields { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        IndexedProperty<object> FieldValues { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        Feature Feature { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// The enumeration FeatureType.
    /// </summary>
    [Guid("88886358-165E-4C8D-8802-DA9716772D53")]
    public enum FeatureType
    {
        /// <summary>
        /// ftNoneFeature is 0, so default(FeatureType) and uninitialized fields of this type equal
        /// it.
        /// </summary>
        ftNoneFeature = 0,
        ftSymbolFeature = 1,
        /// <summary>
        /// No member has the value 2, so a cast of 2 to FeatureType gives a value with no name.
        /// </summary>
        ftPolyLineFeature = 3,
        ftPolyFeature = 4,
        ftTextFeature = 5,
        ftRectFeature = 6,
        ftCircleFeature = 7,
    }

    /// <summary>
    /// The enumeration GraduateType.
    /// </summary>
    [Guid("25A8BC76-0DC4-4325-A295-AE23314CA797")]
    public enum GraduateType
    {
        /// <summary>
        /// No member has the value 0, so default(GraduateType) and uninitialized fields of this
        /// type hold a value that matches none of these names.
        /// </summary>
        ftLinear = 1,
        ftSqrt = 2,
        ftLog = 3,
    }
}
