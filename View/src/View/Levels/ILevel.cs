/*
 * One map level. It takes POI, polygon and polyline data, prepares it through PrepareDataToWork,
 * and returns the objects visible for the set rectangle and scale, with polygons and polylines
 * filtered by minimum visible length.
 */
using System.Collections.ObjectModel;
using Data;
using View.DataObjects;

namespace View.Levels
{
    public interface ILevel
    {
        // данные
        void AddData(DataPoi   dataPoi);
        void AddData(DataPolygon dataPolygon);
        void AddData(DataPolyline dataPolyline);

        // данные для рендернга
        void SetActualRect(BoundingBox rect);
        void SetActualScale(double mPerMm);
        void GetVisibleObjects(out ReadOnlyCollection<DataPoi> poiData);
        void GetVisibleObjects(out ReadOnlyCollection<DataPolygon> polygonData, double minVisLength);
        void GetVisibleObjects(out ReadOnlyCollection<DataPolyline> polylineData, double minVisLength);

        void PrepareDataToWork();
    }
}
