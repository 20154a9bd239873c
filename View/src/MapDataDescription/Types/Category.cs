/*
 * Categories used to group map objects, each given an explicit integer code from 0 to 28.
 */
namespace MapDataDescription.Types
{
    /// <summary>
    /// Используется для разграничения объек
    /// </summary>
    public enum Category
    {
        /// <summary>
        /// Values are set explicitly, so a category stored as an integer keeps its meaning even if
        /// members are reordered.
        /// </summary>
        Roads       = 0,
        Boundaries  = 1,
        Elevation   = 2,
        Cities      = 3,
        Labels      = 4,
        Food        = 5,
        Lodging     = 6,
        Attractions = 7,
        Entertainment  = 8,
        Shopping       = 9,
        Services       = 10,
        EmrgGov        = 11,
        Transport      = 12,
        Religion       = 13,
        Education      = 14,
        Sports         = 15,
        Recreation     = 16,
        Water          = 17,
        Land           = 18,
        ManMade        = 19,
        Building       = 20,
        Auto           = 21,
        Aviation       = 22,
        Marine         = 23,
        MarineNavaids  = 24,
        MarineDanger   = 25,
        Others         = 26,
        Unknown        = 27,
        Custom         = 28,
    }
}
