using System;

namespace Scout.Interfaces
{
    /// <summary>
    /// A span of time of a track.
    /// </summary>
    public interface IPeriod
    {
        DateTime BeginDateTime { get; set; }

        DateTime EndDateTime { get; set; }
    }
}
