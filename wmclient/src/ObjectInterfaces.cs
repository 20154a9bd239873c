namespace wmclient
{
    /// <summary>
    /// A point of the map or of the ground in doubles: map units, or longitude (x) and latitude (y) in degrees.
    /// The type library's identifiers of this and the other small object interfaces below are not in the files,
    /// so they stand as plain interfaces of the objects that the control hands out.
    /// </summary>
    public interface RealPoint
    {
        double x { get; set; }

        double y { get; set; }
    }

    /// <summary>
    /// A point of the control's window in pixels.
    /// </summary>
    public interface ScreenPoint
    {
        int x { get; set; }

        int y { get; set; }
    }

    /// <summary>
    /// A rectangle of the map, in map units.
    /// </summary>
    public interface RealBound
    {
        double minx { get; set; }

        double miny { get; set; }

        double maxx { get; set; }

        double maxy { get; set; }
    }

    /// <summary>
    /// One variant of a parsed address (IAddress.ParseResults).
    /// </summary>
    public interface ParseResult
    {
    }

    /// <summary>
    /// The description of an address alias (IAddress.AddressMeta).
    /// </summary>
    public interface AddressMeta
    {
    }

    /// <summary>
    /// A field of a legend's chart (ILegend.get_ChartFields).
    /// </summary>
    public interface ChartField
    {
    }

    /// <summary>
    /// An interval of a legend (ILegend.AddInterval).
    /// </summary>
    public interface LegendInterval
    {
    }

    /// <summary>
    /// The access interface that the data objects (tables, records, fields, cursors, collections) share.
    /// </summary>
    public interface IObjectAccess
    {
    }

    /// <summary>
    /// A parameterized property of the type library, such as Map.Layers or DataRecord.FieldValues, read by
    /// a number or a name: C# reads such a property with an index but cannot declare one, so each stands as
    /// a property of this type.
    /// </summary>
    public interface IndexedProperty<T>
    {
        T this[object index] { get; }
    }
}
