/*
 * Classifies driving-style events; numbering starts at 1, so zero names none.
 */
namespace ZalbeNex.Reporting.Objects
{
    internal enum DrivingStyleEventType
    {
        Acceleration = 1,
        Brake,
        AllowedSpeedOverdraft,
        CriticalSpeedOverdraft,
    }
}
