/*
 * Declares the managed view of four dual COM interfaces of a database engine. The first is a
 * server object that opens or creates databases. The second is a database with transactions, SQL
 * calls, generators, imports and dialogs. The last two are a record collection and a cursor
 * filtered by field conditions. Every member has no body and is forwarded to the COM object behind
 * the interface, so these types keep no state of their own. Int values from OpenTransaction and
 * CurrentTransaction have the same type as the tr argument of the SQL methods and the atr argument
 * of SetTransaction.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace wmclient
{
    /// <summary>
    /// With no ComInterfaceType attribute the runtime treats this interface as dual. Early-bound
    /// calls use vtable slots in declaration order after the IDispatch methods, so members must not
    /// be reordered, inserted or removed. Late-bound calls go by DispId instead.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("8888B071-5DFF-436E-A58A-7D698C6012E5")]
    public interface IDatabase
    {
        /// <summary>
        /// InternalCall with no body makes the runtime forward the call to the COM object. A
        /// failing HRESULT from that object surfaces as a managed exception rather than a return
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        int OpenTransaction();

        /// <summary>
        /// DispIds and slot order are independent. OpenTransaction is declared first with DispId 7,
        /// and CheckTransaction second with DispId 3. Changing either one alone breaks only the
        /// matching kind of binding.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        int CheckTransaction();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void CommitTransaction();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void RollbackTransaction();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void SetTransaction([In] int atr);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        int CurrentTransaction();

        /// <summary>
        /// Both strings cross as BSTR. The tr int is passed by value and is not checked on the
        /// managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        void ExecuteSQL([In] [MarshalAs(UnmanagedType.BStr)] string asql, [In] int tr);

        /// <summary>
        /// The marshaler converts the returned BSTR into a managed string and releases the native
        /// copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string EvaluateSQL([In] [MarshalAs(UnmanagedType.BStr)] string asql, [In] int tr);

        /// <summary>
        /// The returned interface pointer is wrapped by the runtime and exposed as SQLResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SQLResult SelectSQL([In] [MarshalAs(UnmanagedType.BStr)] string asql, [In] int tr);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        void SetDefaultSQLVersion();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        void RefreshMeta();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        void CloseOnServer();

        /// <summary>
        /// Both flags default to false, so Pack() compiles as Pack(false, false). The defaults are
        /// copied into each call site, so callers must be rebuilt if they change here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        void Pack([In] bool meta_only = false, [In] bool delete_bak = false);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(35)]
        void Backup([In] [MarshalAs(UnmanagedType.BStr)] string abakfile);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        bool PackDlg();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        void CreateAlias([In] [MarshalAs(UnmanagedType.BStr)] string fname);

        /// <summary>
        /// The three trailing bools are positional and of one type, so swapping them at a call site
        /// still compiles. Named arguments avoid that.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        void ImportFile([In] [MarshalAs(UnmanagedType.BStr)] string afilepth, [In] [MarshalAs(UnmanagedType.BStr)] string atablename, [In] bool aoverride, [In] bool awritelog, [In] bool aconverttogif);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        void ImportFileToMem([In] [MarshalAs(UnmanagedType.BStr)] string afilepth, [In] [MarshalAs(UnmanagedType.BStr)] string atablename, [In] bool aoverride);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        int ImportFileDlg([In] bool awritelog, [In] bool aconverttogif);

        /// <summary>
        /// The DbTable argument is passed to the COM object as an interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        void ImportTable([In] [MarshalAs(UnmanagedType.Interface)] DbTable atab, [In] [MarshalAs(UnmanagedType.BStr)] string atabname, [In] bool aoverride);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        int ImportTableDlg();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        void CreateGenerator([In] [MarshalAs(UnmanagedType.BStr)] string aname, [In] int avalue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        int GeneratorNextValue([In] [MarshalAs(UnmanagedType.BStr)] string aname);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(27)]
        void SetGeneratorValue([In] [MarshalAs(UnmanagedType.BStr)] string aname, [In] int avalue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(28)]
        void DropGenerator([In] [MarshalAs(UnmanagedType.BStr)] string aname);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        int GeneratorsCount();

        /// <summary>
        /// The index is handed to the COM object as is. Its valid range is whatever that object
        /// accepts, bounded by GeneratorsCount.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(31)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Generators([In] int aindex);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(30)]
        void GeneratorsDlg();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(32)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbTable CreateTableDlg();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(33)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbTable CreateTable([In] bool amappable);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(36)]
        bool TableExists([In] [MarshalAs(UnmanagedType.BStr)] string aname);
    }

    /// <summary>
    /// Same dual layout rule as IDatabase: declaration order fixes vtable slots, and DispIds serve
    /// late binding.
    /// </summary>
    [ComImport]
    [Guid("29AAACD6-73AB-4DE4-AA7B-B85B410AAD1B")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDatabaseServer
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Database OpenDatabase([In] [MarshalAs(UnmanagedType.BStr)] string afilepth);

        /// <summary>
        /// Six arguments in fixed order. The four strings go as BSTR, followed by two ints.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Database OpenSQLDatabase([In] [MarshalAs(UnmanagedType.BStr)] string adriver, [In] [MarshalAs(UnmanagedType.BStr)] string aservice, [In] [MarshalAs(UnmanagedType.BStr)] string auser, [In] [MarshalAs(UnmanagedType.BStr)] string apwd, [In] int max_connects, [In] int aflags);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        bool OpenSQLDatabaseDlg();

        /// <summary>
        /// The @ lets the parameter keep the name alias. Callers using named arguments write alias:
        /// without the @.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void CreateDatabase([In] [MarshalAs(UnmanagedType.BStr)] string fpth, [In] [MarshalAs(UnmanagedType.BStr)] string @alias, [In] int page_size, [In] int aflags);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        bool CreateDatabaseDlg();

        /// <summary>
        /// GetExclusiveAccess and ClearExclusiveMode are declared as a pair with no return value,
        /// so any failure shows up only as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void GetExclusiveAccess();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void ClearExclusiveMode();
    }

    /// <summary>
    /// Same dual layout rule applies here. Property getters also take vtable slots in declaration
    /// order.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("888869F4-BF8D-470E-A6A7-46E55A444E59")]
    public interface IDbCollection
    {
        /// <summary>
        /// Marshaled as IDispatch, so the argument must be exposable through IDispatch. A managed
        /// object is given a COM callable wrapper for the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        void Add([In] [MarshalAs(UnmanagedType.IDispatch)] object arecords);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void Sort([In] [MarshalAs(UnmanagedType.BStr)] string afieldname);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void SortNumeric([In] [MarshalAs(UnmanagedType.BStr)] string afieldname);

        /// <summary>
        /// Returns a collection object from the COM side. The number to match travels as a string,
        /// and maxresults as an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbCollection MatchNumeric([In] [MarshalAs(UnmanagedType.BStr)] string afieldname, [In] [MarshalAs(UnmanagedType.BStr)] string anum, [In] int maxresults);

        /// <summary>
        /// The records of the collection, by number, and their count.
        /// </summary>
        int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Count and records carry no DispId. Their getters still occupy slots by position, right
        /// after MatchNumeric, so moving them changes the layout.
        /// </summary>
        IndexedProperty<DataRecord> records { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// Same dual layout rule applies. The SQLWhere getter and setter take two consecutive slots at
    /// the end.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("8888539A-5232-4E68-A24D-03B3324A09F1")]
    public interface IDbCursor
    {
        /// <summary>
        /// Open, Reset and ReadRecord are separate calls. Their order is up to the caller and is
        /// not checked here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void Open();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void Reset();

        /// <summary>
        /// Returns a DataRecord wrapper over the interface pointer the COM object hands back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DataRecord ReadRecord();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DbCollection GetResults();

        /// <summary>
        /// The bounds are marshaled as VARIANT, so a boxed number or string is converted to the
        /// matching VARIANT type. includemin and includemax choose closed or open ends. bywords
        /// defaults to false at the call site.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void AddInterval([In] [MarshalAs(UnmanagedType.BStr)] string afieldname, [In] [MarshalAs(UnmanagedType.Struct)] object aminval, [In] [MarshalAs(UnmanagedType.Struct)] object amaxval, [In] bool includemin, [In] bool includemax, [In] bool bywords = false);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void AddCondition([In] [MarshalAs(UnmanagedType.BStr)] string afieldname, [In] [MarshalAs(UnmanagedType.Struct)] object aval);

        /// <summary>
        /// Both trailing flags default to false and are filled in by the compiler when omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        void AddLikeCondition([In] [MarshalAs(UnmanagedType.BStr)] string afieldname, [In] [MarshalAs(UnmanagedType.BStr)] string amask, [In] bool bywords = false, [In] bool normalize = false);

        /// <summary>
        /// ClearConditions takes no arguments, so it cannot remove one condition alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void ClearConditions();

        /// <summary>
        /// The condition of the cursor's query, as SQL ("WHERE ...").
        /// </summary>
        string SQLWhere { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
}
