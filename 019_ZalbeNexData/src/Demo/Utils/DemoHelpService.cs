using System;
using System.Collections.Generic;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;

namespace ZalbeNex.Data.Demo.Utils
{
    /// <summary>
    /// Where the forms, routes and zones load a terminal's track.
    /// </summary>
    public static class DemoHelpService
    {
        /// <summary>
        /// The terminal's points between the two times, as DataLoader reads them from its track
        /// database; empty when the terminal has none.
        /// </summary>
        public static List<RoutePoint> LoadDataTrack(Terminal terminal, DateTime beginDateTime, DateTime endDateTime)
        {
            return DataLoader.LoadDataTrack(terminal, beginDateTime, endDateTime);
        }
    }
}
