/*
 * Lower and upper bit-count bounds kept as the enum values Min and Max.
 */
namespace PolishFormat
{
    public enum Bits
    {
        Min = 10,
        Max = 26
    }
}
