/*
 * Extension methods that test whether a latitude/longitude lies inside a geo zone, with one copy
 * for the local GeoZone entity and one for the Scout business-object GeoZone. Each switches on the
 * zone's shape: rectangles use the bounding box, ellipses use the box and then the ellipse
 * equation, and polygons go to Polygon.CheckPointInZone with the zone's points.
 */
using Scout.SystemTables.BusinessObjects;

namespace ZalbeNex.Database.DAO.Entities
{
    public static class Extentions
    {
        /// <summary>
        /// Inside this namespace, GeoZone resolves to the local entity class, so this overload
        /// serves ZalbeNex zones.
        /// </summary>
        public static bool CheckPointInZone(this GeoZone zone, double lat, double lon)
        {
            bool retValue = false;

            switch (zone.Shape)
            {
                case GeoZoneShapeType.Rectangle:
                    // All four bounds are inclusive, so a point exactly on the box edge counts as
                    // inside.
                    if (lat >= zone.SouthLat 
                        && lat <= zone.NorthLat 
                        && lon >= zone.WestLon 
                        && lon <= zone.EastLon)
                    {
                        retValue = true;
                    }
                    break;
                case GeoZoneShapeType.Ellipse:
                    if (lat >= zone.SouthLat 
                        && lat <= zone.NorthLat 
                        && lon >= zone.WestLon 
                        && lon <= zone.EastLon)
                    {
                        // Despite the names, lonHalfLength is half the latitude span and
                        // latHalfLength is half the longitude span. Example: South 0, North 4,
                        // West 0, East 2 gives halves 2 and 1 and centre lat 2, lon 1. The point
                        // lat 3, lon 1.5 gives 0.25 + 0.25 = 0.5 ≤ 1, so it is inside.
                        double lonHalfLength = (zone.NorthLat - zone.SouthLat) / 2;
                        double latHalfLength = (zone.EastLon - zone.WestLon) / 2;

                        double centerLon = zone.WestLon + latHalfLength;
                        double centerLat = zone.SouthLat + lonHalfLength;

                        // A zero-width or zero-height ellipse would divide by zero, so it is
                        // treated as containing no point, even one inside the box.
                        if (latHalfLength != 0 && lonHalfLength != 0)
                        {
                            double elemEq = (lon - centerLon)*(lon - centerLon)/(latHalfLength*latHalfLength) 
                                + (lat - centerLat)*(lat - centerLat)/(lonHalfLength*lonHalfLength);

                            if (elemEq <= 1)
                                    retValue = true;
                        }
                    }
                    break;
                case GeoZoneShapeType.Polygon:
                    // Longitude is passed as x and latitude as y, which matches Polygon's
                    // Edge.Classify comparing x to Lon and y to Lat.
                    retValue = Polygon.CheckPointInZone(zone.GeoPoints, lon, lat);
                    break;
            }
            
            // A shape value that matches no case falls through and returns false.
            return retValue;    
        }

        /// <summary>
        /// Same logic for the Scout business-object GeoZone, whose shape enum comes from
        /// Scout.SystemTables.Enums.
        /// </summary>
        public static bool CheckPointInZone(this Scout.SystemTables.BusinessObjects.GeoZone zone,  double lat, double lon)
        {
            bool retValue = false;

            switch (zone.Shape)
            {
                case Scout.SystemTables.Enums.GeoZoneShapeType.Rectangle:
                    if (lat >= zone.SouthLat
                        && lat <= zone.NorthLat
                        && lon >= zone.WestLon
                        && lon <= zone.EastLon)
                    {
                        retValue = true;
                    }
                    break;
                case Scout.SystemTables.Enums.GeoZoneShapeType.Ellipse:
                    if (lat >= zone.SouthLat
                        && lat <= zone.NorthLat
                        && lon >= zone.WestLon
                        && lon <= zone.EastLon)
                    {
                        double lonHalfLength = (zone.NorthLat - zone.SouthLat) / 2;
                        double latHalfLength = (zone.EastLon - zone.WestLon) / 2;

                        double centerLon = zone.WestLon + latHalfLength;
                        double centerLat = zone.SouthLat + lonHalfLength;

                        if (latHalfLength != 0 && lonHalfLength != 0)
                        {
                            double elemEq = (lon - centerLon) * (lon - centerLon) / (latHalfLength * latHalfLength)
                                + (lat - centerLat) * (lat - centerLat) / (lonHalfLength * lonHalfLength);

                            if (elemEq <= 1)
                                retValue = true;
                        }
                    }
                    break;
                case Scout.SystemTables.Enums.GeoZoneShapeType.Polygon:
                    retValue = Polygon.CheckPointInZone(zone.GeoPoints, lon, lat);
                    break;
            }

            return retValue;
        }
    }
}
