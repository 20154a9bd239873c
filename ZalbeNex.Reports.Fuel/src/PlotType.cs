/*
 * Names two plot styles: Line as 0, Stick as 1.
 */
namespace ZalbeNex.Reports.Fuel
{
    public enum PlotType
    {
        Line = 0,
        Stick = 1
    }
}
