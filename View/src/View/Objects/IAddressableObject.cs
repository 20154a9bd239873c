/*
 * Read-only address data of a map object: label, map ID, city, street and house.
 */
namespace View.Objects
{
    public interface IAddressableObject
    {
        string Label { get; }

        int MapID { get; }

        int CityIndex { get; }

        string StreetName { get; }

        string House { get; }
    }
}
