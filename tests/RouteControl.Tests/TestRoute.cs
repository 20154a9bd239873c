using System;
using System.Data;
using System.IO;
using System.Windows.Media;
using ZalbeNex.Core;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Routes;

namespace RouteControl.Tests
{
    /// <summary>
    /// A route eastwards along 55° north from 37° east, a point each km for 25 km, with the zones A, B and C at its
    /// 5th, 10th and 20th km (a km long), and the issue "Выпуск №1", planned to pass them at the times given, which
    /// the month's timetable of the day gives A123BC on that day. It is saved among the route control's routes,
    /// beside the program's settings; those and the route control's journal go at the end.
    /// </summary>
    internal sealed class TestRoute : IDisposable
    {
        /// <summary>
        /// 1 km eastwards at 55° north.
        /// </summary>
        public const double Km = 1 / 63.9655;

        public static readonly string Folder = Path.Combine(Path.GetDirectoryName(Config.FileName), "Routes");

        public TestRoute(DateTime day, params TimeSpan[] plan)
        {
            // what the process of a test that crashed left goes first
            if (Directory.Exists(Folder))
            {
                Dispose();
            }
            Track = new RouteTrack(Path.Combine(Folder, "East.rtz"));
            for (int km = 0; km <= 25; km++)
            {
                Track.Points.Add(new RouteTrackPoint(km.ToString(), string.Empty, 55.0, 37.0 + km * Km, km, RouteTackPointType.Inter));
            }
            var issue = new DataTable("Выпуск №1");
            var zones = new[] { "A", "B", "C" };
            var kms = new[] { 5, 10, 20 };
            for (int i = 0; i < zones.Length; i++)
            {
                Track.Zones.Add(new MapZone(zones[i], MapZoneShapeType.Rectangle, 54.995, 37.0 + (kms[i] - 0.5) * Km, 55.005, 37.0 + (kms[i] + 0.5) * Km,
                                            Colors.LightGreen, true, false, i + 1, 0));
                issue.Columns.Add(zones[i], typeof(TimeSpan));
            }
            issue.Rows.Add(plan[0], plan[1], plan[2]);
            Track.IssueDataSet.Tables.Add(issue);
            Track.Issues.Add(new Issue(issue.TableName, false) { Number = 1, Table = issue });

            var timeTable = new DataTable(string.Format("{0} {1}", day.ToString("MMMM"), day.Year));
            timeTable.Columns.Add("GarageNo", typeof(string));
            for (int i = 1; i <= DateTime.DaysInMonth(day.Year, day.Month); i++)
            {
                timeTable.Columns.Add(i.ToString(), typeof(string));
            }
            var row = timeTable.NewRow();
            row[0] = "A123BC";
            row[day.Day] = "1";
            timeTable.Rows.Add(row);
            Track.TimeTableDataSet.Tables.Add(timeTable);

            var routes = RouteTrackCollection.Load(Folder);
            routes.Add(Track);
            routes.Save();
        }

        public RouteTrack Track { get; private set; }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
            File.Delete(Path.Combine(Path.GetDirectoryName(Config.FileName), "RouteJournal.xml"));
        }
    }
}
