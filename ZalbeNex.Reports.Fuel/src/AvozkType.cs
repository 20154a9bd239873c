/*
 * Enumerates two kinds: Filling as 0, Draining as 1.
 */
namespace ZalbeNex.Reports.Fuel
{
    public enum AvozkType
    {
        Filling = 0,
        Draining = 1
    }
}
