/*
 * Exposes prepared map data: the header, the objects, the region plan in full and read-only form,
 * and the level count.
 */
using Data;
using MapData;

namespace View.DataManagement
{
    public interface IDataPreparator
    {
        MapHeader MapHeader { get; }
        MapObjects MapObjects { get; }
        RegionPlan MapRegion { get; }
        IRegionPlanReadonly Region { get; }
        int LevelCount { get; }
        void Dispose();
    }
}
