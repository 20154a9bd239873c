using System;

namespace Scout.Interfaces
{
    /// <summary>
    /// A fuel value at a moment: a sensor reading or a level the analysis worked out.
    /// </summary>
    public interface IFuelInfo
    {
        DateTime Date { get; set; }

        double Value { get; set; }

        /// <summary>
        /// A copy: changing it leaves this value as it is.
        /// </summary>
        IFuelInfo Clone();
    }
}
