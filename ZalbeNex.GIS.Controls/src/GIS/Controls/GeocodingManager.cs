/*
 * Looks up addresses and settlements near a coordinate in SQLite address databases listed in an
 * XML config under the application base directory. The constructor ensures an AddressDB folder
 * exists and loads the list of databases. Each lookup first picks a database file through one of
 * two GetDbPath overloads, then queries it and picks the closest row by straight-line distance in
 * degrees. The box overload can queue extra candidate files in _tempaddDbList; later box lookups
 * take from that queue until a caller clears it. Setting the static UpdateDbFlag makes the next
 * box lookup reload the config.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using NLog;
using ZalbeNex.Data.Helpers;
using ZalbeNex.GIS.GeocodingDao.Entities;
using Scout.Common.Geo;

namespace ZalbeNex.GIS.Controls
{
    public class GeocodingManager
    {
        #region static

        /// <summary>
        /// Shared by all instances. When true, the next box-based GetDbPath call reloads the config
        /// and empties the queue; the point-based overload never checks it.
        /// </summary>
        public static bool UpdateDbFlag = false;

        #endregion

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private List<AddressDb> _addDbList;

        /// <summary>
        /// Queue of database paths left over from a box lookup that matched several MapType 0
        /// databases. GetDbPath pops from the front, and the public lookups clear it once they
        /// finish.
        /// </summary>
        private List<string> _tempaddDbList = new List<string>();

        private AddressDataBaseConfig _config = null;

        public GeocodingManager()
        {
            CheckAddressDbDir(AppDomain.CurrentDomain.BaseDirectory);

            InitSessionList();
        }

        private void CheckAddressDbDir(string dir)
        {
            try
            {
                // BaseDirectory is used as a prefix with no separator added, so the folder lands
                // beside the executable only when that path ends with a separator. A failure to
                // create it is logged and does not stop construction.
                var addreessDbDir = dir + @"AddressDB";
                if (!Directory.Exists(addreessDbDir))
                {
                    Directory.CreateDirectory(addreessDbDir);
                }
            }
            catch (Exception err)
            {
                _logger.Error(err);
            }
        }

        public void InitSessionList()
        {
            // Resets the flag before reloading, so a reload requested by UpdateDbFlag happens once
            // per request.
            UpdateDbFlag = false;
            _config = AddressDataBaseConfig.Load(AppDomain.CurrentDomain.BaseDirectory + @"AddressDataBaseConfig.xml");
            _addDbList = _config.AddressDatabases;
        }

        private string GetDbPath(double lat, double lon)
        {
            string dbPath = string.Empty;

            // A database whose four bounds are all 0.0 is returned ahead of any other, whatever
            // the point.
            var matchingDbs = _addDbList.Where(ad => ad.Lat1 == 0.0 && ad.Lat2 == 0.0 && ad.Lon1 == 0.0 && ad.Lon2 == 0.0);
            if (matchingDbs.Count() != 0)
            {
                dbPath = matchingDbs.First().MapName;
                return dbPath;
            }

            // Otherwise the point must lie inside the bounds, edges included. With several matches
            // the lowest MapType wins, and the first matching entry wins among equal types.
            matchingDbs = _addDbList.Where(ad => lat >= ad.Lat1 && lat <= ad.Lat2 && lon >= ad.Lon1 && lon <= ad.Lon2);

            if (matchingDbs.Count() > 1)
            {
                matchingDbs = matchingDbs.OrderBy(ad => ad.MapType);
            }

            if (matchingDbs.Count() != 0)
            {
                dbPath = matchingDbs.First().MapName;
            }

            return dbPath;
        }

        private string GetDbPath(double lat1, double lon1, double lat2, double lon2)
        {
            // Reloading also discards queued paths, because they came from the old list.
            if (UpdateDbFlag)
            {
                InitSessionList(); _tempaddDbList.Clear();
            }

            string dbPath = string.Empty;

            // A queued path is returned without checking it against the box passed now. This lets
            // callers repeat the same query to walk through the remaining candidates.
            if (_tempaddDbList.Count != 0)
            {
                dbPath = _tempaddDbList.First();
                _tempaddDbList.Remove(dbPath);
                return dbPath;
            }

            IEnumerable<AddressDb> matchingDbs =
                _addDbList.Where(ad => ad.Lat1 == 0.0 && ad.Lat2 == 0.0 && ad.Lon1 == 0.0 && ad.Lon2 == 0.0);
            if (matchingDbs.Count() != 0)
            {
                dbPath = matchingDbs.First().MapName;
                return dbPath;
            }

            // The whole box must fit inside a database's bounds, checked corner by corner.
            // Example: box 55.74..55.76, 37.61..37.63 matches bounds 55..56, 37..38 but not
            // 55.75..56, 37..38.
            matchingDbs = _addDbList.Where(
                ad =>
                lat1 >= ad.Lat1 && lat1 <= ad.Lat2 && lat2 >= ad.Lat1 && lat2 <= ad.Lat2
                && lon1 >= ad.Lon1 && lon1 <= ad.Lon2 && lon2 >= ad.Lon1 && lon2 <= ad.Lon2).OrderBy(ad => ad.MapType);

            if (matchingDbs.Count() >= 1)
            {
                var addressDbList = matchingDbs.Where(ad => ad.MapType == 0);

                // With databases A, B (MapType 0) and C (MapType 1) all matching, the queue
                // becomes [A, B], A is returned and B stays queued for the next call. With one
                // MapType 0 match, or none, the lowest MapType is returned and nothing is queued.
                if (addressDbList.Count() > 1)
                {
                    _tempaddDbList = addressDbList.Select(addressDb => addressDb.MapName).ToList();
                    dbPath = _tempaddDbList.First();
                    _tempaddDbList.Remove(dbPath);
                    return dbPath;
                }

                dbPath = matchingDbs.First().MapName;
            }

            return dbPath;
        }

        /// <summary>
        /// Ищет ближайший адрес
        /// </summary>
        /// <param name="lat"></param>
        /// <param name="lon"></param>
        /// <returns></returns>
        public string FindNearestAddress(double lat, double lon)
        {
            // Searches a box of ±0.01 degrees around the point. The call order is longitude,
            // latitude, matching LoadBuildings' parameters.
            var buildings = LoadBuildings(lon - 0.01, lat - 0.01, lon + 0.01, lat + 0.01);
            if (buildings.Count > 0)
            {
                var address = FindNearestBuilding(buildings, lat, lon);
                // Clears leftover candidates so the next lookup starts from the config again.
                _tempaddDbList.Clear();
                return address;
            }

            // The count is taken before the loop because each LoadBuildings call pops one queued
            // path through GetDbPath. Each pass therefore searches the next candidate database
            // with the same box.
            var countAddDB = _tempaddDbList.Count;
            for (var i = 0; i < countAddDB; i++)
            {
                buildings = LoadBuildings(lon - 0.01, lat - 0.01, lon + 0.01, lat + 0.01);
                if (buildings.Count > 0)
                {
                    _tempaddDbList.Clear();
                    var address = FindNearestBuilding(buildings, lat, lon);
                    return address;
                }
            }

            // Returns "0" when no database held a building in the box.
            return buildings.Count.ToString();
        }

        private static string FindNearestBuilding(IEnumerable<Building> buildings, double lat, double lon)
        {
            // Distance is plain Euclidean distance in degrees, with no correction for latitude.
            // The caller ensures the list is non-empty, so Min has a value.
            var results =
                buildings.Select(o => new
                {
                    Length = Math.Sqrt(Math.Pow(Math.Abs(lat - o.Lat), 2) + Math.Pow(Math.Abs(lon - o.Lon), 2)),
                    Building = o
                });
            var minLength = results.Min(i => i.Length);
            var building = results.Where(f => f.Length == minLength).FirstOrDefault().Building;

            try
            {
                var sb = new StringBuilder();
                // Produces "street, house, city". A null building makes this block throw, and
                // "---" is returned instead.
                sb.Append(building.StreetName).Append(", ").Append(building.Text).Append(", ").Append(building.CityName);
                return sb.ToString();
            }
            catch (NullReferenceException)
            {
                return "---";
            }
        }

        public List<Building> LoadBuildings(double minLon, double minLat, double maxLon, double maxLat)
        {
            var buildings = new List<Building>();
            // Returns an empty list when no database covers the box.
            string dbPath = GetDbPath(minLat, minLon, maxLat, maxLon);

            if (string.IsNullOrEmpty(dbPath))
            {
                return buildings;
            }

            try
            {
                // New=False opens an existing file. Any failure from opening through reading is
                // logged, and the rows read so far are returned.
                using (
                    var dbcons = new SQLiteConnection(String.Format(@"Data Source={0};Version=3;New=False;Compress=True;",
                                                                    dbPath)))
                {
                    dbcons.Open();

                    using (
                        var dbcmd =
                            new SQLiteCommand(
                                @"SELECT Buildings.[Text], Buildings.[Lat], Buildings.[Lon], Streets.[Text] as StreetName, Settlements.[Text] as CityName FROM BUILDINGS INNER JOIN Streets on Streets.[StreetId]=Buildings.[StreetId] INNER JOIN Settlements on Streets.[SettlmentId]=Settlements.[SettlementId] WHERE (LAT > @minLat AND LAT < @maxLat AND LON > @minLon AND LON < @maxLon);",
                                dbcons))
                    {
                        dbcmd.Parameters.AddWithValue("@minLat", minLat);
                        dbcmd.Parameters.AddWithValue("@maxLat", maxLat);
                        dbcmd.Parameters.AddWithValue("@minLon", minLon);
                        dbcmd.Parameters.AddWithValue("@maxLon", maxLon);

                        var dbr = dbcmd.ExecuteReader();
                        while (dbr.Read())
                        {
                            // Columns are read by position, in the order of the SELECT list.
                            var building = new Building
                            {
                                Text = dbr.GetString(0),
                                Lat = dbr.GetDouble(1),
                                Lon = dbr.GetDouble(2),
                                StreetName = dbr.GetString(3),
                                CityName = dbr.GetString(4)
                            };

                            buildings.Add(building);
                        }
                    }

                    dbcons.Close();
                }
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }

            return buildings;
        }

        /// <summary>
        /// поиск ближайшего населенного пункта и рассчет поправочных курса и пеленга
        /// </summary>
        /// <param name="lat"></param>
        /// <param name="lon"></param>
        /// <returns></returns>
        public SettStruct FindNearestSettlementCourse(double lat, double lon)
        {
            // The default struct has a null Settlement and zero Stage and Course. It is returned
            // unchanged when nothing is found.
            SettStruct result = new SettStruct();

            // First looks for a settlement whose stored rectangle contains the point, in the
            // database chosen for that point.
            var settlement = LoadSettlements(lat, lon);

            if (settlement.Count > 0)
            {
                result.Settlement = settlement[0];
                // The point lies inside a settlement, so no correction is computed.
                result.Stage = 0;
                result.Course = 0;
                return result;
            }

            // Falls back to settlements whose centres lie within ±0.5 degrees. Only one database
            // is searched, and the queue is then cleared, so other candidates are dropped.
            settlement = LoadSettlements(lon - 0.5, lat - 0.5, lon + 0.5, lat + 0.5);
            _tempaddDbList.Clear();
            if (settlement.Count > 0)
            {
                var results = settlement.Select(
                    o =>
                    new
                    {
                        Length = Math.Sqrt(Math.Pow(Math.Abs(lat - o.LatCx), 2) + Math.Pow(Math.Abs(lon - o.LonCx), 2)),
                        Settlement = o
                    });
                var minLength = results.Min(i => i.Length);
                // Takes the settlement whose centre is nearest in degrees, the first one on a tie.
                var builder = results.Where(f => f.Length == minLength).FirstOrDefault().Settlement;

                // Stage and angle are computed from the query point to the chosen settlement's
                // centre.
                var stageAngle = GisHelper.CalcStageAngle(lat, lon, builder.LatCx, builder.LonCx);

                result.Settlement = builder;
                result.Stage = stageAngle.stage;
                result.Course = stageAngle.angle;
            }

            return result;
        }

        public struct SettStruct
        {
            /// <summary>
            /// Holds a Settlement instance, or null when none was found.
            /// </summary>
            public object Settlement;
            public double Stage;
            public double Course;
        }

        /// <summary>
        /// Ищет ближайший населенный пункт
        /// </summary>
        /// <param name="lat"></param>
        /// <param name="lon"></param>
        /// <returns>ближайший НП</returns>
        public string FindNearestSettlement(double lat, double lon)
        {
            // A settlement whose rectangle contains the point is returned by name with no
            // distance.
            var settlement = LoadSettlements(lat, lon);

            if (settlement.Count > 0)
            {
                return "нас. п. " + settlement.First().Text;
            }

            // Searches only one database, like FindNearestSettlementCourse, and discards any other
            // queued candidates.
            settlement = LoadSettlements(lon - 0.5, lat - 0.5, lon + 0.5, lat + 0.5);
            _tempaddDbList.Clear();
            if (settlement.Count > 0)
            {
                var results = settlement.Select(
                    o =>
                    new
                    {
                        Length = Math.Sqrt(Math.Pow(Math.Abs(lat - o.LatCx), 2) + Math.Pow(Math.Abs(lon - o.LonCx), 2)),
                        Settlement = o
                    });
                var minLength = results.Min(i => i.Length);
                var builder = results.Where(f => f.Length == minLength).FirstOrDefault().Settlement;
                var city = builder.Text;
                city = "нас. п. " + city;

                // The distance from the point to the nearest centre is added only when it exceeds
                // 0.2. Example: 3.456 gives "нас. п. Name(3.5км)", and 0.15 gives just the name.
                var len = Scout.Common.Geo.GeoHelper.CalcStage(lat, lon, builder.LatCx, builder.LonCx);
                if (len > 0.2)
                {
                    city = city + "(" + len.ToString("0.0") + "км)";
                }

                return city;
            }
            
            // Returns "0" when no settlement centre lies in the box.
            return settlement.Count.ToString();
        }

        private List<Settlement> LoadSettlements(double lat, double lon)
        {
            var settlements = new List<Settlement>();
            // Uses the point overload, which ignores UpdateDbFlag and the queue.
            string dbPath = GetDbPath(lat, lon);
            if (dbPath == string.Empty)
            {
                return settlements;
            }

            try
            {
                using (
                    var dbcons = new SQLiteConnection(String.Format(@"Data Source={0};Version=3;New=False;Compress=True;",
                                                                    dbPath)))
                {
                    dbcons.Open();

                    using (var dbcmd = new SQLiteCommand(
                            "SELECT * FROM SETTLEMENTS WHERE (LAT1 < @lat AND LAT2 > @lat AND LON1 < @lon AND LON2 > @lon)",
                            dbcons))
                    {
                        dbcmd.Parameters.AddWithValue("@lat", lat);
                        dbcmd.Parameters.AddWithValue("@lon", lon);

                        var dbr = dbcmd.ExecuteReader();
                        while (dbr.Read())
                        {
                            // SELECT * is read by position and relies on the table's column order:
                            // id, name, rectangle corners, then centre.
                            var settlement = new Settlement
                                                 {
                                                     SettlementId = dbr.GetInt32(0),
                                                     Text = dbr.GetString(1),
                                                     Lat1 = dbr.GetDouble(2),
                                                     Lon1 = dbr.GetDouble(3),
                                                     Lat2 = dbr.GetDouble(4),
                                                     Lon2 = dbr.GetDouble(5),
                                                     LatCx = dbr.GetDouble(6),
                                                     LonCx = dbr.GetDouble(7)
                                                 };
                            settlements.Add(settlement);
                        }
                    }

                    dbcons.Close();
                }
            }
            catch (Exception e)
            {
                // Errors are logged, and the settlements read before the failure are returned.
                _logger.Error(e);
            }

            return settlements;
        }

        /// <summary>
        /// Загружает населенные пункты, центры которых лежат в заданной области
        /// </summary>
        /// <param name="minLon"></param>
        /// <param name="minLat"></param>
        /// <param name="maxLon"></param>
        /// <param name="maxLat"></param>
        /// <returns></returns>
        public List<Settlement> LoadSettlements(double minLon, double minLat, double maxLon, double maxLat)
        {
            var settlements = new List<Settlement>();
            // Latitude and longitude are reordered here to match the GetDbPath (lat1, lon1, lat2,
            // lon2) parameters.
            string dbPath = GetDbPath(minLat, minLon, maxLat, maxLon);

            if (string.IsNullOrEmpty(dbPath))
            {
                return settlements;
            }

            SQLiteConnection dbcons = null;
            try
            {
                dbcons = new SQLiteConnection(String.Format(@"Data Source={0};Version=3;New=False;Compress=True;",
                                                                      dbPath));
                dbcons.Open();

                using (var dbcmd = new SQLiteCommand(
                        "SELECT * FROM SETTLEMENTS WHERE (LATCX > @minLat AND LATCX < @maxLat AND LONCX > @minLon AND LONCX < @maxLon)",
                        dbcons))
                {
                    dbcmd.Parameters.AddWithValue("@minLat", minLat);
                    dbcmd.Parameters.AddWithValue("@maxLat", maxLat);
                    dbcmd.Parameters.AddWithValue("@minLon", minLon);
                    dbcmd.Parameters.AddWithValue("@maxLon", maxLon);

                    var dbr = dbcmd.ExecuteReader();
                    while (dbr.Read())
                    {
                        var settlement = new Settlement
                        {
                            SettlementId = dbr.GetInt32(0),
                            Text = dbr.GetString(1),
                            Lat1 = dbr.GetDouble(2),
                            Lon1 = dbr.GetDouble(3),
                            Lat2 = dbr.GetDouble(4),
                            Lon2 = dbr.GetDouble(5),
                            LatCx = dbr.GetDouble(6),
                            LonCx = dbr.GetDouble(7)
                        };
                        settlements.Add(settlement);
                    }
                }

                dbcons.Close();
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
            finally
            {
                // Also closes the connection when an exception skipped the Close inside try.
                if (dbcons != null)
                {
                    dbcons.Close();
                }
            }

            return settlements;
        }
    }
}
