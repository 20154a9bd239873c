/*
 * Declares managed views of four COM interfaces from an unmanaged type library: a table, a
 * feature, field metadata and a layer. .NET code uses them to call the unmanaged objects directly.
 * Each interface is marked ComImport with a fixed GUID, so the runtime finds it on the unmanaged
 * object by that identifier and routes every call across COM rather than into managed code.
 * Arguments are marshaled by attribute: strings as BSTRs, object parameters as VARIANTs or
 * IDispatch pointers, and interface-typed parameters as interface pointers. The interfaces return
 * one another's wrapper types: a layer exposes its table, and a table hands out cursors,
 * collections and records.
 */
namespace wmclient
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Table interface. The GUID must match the unmanaged interface identifier exactly; if it
    /// differs, QueryInterface fails and casting the COM object to this type throws an invalid-cast
    /// exception.
    /// </summary>
    [ComImport()]
    [TypeLibType(((short)(4160)))]
    [Guid("8888FAC1-778F-47FC-92BF-36D6E04CC7E5")]
    public interface IDbTable
    {
        /// <summary>
        /// Declaration order sets the vtable slot each early-bound call uses, while DispId sets the
        /// identifier used by late-bound IDispatch callers. The DispIds run out of order (31 to 34,
        /// then 23, 24, 18...), so inserting, removing or reordering members shifts every later
        /// slot even when the DispIds stay the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(31)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RealPoint GeoToMap([In] [MarshalAs(UnmanagedType.Interface)] RealPoint LongLat);

        /// <summary>
        /// Takes and returns a RealPoint interface pointer rather than raw doubles, so the caller
        /// passes a point object, as with GeoToMap above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(32)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RealPoint MapToGeo([In] [MarshalAs(UnmanagedType.Interface)] RealPoint xy);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(33)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RealPoint WGSToLocal([In] [MarshalAs(UnmanagedType.Interface)] RealPoint LongLat);

        /// <summary>
        /// Parameter names play no part in vtable calls, so LocalToWGS reusing the name LongLat for
        /// its input has no effect on marshaling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RealPoint LocalToWGS([In] [MarshalAs(UnmanagedType.Interface)] RealPoint LongLat);

        /// <summary>
        /// The field name goes as a BSTR, and a null string reaches the unmanaged side as a null
        /// BSTR; the position comes back as a plain int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        int FieldPosByName([In] [MarshalAs(UnmanagedType.BStr)] string fld_name);

        /// <summary>
        /// Takes no arguments and returns a DataField interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DataField AddField();

        /// <summary>
        /// bool parameters carry no MarshalAs here, so they use the COM-interop default, a two-byte
        /// VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        void CreateIndex([In] [MarshalAs(UnmanagedType.BStr)] string fld_name, [In] bool by_word);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        void DropIndex([In] [MarshalAs(UnmanagedType.BStr)] string fld_name);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbCursor CreateCursor();

        /// <summary>
        /// Unlike CreateCursor, takes a RealBound rectangle argument; both return a DbCursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbCursor CreateWinCursor([In] [MarshalAs(UnmanagedType.Interface)] RealBound rect);

        /// <summary>
        /// The centre goes as a RealPoint object here and as two doubles in SearchByRadiusXY; both
        /// take radius r and return a DbCollection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbCollection SearchByRadius([In] [MarshalAs(UnmanagedType.Interface)] RealPoint real_point, [In] double r);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbCollection SearchByRadiusXY([In] double x, [In] double y, [In] double r);

        /// <summary>
        /// The defaults (max_objects 1, max_dist 0.0) are C# optional values compiled into each
        /// calling site. A caller that omits both therefore passes 1 and 0.0 explicitly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbCollection NearestObjects([In] [MarshalAs(UnmanagedType.Interface)] RealPoint real_point, [In] int max_objects = 1, [In] double max_dist = 0d);

        /// <summary>
        /// FeatureType is passed by its underlying integer value, as enums are by default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DataRecord CreateRecord([In] FeatureType geo_type);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbCollection CreateEmptyCollection();

        /// <summary>
        /// Both the path and the character-set name go as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        void ExportToFile([In] [MarshalAs(UnmanagedType.BStr)] string afilepth, [In] [MarshalAs(UnmanagedType.BStr)] string mifcharset);

        /// <summary>
        /// Takes six arguments: a Database interface, two BSTR names, two ints and a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        void LoadToSQL([In] [MarshalAs(UnmanagedType.Interface)] Database asqldb, [In] [MarshalAs(UnmanagedType.BStr)] string atabname, [In] [MarshalAs(UnmanagedType.BStr)] string ascheme, [In] int index_lev, [In] int aflags, [In] bool aoverride);

        /// <summary>
        /// Takes no arguments, unlike LoadToSQL, and returns a bool converted from the COM result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        bool LoadToSQLDlg();

        /// <summary>
        /// Returns a DbTable for the new name; acopydata is passed as a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbTable Clone([In] [MarshalAs(UnmanagedType.BStr)] string anewname, [In] bool acopydata);

        /// <summary>
        /// Takes only the new name, unlike Clone.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbTable CloneDlg([In] [MarshalAs(UnmanagedType.BStr)] string anewname);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbTable ModifyDlg();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        void Update();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        void Drop();

        /// <summary>
        /// records is typed object and marshaled as an IDispatch pointer, so the compiler accepts
        /// any object here. The object must expose IDispatch at run time, and UpdateRecords and
        /// DeleteRecords take it the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        void InsertRecords([In] [MarshalAs(UnmanagedType.IDispatch)] object records);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(27)]
        void UpdateRecords([In] [MarshalAs(UnmanagedType.IDispatch)] object records);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(28)]
        void DeleteRecords([In] [MarshalAs(UnmanagedType.IDispatch)] object records);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        void ClearMemData();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(35)]
        void RefreshStatistic();

        /// <summary>
        /// The extent of the table's objects, in map units.
        /// </summary>
        RealBound Bounds { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// Feature interface, with the same type-library attributes as the table interface and its own
    /// GUID.
    /// </summary>
    [ComImport()]
    [TypeLibType(((short)(4160)))]
    [Guid("8888ACEC-E5B4-466B-9743-B06347492199")]
    public interface IFeature
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void Validate();

        /// <summary>
        /// get_Nodes and set_Nodes share DispId 8 and are marked SpecialName. Together they are the
        /// getter and setter of one indexed property, addressed by part and node index. C# cannot
        /// declare a named indexed property, so it appears as two methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RealPoint get_Nodes([In] int npart, [In] int nnode);

        /// <summary>
        /// The value comes last, after both indices, matching the COM property-put signature for
        /// the same DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(8)]
        void set_Nodes([In] int npart, [In] int nnode, [In] [MarshalAs(UnmanagedType.Interface)] RealPoint Value);

        /// <summary>
        /// Takes two RealPoint objects, a point and a direction, and returns a double.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        double Distance([In] [MarshalAs(UnmanagedType.Interface)] RealPoint real_point, [In] [MarshalAs(UnmanagedType.Interface)] RealPoint direction);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        bool Contains([In] [MarshalAs(UnmanagedType.Interface)] RealPoint real_point);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        void AddPart([In] int increment);

        /// <summary>
        /// increment defaults to 1 at the calling site; AddPart has no default and must be given
        /// its count.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        void AddNode([In] int npart, [In] int increment = 1);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        void DeleteNode([In] int npart, [In] int nnode);

        /// <summary>
        /// DistanceToFeature and DistanceToCollection both return a double; one takes a Feature,
        /// the other a DbCollection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        double DistanceToFeature([In] [MarshalAs(UnmanagedType.Interface)] Feature obj);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        double DistanceToCollection([In] [MarshalAs(UnmanagedType.Interface)] DbCollection acollect);

        /// <summary>
        /// Shares DispId 1 with set_AllNodes as an indexed property over npart. The value is a
        /// VARIANT surfaced as object, so callers cast it to whatever runtime type the unmanaged
        /// side returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_AllNodes([In] int npart);

        /// <summary>
        /// The whole node set for a part is passed in as one VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1)]
        void set_AllNodes([In] int npart, [In] [MarshalAs(UnmanagedType.Struct)] object Value);

        /// <summary>
        /// Takes a top-left RealPoint and a double map scale, and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        void CalcTextRect([In] [MarshalAs(UnmanagedType.Interface)] RealPoint aleft_top, [In] double amap_scale);

        /// <summary>
        /// Takes a Map interface and returns a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        bool TextObjEditDialog([In] [MarshalAs(UnmanagedType.Interface)] Map amap);

        /// <summary>
        /// The object's centre and extent, in map units.
        /// </summary>
        RealPoint Center { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        RealBound Bounds { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// GUID and TypeLibType appear in the reverse order here; attribute order has no effect. It
    /// exposes two string methods and no properties.
    /// </summary>
    [ComImport()]
    [Guid("353D73D6-73E3-428C-B771-CCCA5615305F")]
    [TypeLibType(((short)(4160)))]
    public interface IFieldMetaData
    {
        /// <summary>
        /// Takes a name and returns a BSTR, which the marshaler converts to a managed string and
        /// frees.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomParam([In] [MarshalAs(UnmanagedType.BStr)] string aname);

        /// <summary>
        /// Name and value both go as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void SetCustomParam([In] [MarshalAs(UnmanagedType.BStr)] string aname, [In] [MarshalAs(UnmanagedType.BStr)] string avalue);
    }

    /// <summary>
    /// Layer interface. Its DispIds are separate from the table interface's, so GeoToMap is 4 here
    /// but 31 on the table.
    /// </summary>
    [ComImport()]
    [TypeLibType(((short)(4160)))]
    [Guid("8888492F-E19B-4301-9BCA-9437D1432E4A")]
    public interface ILayer
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RealPoint GeoToMap([In] [MarshalAs(UnmanagedType.Interface)] RealPoint LongLat);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RealPoint MapToGeo([In] [MarshalAs(UnmanagedType.Interface)] RealPoint xy);

        /// <summary>
        /// WGSToLocal and LocalToWGS use DispIds 58 and 59, far from their neighbours; only
        /// declaration order decides their vtable slots.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(58)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RealPoint WGSToLocal([In] [MarshalAs(UnmanagedType.Interface)] RealPoint LongLat);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(59)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RealPoint LocalToWGS([In] [MarshalAs(UnmanagedType.Interface)] RealPoint LongLat);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        void ConvertToMem();

        /// <summary>
        /// The legend kind is passed as a plain int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(45)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Legend AddLegend([In] int LegendType);

        /// <summary>
        /// index is marshaled as a VARIANT, so an int or a string both convert. Which one the layer
        /// accepts is decided on the unmanaged side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(46)]
        void DeleteLegend([In] [MarshalAs(UnmanagedType.Struct)] object index);

        /// <summary>
        /// Takes a ScreenPoint object here and two int screen coordinates in SearchAtPointXY. Both
        /// take an extended flag and return a DbCollection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbCollection SearchAtPoint([In] [MarshalAs(UnmanagedType.Interface)] ScreenPoint scr_poin, [In] bool extended);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbCollection SearchAtPointXY([In] int scrx, [In] int scry, [In] bool extended);

        /// <summary>
        /// ShowObject takes one record and an int flag and returns nothing; ShowCollection takes a
        /// collection with int flags and returns a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        void ShowObject([In] [MarshalAs(UnmanagedType.Interface)] DataRecord rec, [In] int flag);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(44)]
        bool ShowCollection([In] [MarshalAs(UnmanagedType.Interface)] DbCollection acollect, [In] int flags);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        double Distance([In] [MarshalAs(UnmanagedType.Interface)] RealPoint LongLat0, [In] [MarshalAs(UnmanagedType.Interface)] RealPoint LongLat1);

        /// <summary>
        /// The selection members and the found members below mirror each other, apart from Select.
        /// AddToSelection takes its record as an IDispatch object, while Select and
        /// RemoveFromSelection take a typed DataRecord.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbCollection Selection();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        void Select([In] [MarshalAs(UnmanagedType.Interface)] DataRecord db_record);

        /// <summary>
        /// Returns an int; shift_mode goes as a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(30)]
        int AddToSelection([In] [MarshalAs(UnmanagedType.IDispatch)] object db_record, [In] bool shift_mode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(32)]
        void RemoveFromSelection([In] [MarshalAs(UnmanagedType.Interface)] DataRecord db_record);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(60)]
        bool CheckRecordSelected([In] [MarshalAs(UnmanagedType.Interface)] DataRecord db_record);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        void ClearSelection();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(62)]
        int CheckSelection();

        /// <summary>
        /// Matches Selection: returns a DbCollection, with AddToFound also taking an IDispatch
        /// object and returning an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(27)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbCollection Found();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(31)]
        int AddToFound([In] [MarshalAs(UnmanagedType.IDispatch)] object db_record, [In] bool shift_mode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(33)]
        void RemoveFromFound([In] [MarshalAs(UnmanagedType.Interface)] DataRecord db_record);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61)]
        bool CheckRecordFound([In] [MarshalAs(UnmanagedType.Interface)] DataRecord db_record);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(35)]
        void ClearFound();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(63)]
        int CheckFound();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        void ReopenTable();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(47)]
        void UnRegisterMem();

        /// <summary>
        /// AddInterval, AddCondition and AddLikeCondition each take a field name as a BSTR. Bounds
        /// and values go as VARIANTs, so numbers, strings or dates convert. bywords defaults to
        /// false at the calling site.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(48)]
        void AddInterval([In] [MarshalAs(UnmanagedType.BStr)] string afieldname, [In] [MarshalAs(UnmanagedType.Struct)] object aminval, [In] [MarshalAs(UnmanagedType.Struct)] object amaxval, [In] bool includemin, [In] bool includemax, [In] bool bywords = false);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(49)]
        void AddCondition([In] [MarshalAs(UnmanagedType.BStr)] string afieldname, [In] [MarshalAs(UnmanagedType.Struct)] object aval);

        /// <summary>
        /// The mask is a BSTR; bywords and normalize both default to false when omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        void AddLikeCondition([In] [MarshalAs(UnmanagedType.BStr)] string afieldname, [In] [MarshalAs(UnmanagedType.BStr)] string amask, [In] bool bywords = false, [In] bool normalize = false);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        void ClearConditions();

        /// <summary>
        /// The layer's name and its table.
        /// </summary>
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Like Name, this getter has no DispId attribute and takes the last vtable slot. Adding
        /// any member before it would shift its slot.
        /// </summary>
        DbTable Table { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
