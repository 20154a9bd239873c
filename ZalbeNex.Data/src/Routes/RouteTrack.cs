/*
 * Holds one route: its track points, map zones, issue and timetable data sets, and the planned
 * zone visits. It is written as XML to FileName by Save and read back by the static Load. After
 * reading, Load links each table in the issue data sets to an Issue object with the same name.
 * Draw paints the track curve first and then the point markers. Each zone edit saves the whole
 * file at once. The nearest-point and on-route checks measure against GisPoints, which are rebuilt
 * from Points on every read.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using NLog;
using ZalbeNex.Data.MapZones;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Routes;

#endregion

namespace ZalbeNex.Data.Routes
{
    /// <summary>
    /// Файл маршрута
    /// </summary>
    public class RouteTrack
    {

        #region Declarations

        /// <summary>
        /// Linq-2-logger
        /// </summary>
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// One DataTable per issue, found by table name. FindIssueTable looks up the tables named
        /// "Выпуск №" plus a number here, and CheckIntegrity copies each table into Issues.
        /// </summary>
        public DataSet IssueDataSet { get; set; }
        public DataSet IceIssueDataSet { get; set; }
        /// <summary>
        /// After Load, CheckIntegrity gives each issue whose name matches a table in IssueDataSet
        /// that table. IceIssues is paired with IceIssueDataSet in the same way.
        /// </summary>
        public IssueCollection Issues { get; set; }

        public IssueCollection IceIssues { get; set; }
        /// <summary>
        /// Список точек маршрута
        /// </summary>
        public RouteTrackPointCollection Points { get; set; }

        /// <summary>
        /// One table per month, named by FindIssueTable's month-and-year pattern. Column 0 holds a
        /// registration number, and the column whose index is a day of the month holds that day's
        /// issue number.
        /// </summary>
        public DataSet TimeTableDataSet { get; set; }
        public MapZoneCollection Zones { get; set; }

        /// <summary>
        /// While this stays empty, Save writes nothing. A track built with the parameterless
        /// constructor, or returned by Load after it fails to read, keeps it empty.
        /// </summary>
        private string _fileName = "";
        [XmlIgnore]
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
            }
        }

        private string _name;

        [XmlIgnore]
        public string Name
        {
            // Unless a name is given, a path ending in "route1.xml" gives the name "route1".
            get { return _name ?? Path.GetFileNameWithoutExtension(_fileName); }
            set { _name = value; }
        }

        /// <summary>
        /// The planned visits to the route's zones that the route control follows today (from the issue of
        /// the timetable), in their order.
        /// </summary>
        [XmlIgnore]
        public List<ZoneFormular> ZoneFormulars { get; set; }

        /// <summary>
        /// The track's points, from its start to its end.
        /// </summary>
        [XmlIgnore]
        public List<GeoPoint> GisPoints
        {
            // Each read builds a new list from Points, so a loop that reads it repeatedly repeats
            // the conversion.
            get { return Points.Cast<RouteTrackPoint>().Select(p => new GeoPoint(p.Lat, p.Lon)).ToList(); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Every collection and data set is created here, so code that reads a new track, or a
        /// track returned empty by Load, finds no null members. The data-set names become the XML
        /// element names when serialized.
        /// </summary>
        public RouteTrack()
        {
            IssueDataSet = new DataSet("Issues");
            IceIssueDataSet = new DataSet("IceIssues");
            Issues = new IssueCollection();
            IceIssues = new IssueCollection();
            Points = new RouteTrackPointCollection();
            Zones = new MapZoneCollection();
            TimeTableDataSet = new DataSet("TimeTable");
            ZoneFormulars = new List<ZoneFormular>();
        }

        public RouteTrack(string path)
            : this()
        {
            // Only the path is stored. Nothing is read from disk; loading goes through the static
            // Load.
            FileName = path;
        }

        #endregion

        #region Public implementation

        /// <summary>
        /// Сохранить данные
        /// </summary>
        public void Save()
        {
            // A track without a path is skipped silently, and no error is logged.
            if (FileName != null && FileName != "")
            {
                try
                {

                    // The data is written to a temporary file that then replaces the existing file.
                    // A failed write is logged and is not rethrown to the caller.
                    var tempName = FileName + ".tmp";
                    // FileMode.Create overwrites a .tmp left behind by an earlier failed save.
                    using (var ws = new FileStream(tempName, FileMode.Create))
                    {
                        var serializer = new XmlSerializer(typeof(RouteTrack));
                        serializer.Serialize(ws, this);
                    }
                    // File.Replace needs the target to exist and File.Move needs it absent, so the
                    // branch picks the call that fits.
                    if (File.Exists(FileName))
                        File.Replace(tempName, FileName, null);
                    else
                        File.Move(tempName, FileName);
                }
                catch (Exception e)
                {
                    _logger.Error(e);
                }
            }
        }

        /// <summary>
        /// Загрузить данные
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static RouteTrack Load(string fileName)
        {
            // This empty track is what the caller gets when the file is missing or cannot be
            // opened or parsed. Its FileName stays empty, so a later Save on it writes nothing.
            var newItem = new RouteTrack();
            try
            {
                if (File.Exists(fileName))
                {
                    using (var ws = new FileStream(fileName, FileMode.Open))
                    {
                        var serializer = new XmlSerializer(typeof(RouteTrack));
                        newItem = (RouteTrack)serializer.Deserialize(ws);
                        // FileName carries XmlIgnore and so is not in the XML. It has to be set
                        // again from the path that was read.
                        newItem.FileName = fileName;

                        // This runs after deserialization because the Issue collections do not
                        // carry their tables. Each Issue is tied to its DataTable again here.
                        CheckIntegrity(newItem);
                    }
                }
            }
            catch (Exception)
            {
                // The method returns whatever newItem holds when the failure happens. That is the
                // empty track if opening or parsing failed, or the deserialized track if
                // CheckIntegrity threw.
                return newItem;
            }
            return newItem;
        }
        /// <summary>
        /// For each table in the two issue data sets, an issue with the same name gets that table.
        /// If no issue has the name, a new Issue is created around the table and added. Issues that
        /// match no table are left unchanged.
        /// </summary>
        private static void CheckIntegrity(RouteTrack routeTrackFile)
        {
            foreach (DataTable dataBlock in routeTrackFile.IssueDataSet.Tables)
            {
                if (!routeTrackFile.Issues.Contains(dataBlock.TableName))
                {
                    var issue = new Issue(dataBlock.TableName, false) {Table = dataBlock};
                    routeTrackFile.Issues.Add(issue);
                }
                else
                    routeTrackFile.Issues[dataBlock.TableName].Table = dataBlock;
            }

            foreach (DataTable dataBlock in routeTrackFile.IceIssueDataSet.Tables)
            {
                if (!routeTrackFile.IceIssues.Contains(dataBlock.TableName))
                {
                    var issue = new Issue(dataBlock.TableName, false) { Table = dataBlock };
                    routeTrackFile.IceIssues.Add(issue);
                }
                else
                    routeTrackFile.IceIssues[dataBlock.TableName].Table = dataBlock;
            }
        }

        /// <summary>
        /// Нарисовать маршрут
        /// </summary>
        /// <param name="g"></param>
        /// <param name="mapControl"></param>
        public void Draw(Graphics g, IMapControl mapControl)
        {
            // The curve is drawn first so that the point markers land on top of it.
            DrawCurve(g, mapControl);
            if (Points != null)
            {
                Points.Draw(g, mapControl);
            }
        }

        /// <summary>
        /// Нарисовать кривую
        /// </summary>
        /// <param name="g"></param>
        /// <param name="mapControl"></param>
        private void DrawCurve(Graphics g, IMapControl mapControl)
        {
            if (Points != null)
            {
                // For this map type, the track's own points are joined into one curve. For any
                // other type, only each point's SubPoints are joined, as separate curves, and the
                // main points are not linked to each other.
                if (mapControl.MapType == ZalbeNex.GIS.MapType.Gis33701)
                {
                    DrawCurve(g, mapControl, Points);
                    return;
                }
                foreach (RouteTrackPoint point in Points)
                {
                    DrawCurve(g, mapControl, point.SubPoints);
                }
            }
        }

        private static void DrawCurve(Graphics g, IMapControl mapControl, RouteTrackPointCollection points)
        {
            int count = points.Count;
            // A collection with fewer than two points has nothing to join, so nothing is drawn.
            if (count == 0)
                return;
            if (count <= 1)
                return;

            var PointsF = new PointF[count];
            for (int i = 0; i < count; i++)
            {
                int xsc2d, ysc2d;
                // Each geographic point is turned into an integer screen position by the map
                // control before drawing.
                mapControl.Geo2Dev(points[i].Lat, points[i].Lon, out xsc2d, out ysc2d);
                PointsF[i].X = xsc2d;
                PointsF[i].Y = ysc2d;
            }
            // A 4-pixel blue line is drawn first and a 2-pixel light blue line on top of it, so
            // the path shows as a light line with a blue edge. The pens are disposed after this
            // one call.
            using (var curvePen = new Pen(Color.Blue, 4.0f))
            {
                using (var curvePen2 = new Pen(Color.LightBlue, 2.0f))
                {
                    // With tension 0.0 the curve is made of straight segments. Length - 1 segments
                    // cover every point; for example, 5 points give 4 segments. Exactly two points
                    // are joined with DrawLine instead.
                    if (PointsF.Length >= 3)
                    {
                        g.DrawCurve(curvePen, PointsF, 0, PointsF.Length - 1, 0.0f);
                        g.DrawCurve(curvePen2, PointsF, 0, PointsF.Length - 1, 0.0f);
                    }
                    else if (PointsF.Length > 1)
                    {
                        g.DrawLine(curvePen, PointsF[0], PointsF[1]);
                        g.DrawLine(curvePen2, PointsF[0], PointsF[1]);
                    }
                }
            }
        }

        /// <summary>
        /// Выводит выпуск, в кототором работал тс
        /// </summary>
        /// <param name="regNumber"></param>
        /// <param name="curDate"></param>
        /// <param name="currentIssueGroup">0 - обычные выпуски, 1 - ледовые</param>
        /// <returns></returns>
        public DataTable FindIssueTable(string regNumber, DateTime curDate, int currentIssueGroup)
        {
            // Group 0 selects the ordinary issues, and any other value selects the ice issues.
            var issueDs = currentIssueGroup == 0 ? IssueDataSet : IceIssueDataSet;

            DataTable res = null;
            // The timetable is chosen by the month name in the current culture's format, followed
            // by a space and the year. A culture that names months differently looks for a
            // different table.
            var timeTableDsName = String.Format("{0} {1}", curDate.ToString("MMMM"), curDate.Year);
            if (TimeTableDataSet.Tables.Contains(timeTableDsName))
            {
                var timeTable = TimeTableDataSet.Tables[timeTableDsName];
                var curDay = curDate.Day;

                var reader = timeTable.CreateDataReader();
                var searching = true;
                // The scan stops at the first row that leads to an existing issue table. A
                // matching row whose cell is not a number, or names a missing table, does not stop
                // the search.
                while (reader.Read() && searching != false)
                {
                    // Column 0 is the registration number, and the column index equals the day of
                    // the month. For example, day 15 reads column 15. Rows with a null in either
                    // cell are skipped.
                    if (!reader.IsDBNull(0) && !reader.IsDBNull(curDay))
                    {
                        var regNum = reader.GetString(0);
                        if (regNum == regNumber)
                        {
                            var val = reader.GetString(curDay);
                            int issueNumber;
                            if (int.TryParse(val, out issueNumber))
                            {
                                // The cell value builds the table name. For example, "7" gives
                                // "Выпуск №7", which is then looked up in the chosen issue data
                                // set.
                                var issueDataTableName = String.Format("Выпуск №{0}", issueNumber);
                                if (issueDs.Tables.Contains(issueDataTableName))
                                {
                                    res = issueDs.Tables[issueDataTableName];
                                    searching = false;
                                }
                            }
                        }
                    }
                }
            }
            // This is null when there is no timetable for the month, no usable row, or no issue
            // table with that name.
            return res;
        }

        public void OnZoneGroupDelete(int groupId)
        {
            // The matches are copied into a list first, so Zones is not changed while the query is
            // still reading it. The file is saved right after.
            var deleteZones = (from zone in this.Zones where zone.IdGroup == groupId select zone).ToList();
            deleteZones.ForEach(zone => Zones.Remove(zone));
            Save();
        }

        public void ReplaceZones(MapZone oldZone, MapZone newZone)
        {
            if (oldZone == null) throw new ArgumentNullException("oldZone");
            if (newZone == null) throw new ArgumentNullException("newZone");

            // Every zone whose IdZone equals the old zone's id is put back as newZone in the same
            // position, so the zone order stays the same. The collection is then refilled and the
            // file saved.
            var replacedZones = (from zone in this.Zones where zone.IdZone == oldZone.IdZone select zone).ToList();
            var zones = Zones.ToList();
            foreach (var zone in replacedZones)
            {
                zones[zones.IndexOf(zone)] = newZone;
            }
                
            Zones.Clear();
            Zones.AddRange(zones);
            Save();
        }

        public void DeleteZonesById(int id)
        {
            // Every zone with this IdZone is removed, not only the first, and the track is saved
            // even when none matched.
            var deleteZones = (from zone in this.Zones where zone.IdZone == id select zone).ToList();
            deleteZones.ForEach(zone => Zones.Remove(zone));
            Save();
        }

        public MapZone GetZoneById(int id)
        {
            // Returns the first zone in list order with this IdZone, or null if none has it.
            return (from zone in this.Zones where zone.IdZone == id select zone).FirstOrDefault();
        }

        /// <summary>
        /// The track's point nearest to the position, with its distance along the track; null for a track
        /// without points.
        /// </summary>
        public TrackPlaceFormular? GetNearestWayPoint(double lat, double lon)
        {
            var points = GisPoints;
            if (points.Count == 0)
            {
                return null;
            }
            // length adds up the distance along the track point by point. distance keeps that
            // running total at the point nearest to the position.
            double length = 0, distance = 0, nearest = double.MaxValue;
            GeoPoint place = null;
            for (int i = 0; i < points.Count; i++)
            {
                if (i > 0)
                {
                    length += Scout.Common.Geo.GeoHelper.CalcStage(points[i - 1].Lat, points[i - 1].Lon, points[i].Lat, points[i].Lon);
                }
                var away = Scout.Common.Geo.GeoHelper.CalcStage(lat, lon, points[i].Lat, points[i].Lon);
                // The strict comparison keeps the earliest point when two are equally near.
                if (away < nearest)
                {
                    nearest = away;
                    place = points[i];
                    distance = length;
                }
            }
            // GeneralIndicator is the share of the track covered up to the nearest point. For
            // example, legs of 2 and 3 with the nearest point second give distance 2, length 5 and
            // 0.4. A single-point track has length 0 and gets 0.
            return new TrackPlaceFormular { GisPoint = place, Distance = distance, GeneralIndicator = length > 0 ? distance / length : 0 };
        }

        /// <summary>
        /// The position is on the track: within porog km of one of its points.
        /// </summary>
        public bool IsPointOnWay(double lat, double lon, double porog)
        {
            // Only the track's points are tested, not the segments between them. A position beside
            // a long segment but far from both ends counts as off the route, and an empty track
            // gives false.
            return GisPoints.Any(p => Scout.Common.Geo.GeoHelper.CalcStage(lat, lon, p.Lat, p.Lon) <= porog);
        }

        #endregion
    }
}
