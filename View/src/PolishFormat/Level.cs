/*
 * Holds a single constant, MaxCount, as an enum value of 10.
 */
namespace PolishFormat
{
    public enum Level
    {
        MaxCount = 10
    }
}
