/*
 * How a planned item repeats: once, every day, or on work days only.
 */
namespace ZalbeNex.Core.Reports.PlanningTool
{
    public enum DailyRepeat
    {
        Once,
        EveryDay,
        WorkDay
    }
}
