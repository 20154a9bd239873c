/*
 * Read-only switches for optional report extras: debug and detailed reports, extra charts,
 * detailed fuel-spent detection, and move average speed.
 */
namespace ZalbeNex.Core.Views
{
    public interface IAdditionalReportParams
    {
        bool BuildDebugReport { get; }
        bool BuildDetailedReport { get; }
        bool BuildExtraCharts { get; }
        bool DetectDetailedFuelSpent { get; }
        bool CalculateMoveAverageSpeed { get; }
    }
}
