using System;

namespace Scout.Interfaces
{
    /// <summary>
    /// A span of time with the fuel levels at its ends and the fuel spent in it, which the fuel totals fill in.
    /// </summary>
    public interface IFuelPeriod
    {
        DateTime BeginDateTime { get; set; }

        DateTime EndDateTime { get; set; }

        double BeginFuelLevel { get; set; }

        double EndFuelLevel { get; set; }

        double FuelSpent { get; set; }
    }
}
