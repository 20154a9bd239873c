/*
 * Enumerates chart choices, numbered from zero in declared order, so None equals 3.
 */
namespace ZalbeNex.Core.Forms
{
    public enum ChartType
    {
        OriginalValues,
        CalibratedValues,
        CalibrationCharacteristic,
        None
    }
}
