/*
 * Gives the library's COM types the interface names that client code uses. Each is marked
 * ComImport with its interface identifier and inherits every member from its I-interface, adding
 * none of its own. Calls therefore go straight to the inherited interface, and casts from returned
 * objects succeed by QueryInterface on the Guid. Only the interfaces with CoClass can be built
 * with new, which yields the named class seen through the interface.
 */
namespace wmclient
{
    using System.Runtime.InteropServices;

    // The coclass interfaces: each names a coclass of the library by its default interface (same identifier), and
    // where the library has the class, CoClass lets "new" create it. Map, Layer and Legend are only handed out by
    // the control, never created.

    [ComImport]
    [Guid("06EA893C-9C8C-45F8-ADDD-24FF06FF771D")]
    [CoClass(typeof(AddressClass))]
    public interface Address : IAddress
    {
    }

    /// <summary>
    /// A wrong Guid or CoClass target does not fail the build; it shows only at run time, as a
    /// failed cast or a failed creation.
    /// </summary>
    [ComImport]
    [Guid("6ECB9FBA-9A82-4A56-B060-482F047976C9")]
    [CoClass(typeof(BindPointsEngineClass))]
    public interface BindPointsEngine : IBindPointsEngine
    {
    }

    [ComImport]
    [Guid("C3B81BE3-5AC0-4F83-9BB3-E11B236C26F5")]
    [CoClass(typeof(BindPointsLayerClass))]
    public interface BindPointsLayer : IBindPointsLayer
    {
    }

    [ComImport]
    [Guid("E7426500-301B-4A13-855C-2E7FE18BC420")]
    [CoClass(typeof(BrowWinClass))]
    public interface BrowWin : IBrowWin
    {
    }

    [ComImport]
    [Guid("8888CAFF-5B63-4A2E-BA1D-31FAF8085C8F")]
    [CoClass(typeof(DataFieldClass))]
    public interface DataField : IDataField
    {
    }

    [ComImport]
    [Guid("8888B1DE-5DA8-4BF6-A028-556D136A9648")]
    [CoClass(typeof(DataRecordClass))]
    public interface DataRecord : IDataRecord
    {
    }

    /// <summary>
    /// Inside namespace wmclient, Database resolves to this COM interface, so code there that means
    /// another Database type has to qualify it.
    /// </summary>
    [ComImport]
    [Guid("8888B071-5DFF-436E-A58A-7D698C6012E5")]
    [CoClass(typeof(DatabaseClass))]
    public interface Database : IDatabase
    {
    }

    [ComImport]
    [Guid("29AAACD6-73AB-4DE4-AA7B-B85B410AAD1B")]
    [CoClass(typeof(DatabaseServerClass))]
    public interface DatabaseServer : IDatabaseServer
    {
    }

    [ComImport]
    [Guid("888869F4-BF8D-470E-A6A7-46E55A444E59")]
    [CoClass(typeof(DbCollectionClass))]
    public interface DbCollection : IDbCollection
    {
    }

    [ComImport]
    [Guid("8888539A-5232-4E68-A24D-03B3324A09F1")]
    [CoClass(typeof(DbCursorClass))]
    public interface DbCursor : IDbCursor
    {
    }

    [ComImport]
    [Guid("8888FAC1-778F-47FC-92BF-36D6E04CC7E5")]
    [CoClass(typeof(DbTableClass))]
    public interface DbTable : IDbTable
    {
    }

    [ComImport]
    [Guid("8888ACEC-E5B4-466B-9743-B06347492199")]
    [CoClass(typeof(FeatureClass))]
    public interface Feature : IFeature
    {
    }

    [ComImport]
    [Guid("353D73D6-73E3-428C-B771-CCCA5615305F")]
    [CoClass(typeof(FieldMetaDataClass))]
    public interface FieldMetaData : IFieldMetaData
    {
    }

    /// <summary>
    /// With no CoClass, new Layer() does not build at all, so a Layer comes only as a value
    /// returned by another call.
    /// </summary>
    [ComImport]
    [Guid("8888492F-E19B-4301-9BCA-9437D1432E4A")]
    public interface Layer : ILayer
    {
    }

    [ComImport]
    [Guid("88886E0A-2230-4120-8977-EE79A01A3473")]
    public interface Legend : ILegend
    {
    }

    [ComImport]
    [Guid("888885B0-E0A2-4443-AC8B-62838560A9AA")]
    public interface Map : IMap
    {
    }

    [ComImport]
    [Guid("6FD86C46-5132-452B-BD4E-A2D105114920")]
    [CoClass(typeof(RouteClass))]
    public interface Route : IRoute
    {
    }

    [ComImport]
    [Guid("1F3D7867-5EED-42FE-989B-4999C5B2CAF8")]
    [CoClass(typeof(RouteDescClass))]
    public interface RouteDesc : IRouteDesc
    {
    }

    [ComImport]
    [Guid("99EC339C-50A8-4AD0-98D0-09D57929648E")]
    [CoClass(typeof(SQLResultClass))]
    public interface SQLResult : ISQLResult
    {
    }

    [ComImport]
    [Guid("36476161-851A-49B9-8844-4F0DE267469F")]
    [CoClass(typeof(SampleBitmapClass))]
    public interface SampleBitmap : ISampleBitmap
    {
    }

    [ComImport]
    [Guid("8708690F-DA49-4031-9AAA-9B78BC84D6EF")]
    [CoClass(typeof(VehicleClass))]
    public interface Vehicle : IVehicle
    {
    }

    [ComImport]
    [Guid("8AD4FD77-9911-4EA0-A2A6-17B7AE5154EE")]
    [CoClass(typeof(VehicleEngineClass))]
    public interface VehicleEngine : IVehicleEngine
    {
    }

    [ComImport]
    [Guid("B9EF3E0D-6A27-4273-B7EF-8F5E4D0951C6")]
    [CoClass(typeof(VehicleLayerClass))]
    public interface VehicleLayer : IVehicleLayer
    {
    }

    /// <summary>
    /// Also inherits IWMClientXEvents_Event, so code holding a WMClientX can attach handlers to the
    /// control's events as well as call its methods through the one reference.
    /// </summary>
    [ComImport]
    [Guid("435EDC4A-228D-469A-8298-017C08284A9B")]
    [CoClass(typeof(WMClientXClass))]
    public interface WMClientX : IWMClientX, IWMClientXEvents_Event
    {
    }
}
