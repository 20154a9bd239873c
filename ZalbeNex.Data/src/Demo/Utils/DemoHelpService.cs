using System;
using System.Collections.Generic;
using ZalbeNex.Data.Demo.Abstract;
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

        /// <summary>
        /// The form the reports call, with the demo flag and the demo's date controller: the program has no
        /// demo track of its own (nothing implements ICurrentDateController), so the track is read at the
        /// asked times from the terminal's database in both cases.
        /// </summary>
        public static List<RoutePoint> LoadDataTrack(Terminal terminal, bool isDemo, DateTime beginDateTime, DateTime endDateTime,
            ICurrentDateController currentDateController)
        {
            return LoadDataTrack(terminal, beginDateTime, endDateTime);
        }
    }
}
