/*
 * Lists the four shape kinds a geozone outline can take, numbered from zero.
 */
namespace ZalbeNex.Database.DAO.Entities
{
    public enum GeoZoneShapeType : int { Rectangle, Ellipse, Polygon, Tunnel }
}
