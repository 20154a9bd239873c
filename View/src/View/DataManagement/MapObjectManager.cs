/*
 * Builds the per-level view of the map and answers visibility queries for the current view.
 * Initialize must be called once before use. It creates the ObjectHelper shared by all wrapped
 * objects, wraps each POI, polygon and polyline, and spreads their data items over Level instances
 * by level range. Last, it links each organisation record to its owning object by id.
 * SetActualScale must be called before any GetVisibleObjects call, because the level is chosen
 * from that scale through the LevelScaleRanger. SetActualRect supplies the area that is pushed
 * into that level together with the scale.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Data;
using MapData.Objects;
using MapData.ObjectData;

using Log;
using View.Intersection;
using View.Objects;
using View.DataObjects;
using View.PlaneSystem;
using View.Levels;
using MyLib;
using System.Collections.ObjectModel;

namespace View.DataManagement
{
    public class MapObjectManager:IMapObjectManager, IDisposable
    {
        private ObjectHelper _objectHelper;

        /// <summary>
        /// Keys run from 0 to LevelCount-1, filled by createLevels.
        /// </summary>
        private Dictionary<int, ILevel> _levels;

        private BoundingBox _currentMapRect;
        /// <summary>
        /// NaN marks "no scale yet"; VisibleLevel throws while it stays NaN.
        /// </summary>
        private double _currentMapScaleMPerMm = double.NaN;

        private ILoggerWrite _logger;

        /// <summary>
        /// Handed to every object through the ObjectHelper, so labels of all object kinds are
        /// checked for overlap against one another.
        /// </summary>
        private IntersectableCollection _labelIntersects = new IntersectableCollection();

        private IDataPreparator _mapDataModel;

        private ObjectStateManager _objectStateManager = new ObjectStateManager();

        private IPlane _plane;

        private LevelScaleRanger _levelScaleRanger;
        private Dictionary<int, PoiObject> _poiObjects = new Dictionary<int, PoiObject>();
        private Dictionary<int, PolygonObject> _polygonObjects = new Dictionary<int, PolygonObject>();
        private Dictionary<int, PolylineObject> _polylineObjects = new Dictionary<int, PolylineObject>();

        /// <summary>
        /// Ids must be unique across POIs, polygons and polylines together, since Add throws on a
        /// duplicate; bindOrgsToObjects looks owners up here.
        /// </summary>
        private Dictionary<int, BaseObject> _allObjects = new Dictionary<int, BaseObject>();

        /// <summary>
        /// Static, so each bindOrgsToObjects call replaces the table seen by every instance.
        /// </summary>
        private static Dictionary<int, Objects.Org> _orgsById;

        public MapObjectManager(IDataPreparator mapDataModel, IPlane plane, ILoggerWrite logger, LevelScaleRanger levelScaleRanger)
        {
            _mapDataModel = mapDataModel;
            _plane = plane;
            _logger = logger;
            _levelScaleRanger = levelScaleRanger;
        }

        /// <summary>
        /// Needs _allObjects filled by createLevels first. An organisation pointing at an unknown
        /// object id throws AssertException, and a repeated org id makes Add throw.
        /// </summary>
        private void bindOrgsToObjects()
        {
            _orgsById = new Dictionary<int, Objects.Org>(_mapDataModel.MapObjects.ORGs.Count);
            
            BaseObject baseObject;
            
            foreach (var org in _mapDataModel.MapObjects.ORGs.Values)
            {
                var orgObject = new Objects.Org(org);
                if (!_allObjects.TryGetValue(org.ObjectId, out baseObject))
                    throw new AssertException("Object Id = " + org.ObjectId + " was not found!");

                orgObject.MapObject = baseObject;
                baseObject.AddOrg(orgObject);

                _orgsById.Add(orgObject.OrgId, orgObject);
            }
        }

        /// <summary>
        /// Creates one Level per header level, then adds each data item to every level from its
        /// start key up to its object's EndLevel. For example, an item keyed 1 of an object with
        /// EndLevel 3 lands in levels 1, 2 and 3.
        /// </summary>
        private void createLevels()
        {
            _logger.AddMessage("Crating levels..");
            int levelsCount = _mapDataModel.MapHeader.LevelCount;

            _levels = new Dictionary<int, ILevel>(levelsCount);

            int i;
            ILevel level;
            for (i = 0; i < levelsCount; i++)
            {
                level = new Level(i);
                _levels.Add(i, level);
            }

            PoiObject poiObject;
            int l;
            foreach (var poi in _mapDataModel.MapObjects.POIs.Values)
            {
                poiObject = new PoiObject(poi, _objectHelper);

                foreach (var dataPois in poiObject)
                    foreach (var aData in dataPois.Value)
                    {
                        l = dataPois.Key;
                        // With do-while the start level is always added, even when EndLevel is
                        // below it. A level index at or above LevelCount is logged and the
                        // remaining levels are skipped.
                        do
                            if (_levels.Count > l)
                                _levels[l++].AddData(aData);
                            else
                            {
                                // The message is one-based: with 3 levels, l = 3 is reported as
                                // level 4.
                                _logger.AddMessage("wrong map format: levels count is less then used level(" + (l + 1) + ")");
                                break;
                            }
                        while (l <= poi.EndLevel);
                    }

                _poiObjects.Add(poiObject.Map_Id, poiObject);
                _allObjects.Add(poiObject.Map_Id, poiObject);
            }

            PolygonObject polygonObject;

            int k;
            foreach (var polygon in _mapDataModel.MapObjects.POLYGONs.Values)
            {
                polygonObject = new PolygonObject(polygon, _objectHelper);

                foreach (var dataPolygons in polygonObject)
                    foreach (var aData in dataPolygons.Value)
                    {
                        k = dataPolygons.Key;
                        // Same level spreading as for POIs, bounded by the polygon's EndLevel.
                        do
                            if (_levels.Count > k)
                                _levels[k++].AddData(aData);
                            else
                            {
                                _logger.AddMessage("wrong map format: levels count is less then used level(" + (k + 1) + ")");
                                break;
                            }
                        while (k <= polygon.EndLevel);
                    }

                _polygonObjects.Add(polygonObject.Map_Id, polygonObject);
                _allObjects.Add(polygonObject.Map_Id, polygonObject);
            }

            PolylineObject polylineObject;
            int j;
            foreach (var polyline in _mapDataModel.MapObjects.POLYLINEs.Values)
            {
                polylineObject = new PolylineObject(polyline, _objectHelper);

                foreach (var dataPolylines in polylineObject)
                    foreach (var aData in dataPolylines.Value)
                    {
                        j = dataPolylines.Key;
                        // Same level spreading, bounded by the polyline's EndLevel.
                        do
                            if (_levels.Count > j)
                                _levels[j++].AddData(aData);
                            else
                            {
                                _logger.AddMessage("wrong map format: levels count is less then used level(" + (j + 1) + ")");
                                break;
                            }
                        while (j <= polyline.EndLevel);
                    }

                _polylineObjects.Add(polylineObject.Map_Id, polylineObject);
                _allObjects.Add(polylineObject.Map_Id, polylineObject);
            }

            // Levels finalise their data only after all three object kinds are added.
            foreach (var level_ in _levels.Values)
                level_.PrepareDataToWork();

        }

        private void createObjectHelper()
        {
            _objectHelper = new ObjectHelper(_objectStateManager, _plane, _labelIntersects);
        }

        /// <summary>
        /// Each overload picks the level for the current scale and forwards the query; minVisLength
        /// is passed through unchanged.
        /// </summary>
        public void GetVisibleObjects(out ReadOnlyCollection<DataPoi> pois)
        {
            prepareCurrentLevel().GetVisibleObjects(out pois);
        }

        public void GetVisibleObjects(out ReadOnlyCollection<DataPolygon> polygons, double minVisLength)
        {
            prepareCurrentLevel().GetVisibleObjects(out polygons, minVisLength);
        }

        public void GetVisibleObjects(out ReadOnlyCollection<DataPolyline> polylines, double minVisLength)
        {
            prepareCurrentLevel().GetVisibleObjects(out polylines, minVisLength);
        }

        /// <summary>
        /// Order matters: objects are wrapped with the helper, and organisations can be bound only
        /// once every object is in _allObjects.
        /// </summary>
        public void Initialize()
        {
            createObjectHelper();
            createLevels();
            bindOrgsToObjects();
        }

        /// <summary>
        /// Pushes the latest rect and scale into the chosen level before every query. The ranger
        /// must return a key from 0 to LevelCount-1, or the dictionary lookup throws.
        /// </summary>
        private ILevel prepareCurrentLevel()
        {
            int currentLevel = VisibleLevel;

            ILevel level = _levels[currentLevel];

            level.SetActualRect(_currentMapRect);
            level.SetActualScale(_currentMapScaleMPerMm);

            return level;
        }

        /// <summary>
        /// Returns true if all objects were selected
        /// </summary>
        public bool SelectObjects(ReadOnlyCollection<int> objectIds)
        {
            // An empty list counts as all selected.
            if (objectIds.Count == 0)
                return true;

            bool selected = true;

            PoiObject poiObject;
            PolygonObject polygonObject;
            PolylineObject polylineObject;
            foreach (var objectId in objectIds)
            {
                // POIs are tried first, then polygons, then polylines. An id found in none makes
                // the result false, but the remaining ids are still selected.
                if (_poiObjects.TryGetValue(objectId, out poiObject))
                    poiObject.SetSelected();
                else if (_polygonObjects.TryGetValue(objectId, out polygonObject))
                    polygonObject.SetSelected();
                else if (_polylineObjects.TryGetValue(objectId, out polylineObject))
                    polylineObject.SetSelected();
                else
                    selected = false;
            }

            return selected;
        }

        public void SetActualRect(BoundingBox rect)
        {
            _currentMapRect = rect;
        }

        public void SetActualScale(double mPerMm)
        {
            _currentMapScaleMPerMm = mPerMm;
        }

        #region IMapObjectManager Members

        public IntersectableCollection LabelIntersects
        {
            get { return _labelIntersects; }
        }

        public int VisibleLevel
        {
            get
            {
                if (double.IsNaN(_currentMapScaleMPerMm))
                    throw new AssertException("Map scale must be set firstly!");

                return _levelScaleRanger.GetLevelByScale(_currentMapScaleMPerMm);
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            _objectStateManager.Dispose();

            _poiObjects.Clear();
            _polygonObjects.Clear();
            _polylineObjects.Clear();

            _allObjects.Clear();
        }

        #endregion
    }
}
