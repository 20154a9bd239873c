/*
 * Chooses whether enumeration covers items within or beyond a bounding box.
 */
namespace SplitTree
{
    public enum EnumeratorType
    {
        WithinBoundingBox,
        BeyondBoundingBox
    }
}
