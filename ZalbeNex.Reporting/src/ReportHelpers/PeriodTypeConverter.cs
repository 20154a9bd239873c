/*
 * Maps Tral to Move; any other period type is cast through its byte value to DataType, so the two
 * enums must share numeric values.
 */
using ZalbeNex.Reports.Fuel;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public static class PeriodTypeConverter
    {
        public static DataType ToDataType(this PeriodType type)
        {
            if (type == PeriodType.Tral)
                return DataType.Move;

            return (DataType) (byte) type;
        }
    }
}
