/*
 * Converts geo-zone groups between two object models in both directions: Scout business objects to
 * DAO entities, and DAO entities back into new Scout business objects. Each method walks groups,
 * then their zones, then each zone's points, copying fields and linking every child to its parent.
 * Integer ids on the produced objects come from hashing a UniqueId, so ids on the two sides are
 * unrelated. The second method therefore records the old-to-new zone id mapping in a dictionary
 * and rewrites matching rows of an event-rule table so they refer to the new zones.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Scout.SystemTables.BusinessObjects;

namespace ZalbeNex.Database {

    public static class GeoZoneConvertHelper {

        /// <summary>
        /// Builds DAO groups from business-object groups; the input list is only read, and the
        /// output keeps its order.
        /// </summary>
        public static List<ZalbeNex.Database.DAO.Entities.GeoZoneGroup> ConvertGeoZones(List<global::Scout.SystemTables.BusinessObjects.GeoZoneGroup> geoZoneGroups) {
            List<ZalbeNex.Database.DAO.Entities.GeoZoneGroup> daoList = new List<ZalbeNex.Database.DAO.Entities.GeoZoneGroup>();

            foreach (var geoZoneGroup in geoZoneGroups) {
                ZalbeNex.Database.DAO.Entities.GeoZoneGroup daoGeoZoneGroup = new ZalbeNex.Database.DAO.Entities.GeoZoneGroup();
                daoGeoZoneGroup.AddressSearch = geoZoneGroup.AddressSearch;
                daoGeoZoneGroup.ArgbColor = geoZoneGroup.ArgbColor;
                daoGeoZoneGroup.Color = geoZoneGroup.Color;
                // A null Visible leaves IsVisible at its default value rather than copying a null.
                if (geoZoneGroup.Visible != null) {
                    daoGeoZoneGroup.IsVisible = geoZoneGroup.Visible.Value;
                }
                daoGeoZoneGroup.Name = geoZoneGroup.Name;
                daoGeoZoneGroup.ZoomLevel = geoZoneGroup.ZoomLevel;
                // The DAO id is the hash code of the source UniqueId, and the same value is copied
                // into each child zone's GroupId below, which keeps parent and children
                // consistent.
                daoGeoZoneGroup.Id = geoZoneGroup.UniqueId.GetHashCode();

                foreach (var geoZone in geoZoneGroup.GeoZones) {
                    ZalbeNex.Database.DAO.Entities.GeoZone daoGeoZone = new ZalbeNex.Database.DAO.Entities.GeoZone();
                    daoGeoZone.AddressSearch = geoZone.AddressSearch;
                    daoGeoZone.ArgbColor = geoZone.ArgbColor;
                    daoGeoZone.Color = geoZone.Color;
                    daoGeoZone.EastLon = geoZone.EastLon;
                    daoGeoZone.Group = daoGeoZoneGroup;
                    daoGeoZone.Name = geoZone.Name;
                    daoGeoZone.NorthLat = geoZone.NorthLat;
                    daoGeoZone.ShapeType = (int)(geoZone.ShapeType);
                    daoGeoZone.SignatureSize = geoZone.SignatureSize;
                    daoGeoZone.SignatureZoomLevel = (int)(geoZone.SignatureZoomLevel);
                    daoGeoZone.SouthLat = geoZone.SouthLat;
                    daoGeoZone.Visible = geoZone.IsVisible;
                    daoGeoZone.WestLon = geoZone.WestLon;
                    daoGeoZone.ZoomLevel = (int)(geoZone.ZoomLevel);
                    daoGeoZone.Id = geoZone.UniqueId.GetHashCode();
                    daoGeoZone.GroupId = daoGeoZoneGroup.Id;
                    daoGeoZone.Width = geoZone.Width;
                    daoGeoZoneGroup.GeoZones.Add(daoGeoZone);

                    // Points are added in ascending Position order; no Position value is copied,
                    // so the order of the DAO list is what carries it.
                    foreach (var geoPoint in geoZone.GeoPoints.OrderBy(point => point.Position)) {
                        ZalbeNex.Database.DAO.Entities.GeoPoint daoGeoPoint = new ZalbeNex.Database.DAO.Entities.GeoPoint();
                        daoGeoPoint.Lat = geoPoint.Lat;
                        daoGeoPoint.Lon = geoPoint.Lon;
                        daoGeoZone.GeoPoints.Add(daoGeoPoint);
                    }
                }
                daoList.Add(daoGeoZoneGroup);
            }
            return daoList;
        }

        /// <summary>
        /// Builds new business-object groups from DAO groups. eventRuleGeoZone may be null.
        /// dictionaryIds is filled as a side effect and must not already hold any source zone id,
        /// because Dictionary.Add throws on a duplicate key.
        /// </summary>
        public static List<GeoZoneGroup> ConvertGeoZones(List<global::ZalbeNex.Database.DAO.Entities.GeoZoneGroup> geoZoneGroups, DataTable eventRuleGeoZone, Dictionary<long, long> dictionaryIds) {
            List<GeoZoneGroup> daoList = new List<GeoZoneGroup>();
            foreach (var geoZoneGroup in geoZoneGroups) {
                GeoZoneGroup daoGeoZoneGroup = new GeoZoneGroup();
                daoGeoZoneGroup.AddressSearch = geoZoneGroup.AddressSearch;
                daoGeoZoneGroup.ArgbColor = geoZoneGroup.ArgbColor;
                daoGeoZoneGroup.Color = geoZoneGroup.Color;
                if (geoZoneGroup.IsVisible != null) {
                    daoGeoZoneGroup.Visible = geoZoneGroup.IsVisible.Value;
                }
                daoGeoZoneGroup.Name = geoZoneGroup.Name;
                daoGeoZoneGroup.ZoomLevel = geoZoneGroup.ZoomLevel;
                // The id hashes the new group's own UniqueId and not anything from the source
                // group, so it does not match the source group's Id.
                daoGeoZoneGroup.Id = daoGeoZoneGroup.UniqueId.GetHashCode();

                foreach (var geoZone in geoZoneGroup.GeoZones) {
                    GeoZone daoGeoZone = new GeoZone();
                    if (eventRuleGeoZone != null) {
                        // Rows whose GeoZone column equals the old zone id get GeoZoneId rewritten
                        // to the new zone's UniqueId text; for zone 42 the filter is GeoZone=42.
                        // Only the new zone's UniqueId is needed, which is why this can run before
                        // the other fields are copied.
                        DataRow[] coords = eventRuleGeoZone.Select(("GeoZone=" + geoZone.Id));
                        for (int k = 0; k < coords.Length; k++) {
                            coords[k]["GeoZoneId"] = daoGeoZone.UniqueId.ToString();
                        }
                    }

                    daoGeoZone.AddressSearch = geoZone.AddressSearch;
                    daoGeoZone.ArgbColor = geoZone.ArgbColor;
                    daoGeoZone.Color = geoZone.Color;
                    daoGeoZone.EastLon = geoZone.EastLon;
                    daoGeoZone.Name = geoZone.Name;
                    daoGeoZone.NorthLat = geoZone.NorthLat;
                    // ShapeType is narrowed to byte and the zoom levels are widened to long to
                    // match the business-object property types.
                    daoGeoZone.ShapeType = (byte)(geoZone.ShapeType);
                    daoGeoZone.SignatureSize = geoZone.SignatureSize;
                    daoGeoZone.SignatureZoomLevel = (long)geoZone.SignatureZoomLevel;
                    daoGeoZone.SouthLat = geoZone.SouthLat;
                    daoGeoZone.Visible = geoZone.IsVisible;
                    daoGeoZone.WestLon = geoZone.WestLon;
                    daoGeoZone.ZoomLevel = (long)geoZone.ZoomLevel;
                    daoGeoZone.GroupId = daoGeoZoneGroup.Id;
                    daoGeoZone.GeoZoneGroupId = daoGeoZoneGroup.UniqueId;
                    daoGeoZone.GeoZoneGroup = daoGeoZoneGroup;
                    daoGeoZone.Width = geoZone.Width;
                    daoGeoZone.Id = daoGeoZone.UniqueId.GetHashCode();
                    daoGeoZoneGroup.GeoZones.Add(daoGeoZone);
                    // Records the old DAO zone id against the new zone id for the caller.
                    dictionaryIds.Add(geoZone.Id, daoGeoZone.Id);

                    // Positions are rebuilt from enumeration order as 0, 1, 2 and so on, matching
                    // the ascending-Position order in which the other converter reads points.
                    int index = 0;
                    foreach (var geoPoint in geoZone.GeoPoints) {
                        GeoPoint daoGeoPoint = new GeoPoint();
                        daoGeoPoint.Lat = geoPoint.Lat;
                        daoGeoPoint.Lon = geoPoint.Lon;
                        daoGeoPoint.GeoZone = daoGeoZone;
                        daoGeoPoint.ZoneId = daoGeoZone.UniqueId;
                        daoGeoPoint.Position = index;
                        daoGeoZone.GeoPoints.Add(daoGeoPoint);
                        index++;
                    }
                }
                daoList.Add(daoGeoZoneGroup);
            }
            return daoList;
        }

    }

}
