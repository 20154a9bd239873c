/*
 * Geozone shape kinds valued zero to three, so Rectangle is the default.
 */
namespace Scout.SystemTables.Enums
{
    public enum GeoZoneShapeType
    {
        Rectangle,
        Ellipse,
        Polygon,
        Tunnel
    }
}
