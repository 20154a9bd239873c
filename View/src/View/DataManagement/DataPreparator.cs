/*
 * Prepares loaded map data for display, and does all of it in the constructor. The map objects
 * first initialize their data. The overall geographic borders of every POI, polyline and polygon
 * then define a RegionPlan. Each object's data borders are finally converted through that region
 * into a metric bounding box. MapRegion and its read-only form Region return the same region,
 * ready once construction finishes, and Dispose empties the shared MapObjects collections.
 */
using System;
using View.Objects;
using View.Levels;
using Data;
using MapData;
using View.PlaneSystem;
using Log;
using MapData.Objects;
using MapData.ObjectData;

namespace View.DataManagement
{
    public class DataPreparator: IDataPreparator, IDisposable
    {
        private ILoggerWrite _logger;

        private MapHeader _mapHeader;
        private MapObjects _mapObjects;

        private RegionPlan _mapRegion;

        public DataPreparator(MapHeader mapHeader, MapObjects mapObjects, ILoggerWrite logger)
        {
            _mapHeader = mapHeader;
            _mapObjects = mapObjects;
            _logger = logger;

            _logger.AddMessage("Map data initialization started..");
            initialize();
        }

        /// <summary>
        /// Projects geographic borders into plan metres through the region: longitude maps to x and
        /// latitude to y. The lower-left corner comes from (LonMin, LatMin) and the upper-right
        /// from (LonMax, LatMax).
        /// </summary>
        private static Data.BoundingBox calcBoundingBox(Data.Borders borders, IRegionPlanReadonly region)
        {
            double l = region.LonToM(borders.LonMin);
            double b = region.LatToM(borders.LatMin);
            double r = region.LonToM(borders.LonMax);
            double t = region.LatToM(borders.LatMax);

            return new BoundingBox(new Data.Vector(l, b), new Data.Vector(r, t));
        }

        /// <summary>
        /// Starts from a fresh Borders and widens it with each POI, polyline and polygon in turn.
        /// With no objects the result is whatever a new Borders holds.
        /// </summary>
        private static Borders calcMapBorders(MapObjects mapObjects)
        {
            var borders = new Borders();

            foreach (var poi in mapObjects.POIs.Values)
                borders.Include(poi.Borders);

            foreach (var polyline in mapObjects.POLYLINEs.Values)
                borders.Include(polyline.Borders);

            foreach (var polygon in mapObjects.POLYGONs.Values)
                borders.Include(polygon.Borders);

            return borders;
        }

        /// <summary>
        /// Objects hold level-keyed lists of data items, and every item gets its own box.
        /// initialize calls this only after the region exists and InitializeAllData has run.
        /// </summary>
        private static void createBoundingBoxes(IRegionPlanReadonly mapRegion, MapObjects mapObjects)
        {
            foreach (var poi in mapObjects.POIs.Values)
            {
                foreach (var dataPOIs in poi)
                    foreach (var aData in dataPOIs.Value)
                        aData.BoundingBox = calcBoundingBox(aData.Borders, mapRegion);
            }

            foreach (var polygon in mapObjects.POLYGONs.Values)
            {
                foreach (var dataPOLYGONs in polygon)
                    foreach (var aData in dataPOLYGONs.Value)
                        aData.BoundingBox = calcBoundingBox(aData.Borders, mapRegion);
            }

            foreach (var polyline in mapObjects.POLYLINEs.Values)
            {
                foreach (var dataPOLYLINEs in polyline)
                    foreach (var aData in dataPOLYLINEs.Value)
                        aData.BoundingBox = calcBoundingBox(aData.Borders, mapRegion);
            }
        }

        private static RegionPlan createMapRegion(MapObjects mapObjects)
        {
            // The region is built from the map borders first, because its own bounding box is
            // projected through that same region. calcMapBorders is evaluated once for each of the
            // two steps.
            var region = new RegionPlan(calcMapBorders(mapObjects));

            region.BoundingBox = calcBoundingBox(calcMapBorders(mapObjects), region);
            return region;
        }

        private void initialize()
        {
            _logger.AddMessage("Initializing map-objects' descriptions");
            
            // Runs before any borders are read, so the border and box steps below work on
            // initialized object data.
            _mapObjects.InitializeAllData();

            _logger.AddMessage("Creating map region..");
            _mapRegion = createMapRegion(_mapObjects);

            _logger.AddMessage("Borders: Lat(" + _mapRegion.Borders.LatMin + " - " + _mapRegion.Borders.LatMax
                                         + "), Lon(" + _mapRegion.Borders.LonMin + " - " + _mapRegion.Borders.LonMax + ").");

            _logger.AddMessage("Creating bounding boxes for map objects..");

            createBoundingBoxes(_mapRegion, _mapObjects);
        }

        #region IDataPreparator Members

        public int LevelCount
        {
            get { return _mapHeader.LevelCount; }
        }

        public MapHeader MapHeader
        {
            get
            {
                return _mapHeader;
            }
        }

        public MapObjects MapObjects
        {
            get
            {
                return _mapObjects;
            }
        }

        public RegionPlan MapRegion
        {
            get { return _mapRegion; }
        }

        public IRegionPlanReadonly Region
        {
            get { return _mapRegion; }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Clears the collections of the MapObjects passed in, so every other holder of that
        /// instance sees them emptied too. MapObjects still returns the same, now empty, object
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            _mapObjects.Cities.Clear();
            _mapObjects.Countries.Clear();
            _mapObjects.ORGs.Clear();
            _mapObjects.POIs.Clear();
            _mapObjects.POLYGONs.Clear();
            _mapObjects.POLYLINEs.Clear();
            _mapObjects.Regions.Clear();
        }

        #endregion
    }
}
