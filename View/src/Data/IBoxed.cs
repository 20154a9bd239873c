using Data;

// ReSharper disable once CheckNamespace
namespace Data
{
    /// <summary>
    /// Gives an object's bounding box.
    /// </summary>
    public interface IBoxed
    {
        BoundingBox BoundingBox { get; }
    }
}
