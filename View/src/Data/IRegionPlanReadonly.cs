// ReSharper disable once CheckNamespace
namespace Data
{
    /// <summary>
    /// Read-only view of a region plan: it converts between latitude or longitude and metre values
    /// and exposes the borders, bounding box, center and extent.
    /// </summary>
    public interface IRegionPlanReadonly
    {
        double LatToM(Lat lat);

        double LonToM(Lon lon);

        Lat MToLat(double met);

        Lon MToLon(double met);

        Borders Borders { get; }

        BoundingBox BoundingBox { get; }

        Node Center { get; }

        Node Extent { get; }

        double MPerLat { get; }

        double MPerLon { get; }
    }
}
