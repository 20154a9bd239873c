/*
 * Names report columns: date and identity, fuel volumes and spending, route and speed, engine
 * times, and break, stop and move figures.
 */
namespace ZalbeNex.Reporting.Options.Columns
{
    public enum Columns
    {
        /// <summary>
        /// Values run 0 to 31 in declaration order, so inserting a member renumbers every member
        /// after it.
        /// </summary>
        DailyDate,
        ObjectName,
        GarageNo,
        TerminalId,
        TotalFillings,
        FillingsCount,
        TotalDrains,
        DrainsCount,
        StartFuelVolume,
        EndFuelVolume,
        FuelSpent,
        FuelSpentDuringMoves,
        FuelSpentIdle,
        FuelSpentActiveWork,
        FuelSpentInBreak,
        TotalRoutePath,
        MaxSpeed,
        AverageSpeed,
        TimeOfEngineStart,
        TimeOfEngineStop,
        TimeOfEngineIdle,
        TimeOfEngineActiveWork,
        ExtraWorkingTimeInfo,
        BreaksCount,
        ReservePowerTurnsCount,
        SummaryStopTime,
        SummaryMoveTime,
        FirstMoveTime,
        LastMoveTime,
        SummaryBreakTime,
        SummeryRezPowerTime,
        Drt
    }
}
