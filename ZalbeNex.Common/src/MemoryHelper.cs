using System;
using System.Diagnostics;

namespace ZalbeNex.Common
{
    /// <summary>
    /// How much of a track the program may still load.
    /// </summary>
    public static class MemoryHelper
    {
        /// <summary>
        /// The memory that a 32-bit process may use at most.
        /// </summary>
        private const long AddressSpace = 2L * 1024 * 1024 * 1024;

        /// <summary>
        /// What one loaded track point takes, with the copies that the reports and graphs make of it.
        /// </summary>
        private const long PointSize = 10 * 1024;

        /// <summary>
        /// The number of track points that fit in the memory this process has not taken yet.
        /// </summary>
        public static long MaxPointsCount()
        {
            using (var process = Process.GetCurrentProcess())
            {
                return Math.Max(0, AddressSpace - process.PrivateMemorySize64) / PointSize;
            }
        }
    }
}
