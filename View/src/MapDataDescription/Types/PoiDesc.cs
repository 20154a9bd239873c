/*
 * Point-of-interest description; it adds no members to ObjectDesc.
 */
namespace MapDataDescription.Types
{
    public class PoiDesc : ObjectDesc
    {
    }
}
