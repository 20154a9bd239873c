/*
 * Selects one of three report forms; Detailed is the default value 0.
 */
namespace ZalbeNex.Reporting.Options.Params
{
    public enum ReportType
    {
        Detailed,
        ResultDayAndGeneral,
        General
    }
}
