/*
 * Declares managed wrappers for COM classes served by an external component, covering address
 * parsing, point binding, a browse window and a database layer with records, fields, collections
 * and cursors. Each class is marked ComImport, so every extern member is forwarded to the COM
 * object through the interfaces it lists. The server object hands out the others: DatabaseServer
 * opens or creates a Database. Database yields tables and SQL results, and cursors yield
 * DataRecord and DbCollection. Transaction numbers from Database are passed back as the tr
 * argument of its SQL methods.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace wmclient
{
    /// <summary>
    /// Enum published with its own type library GUID; a COM caller sees the numbers, not the names.
    /// </summary>
    [Guid("88883279-A0D5-4B9E-A680-708A1E55D401")]
    public enum DbFieldTypes
    {
        /// <summary>
        /// Values run 0 through 9 with no gaps; renumbering or reordering changes what each number
        /// means to the other side.
        /// </summary>
        vtEmpty = 0,
        vtNull = 1,
        vtInteger = 2,
        vtDouble = 3,
        vtString = 4,
        vtClass = 5,
        vtByte = 6,
        vtBoolean = 7,
        vtDate = 8,
        vtInt64 = 9
    }

    /// <summary>
    /// With ComImport, `new AddressClass()` asks COM to create the object registered under this
    /// GUID; the runtime supplies the member bodies, so no managed code runs here.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("5CDE5511-7D97-47C8-BA3A-1547CB9564AA")]
    public class AddressClass : IAddress, Address
    {
        /// <summary>
        /// Both strings travel as BSTRs and the result is a BSTR converted to a managed string; in
        /// COM interop an unannotated bool marshals as VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ParseAddress([MarshalAs(UnmanagedType.BStr)][In] string addr_alias, [MarshalAs(UnmanagedType.BStr)][In] string asrc, [In] bool is_building);

        /// <summary>
        /// Takes an int index and returns the ParseResult interface; the caller supplies the index.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ParseResult ParseResults([In] int index);

        /// <summary>
        /// Takes the alias string and returns the AddressMeta interface for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AddressMeta AddressMeta([MarshalAs(UnmanagedType.BStr)][In] string addr_alias);

        /// <summary>
        /// Dispatch ID 201 sits apart from the others; IDs must match the server's numbering, not a
        /// sequence.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(201)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAliases();
    }

    /// <summary>
    /// Layers come from this engine: AddLayer and AddZoneLayer return the BindPointsLayer objects
    /// that AddField is then called on.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("170CB7C8-9080-435A-A93B-83D70BCBFB8D")]
    public class BindPointsEngineClass : IBindPointsEngine, BindPointsEngine
    {
        /// <summary>
        /// Returns the new layer as an interface pointer; the name goes over as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern BindPointsLayer AddLayer([MarshalAs(UnmanagedType.BStr)][In] string layername);

        /// <summary>
        /// Points go in and come back as BSTR text, so the caller parses the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string BindPointsXY([MarshalAs(UnmanagedType.BStr)][In] string Points);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string BindPointsGeo([MarshalAs(UnmanagedType.BStr)][In] string Points);

        /// <summary>
        /// Same string-in, string-out shape as the two binding calls, under its own dispatch ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ConvertGeoToMap([MarshalAs(UnmanagedType.BStr)][In] string Points);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ConvertMapToGeo([MarshalAs(UnmanagedType.BStr)][In] string Points);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern BindPointsLayer AddZoneLayer([MarshalAs(UnmanagedType.BStr)][In] string layername);
    }

    /// <summary>
    /// Marked creatable, although AddLayer and AddZoneLayer also return this interface.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("2B861593-E4EC-4FDF-B6B9-3DF178443B4A")]
    public class BindPointsLayerClass : IBindPointsLayer, BindPointsLayer
    {
        /// <summary>
        /// Returns nothing; a failing HRESULT from the server surfaces as an exception in the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void AddField([MarshalAs(UnmanagedType.BStr)][In] string fieldname, [In] int group);
    }

    /// <summary>
    /// Attribute order has no effect; like the other classes it exposes members only through its
    /// interfaces, as ClassInterfaceType.None generates no class interface.
    /// </summary>
    [ComImport]
    [Guid("157861FF-1042-4178-A3DC-71F2B0D5AA01")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class BrowWinClass : IBrowWin, BrowWin, IObjectAccess
    {
        /// <summary>
        /// Dispatch IDs 201 and 202 must match the server's table for late-bound callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(201)]
        public virtual extern void Close();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(202)]
        public virtual extern void Refresh();
    }

    /// <summary>
    /// No FCanCreate flag, unlike the four classes above.
    /// </summary>
    [ComImport]
    [Guid("888825CC-9521-4ABA-9540-941F2E6CCDFE")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DataFieldClass : IDataField, DataField, IObjectAccess
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern void Drop();

        /// <summary>
        /// Getter-only extern property, so each read is a call into the COM object.
        /// </summary>
        public virtual extern string Name { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// Records are returned by DbCursor.ReadRecord and held by DbCollection.records rather than
    /// constructed here.
    /// </summary>
    [ComImport]
    [Guid("888845D5-D3AA-4692-BB20-D99E882DB8AE")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DataRecordClass : IDataRecord, DataRecord, IObjectAccess
    {
        /// <summary>
        /// Explicit getter form of the parameterised Fields member; the index crosses the boundary
        /// as a VARIANT, so the argument's managed type decides the variant type sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DataField get_Fields([MarshalAs(UnmanagedType.Struct)][In] object index);

        /// <summary>
        /// Insert, Update and Delete take no arguments and return nothing, so success is signalled
        /// only by the absence of an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void Insert();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern void Update();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern void Delete();

        /// <summary>
        /// FieldsCount, Fields, FieldValues and Feature are read-only and each read calls the
        /// server.
        /// </summary>
        public virtual extern int FieldsCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern IndexedProperty<DataField> Fields { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern IndexedProperty<object> FieldValues { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern Feature Feature { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// Database objects are returned by DatabaseServer.OpenDatabase and OpenSQLDatabase.
    /// </summary>
    [ComImport]
    [Guid("8888BE33-DB89-4CC3-8A52-EA9D032D9E02")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DatabaseClass : IDatabase, Database, IObjectAccess
    {
        /// <summary>
        /// Returns an int, the same type that ExecuteSQL, EvaluateSQL and SelectSQL take as tr and
        /// SetTransaction takes as atr.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern int OpenTransaction();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern int CheckTransaction();

        /// <summary>
        /// Commit and rollback take no transaction argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void CommitTransaction();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void RollbackTransaction();

        /// <summary>
        /// Takes an int transaction number with no return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void SetTransaction([In] int atr);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern int CurrentTransaction();

        /// <summary>
        /// ExecuteSQL returns nothing, EvaluateSQL returns a BSTR and SelectSQL returns an
        /// SQLResult interface; all three take the SQL text plus a transaction number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern void ExecuteSQL([MarshalAs(UnmanagedType.BStr)][In] string asql, [In] int tr);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string EvaluateSQL([MarshalAs(UnmanagedType.BStr)][In] string asql, [In] int tr);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern SQLResult SelectSQL([MarshalAs(UnmanagedType.BStr)][In] string asql, [In] int tr);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        public virtual extern void SetDefaultSQLVersion();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        public virtual extern void RefreshMeta();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        public virtual extern void CloseOnServer();

        /// <summary>
        /// The defaults are compiled into each calling site, so a call with no arguments sends
        /// false for both flags.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        public virtual extern void Pack([In] bool meta_only = false, [In] bool delete_bak = false);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(35)]
        public virtual extern void Backup([MarshalAs(UnmanagedType.BStr)][In] string abakfile);

        /// <summary>
        /// Returns a bool; PackDlg, CreateDatabaseDlg and OpenSQLDatabaseDlg all marshal it from
        /// VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern bool PackDlg();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern void CreateAlias([MarshalAs(UnmanagedType.BStr)][In] string fname);

        /// <summary>
        /// Three bool switches follow the path and table name; ImportFileToMem below takes only the
        /// override flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        public virtual extern void ImportFile([MarshalAs(UnmanagedType.BStr)][In] string afilepth, [MarshalAs(UnmanagedType.BStr)][In] string atablename, [In] bool aoverride, [In] bool awritelog, [In] bool aconverttogif);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        public virtual extern void ImportFileToMem([MarshalAs(UnmanagedType.BStr)][In] string afilepth, [MarshalAs(UnmanagedType.BStr)][In] string atablename, [In] bool aoverride);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern int ImportFileDlg([In] bool awritelog, [In] bool aconverttogif);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        public virtual extern void ImportTable([MarshalAs(UnmanagedType.Interface)][In] DbTable atab, [MarshalAs(UnmanagedType.BStr)][In] string atabname, [In] bool aoverride);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        public virtual extern int ImportTableDlg();

        /// <summary>
        /// Generators are addressed by name for create, next value, set and drop, and by int index
        /// through Generators.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        public virtual extern void CreateGenerator([MarshalAs(UnmanagedType.BStr)][In] string aname, [In] int avalue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern int GeneratorNextValue([MarshalAs(UnmanagedType.BStr)][In] string aname);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(27)]
        public virtual extern void SetGeneratorValue([MarshalAs(UnmanagedType.BStr)][In] string aname, [In] int avalue);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(28)]
        public virtual extern void DropGenerator([MarshalAs(UnmanagedType.BStr)][In] string aname);

        /// <summary>
        /// GeneratorsCount is the bound a caller uses when indexing Generators by aindex.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        public virtual extern int GeneratorsCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(31)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string Generators([In] int aindex);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(30)]
        public virtual extern void GeneratorsDlg();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(32)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DbTable CreateTableDlg();

        /// <summary>
        /// Returns a DbTable interface, the same type ImportTable accepts as atab.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(33)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DbTable CreateTable([In] bool amappable);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(36)]
        public virtual extern bool TableExists([MarshalAs(UnmanagedType.BStr)][In] string aname);
    }

    /// <summary>
    /// Has no FCanCreate flag, yet it is the class whose methods return Database objects.
    /// </summary>
    [ComImport]
    [Guid("1CC0B799-C604-4511-868A-4AAF4FFEF418")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DatabaseServerClass : IDatabaseServer, DatabaseServer
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Database OpenDatabase([MarshalAs(UnmanagedType.BStr)][In] string afilepth);

        /// <summary>
        /// All four strings cross as BSTRs, the password included; max_connects and aflags go as
        /// plain ints.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Database OpenSQLDatabase([MarshalAs(UnmanagedType.BStr)][In] string adriver, [MarshalAs(UnmanagedType.BStr)][In] string aservice, [MarshalAs(UnmanagedType.BStr)][In] string auser, [MarshalAs(UnmanagedType.BStr)][In] string apwd, [In] int max_connects, [In] int aflags);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern bool OpenSQLDatabaseDlg();

        /// <summary>
        /// Returns nothing; the file path, alias, page size and flags all come from the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void CreateDatabase([MarshalAs(UnmanagedType.BStr)][In] string fpth, [MarshalAs(UnmanagedType.BStr)][In] string alias, [In] int page_size, [In] int aflags);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern bool CreateDatabaseDlg();

        /// <summary>
        /// GetExclusiveAccess and ClearExclusiveMode take no arguments and return nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void GetExclusiveAccess();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void ClearExclusiveMode();
    }

    /// <summary>
    /// Collections come from DbCursor.GetResults and from MatchNumeric on another collection.
    /// </summary>
    [ComImport]
    [Guid("888865E5-0255-4A8E-B8FE-0ACF379C52EF")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DbCollectionClass : IDbCollection, DbCollection, IObjectAccess
    {
        /// <summary>
        /// The argument is marshaled as an IDispatch pointer, so it must be a COM-visible object,
        /// not a plain managed value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern void Add([MarshalAs(UnmanagedType.IDispatch)][In] object arecords);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void Sort([MarshalAs(UnmanagedType.BStr)][In] string afieldname);

        /// <summary>
        /// Sort and SortNumeric take only a field name and return nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void SortNumeric([MarshalAs(UnmanagedType.BStr)][In] string afieldname);

        /// <summary>
        /// Returns a separate DbCollection; the number to match is passed as a string, with
        /// maxresults as an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DbCollection MatchNumeric([MarshalAs(UnmanagedType.BStr)][In] string afieldname, [MarshalAs(UnmanagedType.BStr)][In] string anum, [In] int maxresults);

        /// <summary>
        /// Count and records are read-only; records is indexed to reach each DataRecord.
        /// </summary>
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern IndexedProperty<DataRecord> records { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// Conditions are added through AddInterval, AddCondition and AddLikeCondition, removed with
    /// ClearConditions, and results are read through ReadRecord or GetResults.
    /// </summary>
    [ComImport]
    [Guid("888827F8-6DE0-45A1-9814-E08E36537703")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DbCursorClass : IDbCursor, DbCursor, IObjectAccess
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void Open();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void Reset();

        /// <summary>
        /// Returns one DataRecord interface per call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DataRecord ReadRecord();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DbCollection GetResults();

        /// <summary>
        /// Both bounds cross as VARIANTs, and includemin and includemax state whether each end is
        /// inclusive.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void AddInterval([MarshalAs(UnmanagedType.BStr)][In] string afieldname, [MarshalAs(UnmanagedType.Struct)][In] object aminval, [MarshalAs(UnmanagedType.Struct)][In] object amaxval, [In] bool includemin, [In] bool includemax, [In] bool bywords = false);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void AddCondition([MarshalAs(UnmanagedType.BStr)][In] string afieldname, [MarshalAs(UnmanagedType.Struct)][In] object aval);

        /// <summary>
        /// bywords and normalize default to false at the call site when omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern void AddLikeCondition([MarshalAs(UnmanagedType.BStr)][In] string afieldname, [MarshalAs(UnmanagedType.BStr)][In] string amask, [In] bool bywords = false, [In] bool normalize = false);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void ClearConditions();

        /// <summary>
        /// Both accessors are COM calls, so a read after a write returns whatever the server
        /// reports.
        /// </summary>
        public virtual extern string SQLWhere { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
}
