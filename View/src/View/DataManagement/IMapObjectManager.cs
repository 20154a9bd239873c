/*
 * Manages map objects for display. The caller sets the visible rectangle and scale and asks for
 * the visible POIs, polygons and polylines, with polygons and polylines filtered by a minimum
 * visible length. It also selects objects by ID and exposes label intersections and the visible
 * level.
 */
using System.Collections.ObjectModel;
using Data;
using View.DataObjects;

namespace View.DataManagement
{
    public interface IMapObjectManager
    {
        void Initialize();
        void SetActualScale(double mPerMm);
        void GetVisibleObjects(out ReadOnlyCollection<DataPoi> poiData);
        void GetVisibleObjects(out ReadOnlyCollection<DataPolygon> polygonData, double minVisLength);
        void GetVisibleObjects(out ReadOnlyCollection<DataPolyline> polylineData, double minVisLength);
        
        void SetActualRect(BoundingBox rect);
        bool SelectObjects(ReadOnlyCollection<int> objectIds);

        View.Intersection.IntersectableCollection LabelIntersects { get; }
        int VisibleLevel { get; }
        void Dispose();
    }
}
