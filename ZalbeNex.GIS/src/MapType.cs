/*
 * Kinds of map source; explicit numbers keep each value's integer code fixed, and Ingit, 0, is the
 * default.
 */
namespace ZalbeNex.GIS
{
    public enum MapType
    {
        Ingit = 0,
        Panorama = 1,
        GoogleMaps = 2,
        CityGuide = 3,
        Resident = 4,
        PolishFormat = 5,
        Map2011 = 6,
        Gis33701 = 7
    }
}
