/*
 * Keeps a Firebird database and in-memory lists of its vehicles, terminals, groups, owners, event
 * rules, notification clients and last track points in step for the rest of the program. The
 * constructor builds an NHibernate session factory from the connection string and then fills the
 * cached lists; ChangeConfiguration rebuilds the factory and refills the same list objects in
 * place. NHibernate reads and writes each open a short-lived session per call, while geo zones,
 * their points and zone groups are read with raw Firebird commands by column position and linked
 * into a tree by LoadGeoZoneGroups. Writes to vehicles, terminals and groups update the matching
 * cached list and raise IsDatabaseChanged, while adding, changing or removing a zone raises
 * ZoneAdded, ZoneChanged or ZoneRemoved. A failed vehicle save triggers one repair of the id
 * generators and a single retry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Database.DAO;
using ZalbeNex.Database.DAO.Entities;
using NHibernate;
using System.Data;
using NHibernate.Cfg;
using NHibernate.Criterion;
using NLog;

namespace ZalbeNex.Database
{
    /// <summary>
    /// One instance owns one session factory at a time, replaced only by ChangeConfiguration, along
    /// with the cached lists that the write methods keep in step with the tables.
    /// </summary>
    public class DatabaseManager : IDatabaseManager
    {
        /// <summary>
        /// Kept alongside the factory; both are replaced together in ChangeConfiguration.
        /// </summary>
        private Configuration _configuration;
        private ISessionFactory _factory;
        /// <summary>
        /// Used directly by the raw FbConnection reads, ExecuteScalar and GetDbName, so it must
        /// stay equal to the string inside _configuration; the constructor and ChangeConfiguration
        /// set both together.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// True only while TryRepareDatabase runs; Save(MonitoringObjectDao) then rethrows instead
        /// of repairing again, which limits repair to one attempt per failed save.
        /// </summary>
        private bool _isRepairing;

        /// <summary>
        /// Raised by Save(GeoZone) after the commit, with the zone and its group converted to map
        /// types; the group argument is null when the zone has no group.
        /// </summary>
        public event Data.MapZones.MapZoneEventHandler ZoneAdded;
        public event Data.MapZones.MapZoneEventHandler ZoneRemoved;
        /// <summary>
        /// Carries the stored zone as it was before the update, the new zone, and the new zone's
        /// group name.
        /// </summary>
        public event Data.MapZones.MapZoneChangedEventHandler ZoneChanged;


        private void OnZoneAdded(GeoZone zone)
        {
            // With no subscribers, the zone and group are not converted at all.
            if (ZoneAdded == null) return;
            ZoneAdded(this, new MapZoneEventArgs(zone.ToMapZone(), zone.Group == null ? null : zone.Group.ToMapZoneGroup()));
        }

        private void OnZoneRemoved(GeoZone zone)
        {
            if (ZoneRemoved == null) return;
            ZoneRemoved(this, new MapZoneEventArgs(zone.ToMapZone(), zone.Group == null ? null : zone.Group.ToMapZoneGroup()));
        }

        private void OnZoneChanged(GeoZone zone)
        {
            if (ZoneChanged == null) return;
            // Reads the zone's current row from the database, so this must run before the new
            // values are written, otherwise the stored and the new zone would be the same.
            var thisZone = LoadGeoZone(zone.Id);
            // A zone with no stored row raises no event.
            if (thisZone == null) return;
            ZoneChanged(this, new MapZoneChangedEventArgs(thisZone.ToMapZone(), zone.ToMapZone(), zone.Group == null ? null : zone.Group.Name));
        }

        private void Load()
        {
            // GetGroups gives an empty list, so GeoZoneGroups starts empty; the linked group tree
            // is built by LoadGeoZoneGroups.
            GeoZoneGroups = GetGroups();
            // LoadGeoZoneEventRules rethrows on failure, so an error there stops the constructor;
            // the other loaders log and return whatever they gathered.
            GeoZoneEventRules = LoadGeoZoneEventRules();
            Vehicles = LoadVehicles();
            VehicleInfos = LoadVehicleInfos();
            Terminals = LoadTerminals();
            Owners = LoadOwners();
            TrustedPersons = LoadTrustedPersons();
            StopPlaces = LoadStopPlaces();
            Groups = LoadGroups();
            LastData = LoadLastData();
            NotificationClients = LoadClients();
        }

        public void UpdateGeoZoneEventRules()
        {
            // Replaces the list object itself, unlike ReLoad, so code still holding the old list
            // keeps the old rules.
            GeoZoneEventRules = LoadGeoZoneEventRules();
        }

        public List<GeoZoneGroup> GeoZoneGroups { get; set; }
        public List<GeoZoneEventRule> GeoZoneEventRules { get; set; }
        public List<NotificationClient> NotificationClients { get; set; }
        
        public List<Vehicle> Vehicles { get; set; }
        public List<Terminal> Terminals { get; set; }
        public List<VehicleInfo> VehicleInfos { get; set; }
        public List<Owner> Owners { get; set; }
        public List<TrustedPerson> TrustedPersons { get; set; }
        public List<StopPlace> StopPlaces { get; set; }
        public List<Group> Groups { get; set; }
        public List<TrackPoint> LastData { get; set; }
        public string TerminalDbPath { get; set; }

        public DatabaseManager(string dataSource)
        {
            _connectionString = dataSource;
            _configuration = new Configuration();
            // Firebird driver and dialect for NHibernate; ChangeConfiguration sets the same
            // properties, and the two sets must be kept equal.
            _configuration.Properties["connection.driver_class"] = "NHibernate.Driver.FirebirdClientDriver";
            _configuration.Properties["dialect"] = "NHibernate.Dialect.FirebirdDialect";
            _configuration.Properties["connection.provider"] = "NHibernate.Connection.DriverConnectionProvider";
            _configuration.Properties["connection.connection_string"] = dataSource;
            // Lets NHibernate send up to 1000 statements per ADO.NET batch when it flushes, which
            // matters for UpdateLastData and Update(List<Vehicle>), since they write many rows in
            // one transaction.
            _configuration.Properties["adonet.batch_size"] = "1000";
            // Makes NHibernate quote table or column names that are SQL keywords in the statements
            // it generates.
            _configuration.Properties["hbm2ddl.keywords"] = "auto-quote";
            // Reads the embedded NHibernate mapping files from that assembly; an entity without a
            // mapping there cannot be used with the sessions below.
            _configuration.AddAssembly("ZalbeNex.Database.DAO");

            // The factory must exist before Load, because every NHibernate loader opens its
            // session from it.
            _factory = _configuration.BuildSessionFactory();

            Load();
        }

        public static NLog.Logger Logger { get; private set; }
        /// <summary>
        /// Runs once before the first use of the type, so Logger is already set when the
        /// constructor's Load logs an error.
        /// </summary>
        static DatabaseManager()
        {
            Logger = NLog.LogManager.GetCurrentClassLogger();
        }

        private List<GeoZoneGroup> GetGroups()
        {
            return new List<GeoZoneGroup>();
        }

        /// <summary>
        /// Takes the file name from the text after the fourth '=': for
        /// "a=1;b=2;c=3;Database=C:\db\main.fdb;Charset=x", piece 4 is "C:\db\main.fdb;Charset",
        /// its last backslash part is "main.fdb;Charset", and the text before ';' gives "main.fdb".
        /// </summary>
        public string GetDbName()
        {
            var tmp = _connectionString.Split('=');
            // A string with fewer than four '=' signs throws an index error here.
            var dbPath = tmp[4];
            var dbName = dbPath.Split('\\');
            var dbNamePart = dbName[dbName.Length - 1].Split(';');
            return dbNamePart[0];
        }

        public List<GeoZone> LoadGeoZones()
        {
            var geoZones = new List<GeoZone>();
            // A raw Firebird read instead of a session; each row maps by column position, so the
            // GeoZone table's column order must match these indexes.
            using (var conn = new FbConnection())
            {
                conn.ConnectionString = _connectionString;
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // Ordered by group, so zones of the same group come out next to each other.
                    cmd.CommandText = "SELECT * FROM \"GeoZone\" ORDER BY \"Group\"";
                    var rs = cmd.ExecuteReader();
                    while (rs.Read())
                    {
                        // Columns 7 and 8 are not read. GroupId uses GetInt32, so a NULL group
                        // column throws, while NULL flags, color and server id become 0; the
                        // (short) casts unbox, so those two columns must come back as 16-bit
                        // values.
                        var geoZone = new GeoZone
                                          {
                                              Id = rs.GetInt32(0),
                                              Name = rs.GetString(1),
                                              ShapeType = rs.GetInt32(2),
                                              SouthLat = rs.GetDouble(3),
                                              WestLon = rs.GetDouble(4),
                                              NorthLat = rs.GetDouble(5),
                                              EastLon = rs.GetDouble(6),
                                              GroupId = rs.GetInt32(9),
                                              Visible = rs.IsDBNull(10) ? (short)0 : (short)rs[10],
                                              AddressSearch = rs.IsDBNull(11) ? (short)0 : (short)rs[11],
                                              ArgbColor = rs.IsDBNull(12) ? 0 : rs.GetInt32(12),
                                              IdOnServer = rs.IsDBNull(13) ? 0 : rs.GetInt32(13),
                                          };
                        geoZones.Add(geoZone);
                    }
                }
            }
            return geoZones;
        }

        /// <summary>
        /// Uses the same column mapping as LoadGeoZones for one row and returns null when no row
        /// has that id; OnZoneChanged calls it to read the stored version before an update.
        /// </summary>
        private GeoZone LoadGeoZone(int id)
        {
            GeoZone res = null;
            using (var conn = new FbConnection())
            {
                conn.ConnectionString = _connectionString;
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM \"GeoZone\" WHERE \"Id\" = @id";
                    // The id goes in as a parameter, not as text in the SQL.
                    cmd.Parameters.AddWithValue("@id", id);
                    var rs = cmd.ExecuteReader();
                    if (rs.Read())
                    {
                        var geoZone = new GeoZone
                        {
                            Id = rs.GetInt32(0),
                            Name = rs.GetString(1),
                            ShapeType = rs.GetInt32(2),
                            SouthLat = rs.GetDouble(3),
                            WestLon = rs.GetDouble(4),
                            NorthLat = rs.GetDouble(5),
                            EastLon = rs.GetDouble(6),
                            GroupId = rs.GetInt32(9),
                            Visible = rs.IsDBNull(10) ? (short)0 : (short)rs[10],
                            AddressSearch = rs.IsDBNull(11) ? (short)0 : (short)rs[11],
                            ArgbColor = rs.IsDBNull(12) ? 0 : rs.GetInt32(12),
                            IdOnServer = rs.IsDBNull(13) ? 0 : rs.GetInt32(13),
                        };
                        res = geoZone;
                    }
                }
            }
            return res;
        }

        public List<GeoPoint> LoadGeoPoints()
        {
            var geoPoints = new List<GeoPoint>();
            using (var conn = new FbConnection())
            {
                conn.ConnectionString = _connectionString;
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // Ordered by zone; LoadGeoZoneGroups sorts each zone's points by id again
                    // anyway.
                    cmd.CommandText = "SELECT * FROM \"GeoPoint\" ORDER BY \"GeoZone\"";
                    var rs = cmd.ExecuteReader();
                    while (rs.Read())
                    {
                        var point = new GeoPoint
                                        {
                                            Id = rs.GetInt32(0),
                                            ZoneId = rs.GetInt32(1),
                                            Lat = rs.GetDouble(2),
                                            Lon = rs.GetDouble(3),
                                            IdOnServer = rs.IsDBNull(4) ? 0 : rs.GetInt32(4),
                                        };
                        geoPoints.Add(point);
                    }
                }
            }
            return geoPoints;
        }

        /// <summary>
        /// Builds the group tree: groups are read first, then every zone is attached to its group
        /// and every point to its zone, so the returned groups hold the whole structure.
        /// </summary>
        public List<GeoZoneGroup> LoadGeoZoneGroups()
        {
            var sw = new Stopwatch();
            sw.Start();
            var geoZones = new List<GeoZoneGroup>();
            using (var conn = new FbConnection())
            {
                conn.ConnectionString = _connectionString;
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM \"GeoZoneGroup\" ORDER BY \"Id\"";
                    var rs = cmd.ExecuteReader();
                    while (rs.Read())
                    {
                        // Column 2 is skipped; as in the zone reads, NULL flags, color and server
                        // id become 0.
                        var geoZone = new GeoZoneGroup
                                          {
                                              Id = rs.GetInt32(0),
                                              Name = rs.GetString(1),
                                              Visible = rs.IsDBNull(3) ? (short) 0 : (short) rs[3],
                                              AddressSearch = rs.IsDBNull(4) ? (short) 0 : (short) rs[4],
                                              ArgbColor = rs.IsDBNull(5) ? 0 : rs.GetInt32(5),
                                              IdOnServer = rs.IsDBNull(6) ? 0 : rs.GetInt32(6)
                                          };
                        geoZones.Add(geoZone);
                    }
                }
            }
            // Each group holds its zones, each zone its points in the order of their ids (a polygon's corners)
            var points = LoadGeoPoints();
            // LoadGeoZones and LoadGeoPoints each open their own connection, so the method makes
            // three database reads in all.
            foreach (var zone in LoadGeoZones())
            {
                zone.Group = geoZones.FirstOrDefault(group => group.Id == zone.GroupId);
                // A zone whose GroupId matches no loaded group is left out: it joins no group's
                // list, is not returned, and gets no points attached.
                if (zone.Group == null)
                    continue;
                zone.Group.GeoZones.Add(zone);
                // Filters the whole point list once per zone, so the work grows with zones times
                // points.
                zone.GeoPoints = points.Where(point => point.ZoneId == zone.Id).OrderBy(point => point.Id).ToList();
                // Sets the back-reference from each point to its zone, so the link works in both
                // directions.
                foreach (var point in zone.GeoPoints)
                    point.GeoZone = zone;
            }
            sw.Stop();
            return geoZones;
        }
     
        /// <summary>
        /// загрузка правил событий по ГЗ с параметрами
        /// </summary>
        public List<GeoZoneEventRule> LoadGeoZoneEventRules()
        {
            // One session reads every mapped GeoZoneEventRule row into the list; finally closes
            // the session whether or not the query succeeded.
            var eventRules = new List<GeoZoneEventRule>();
            ISession session = null;
            try
            {
                session = _factory.OpenSession();
                var criteria = session.CreateCriteria(typeof(GeoZoneEventRule));
                criteria.List(eventRules);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Unlike the other loaders, a failure here is logged and then thrown again as a
                // new Exception with no message or inner exception, so callers learn only that the
                // load failed.
                throw new Exception();
            }
            finally
            {
                if (session != null)
                {
                    session.Close();
                }
            }

            return eventRules;
        }
        //Загрузка всех машин
        public List<Vehicle> LoadVehicles()
        {
            // Same pattern as the other criteria loaders: all rows of the mapped type, with errors
            // logged and swallowed, so the caller gets an empty or incomplete list instead of an
            // exception.
            var vehicles = new List<Vehicle>();
            ISession session = null;
            try
            {
                session = _factory.OpenSession();
                var criteria = session.CreateCriteria(typeof(Vehicle));
                criteria.List(vehicles);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                if (session != null)
                {
                    session.Close();
                }
            }
            return vehicles;
        }
        //Загрузка выбранной машины
        public Vehicle LoadVehicle(int id)
        {
            // Get returns null when no row has the id; an error is logged and also yields null, so
            // null covers both cases.
            Vehicle v = null;
            ISession session = null;
            try
            {
                session = _factory.OpenSession();

                v = session.Get<Vehicle>(id);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                if (session != null)
                {
                    session.Close();
                }
            }
            return v;
        }
        //Загрузка выбранного терминала
        public Terminal LoadTerminal(int id)
        {
            // Same as LoadVehicle: null means either no such terminal or a logged error.
            Terminal t = null;
            ISession session = null;
            try
            {
                session = _factory.OpenSession();
                t = session.Get<Terminal>(id);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                if (session != null)
                {
                    session.Close();
                }
            }
            return t;
        }
        //Загрузка доп. информации о машинах
        public List<VehicleInfo> LoadVehicleInfos()
        {
            // Reads every VehicleInfo row; on error the list is returned as gathered so far.
            var infos = new List<VehicleInfo>();
            ISession session = null;
            try
            {
                session = _factory.OpenSession();
                var criteria = session.CreateCriteria(typeof(VehicleInfo));
                criteria.List(infos);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                if (session != null)
                {
                    session.Close();
                }
            }
            return infos;
        }
        //Загрузка всех терминалов
        public List<Terminal> LoadTerminals()
        {
            var terminals = new List<Terminal>();
            ISession session = null;
            try
            {
                session = _factory.OpenSession();
                var criteria = session.CreateCriteria(typeof(Terminal));
                criteria.List(terminals);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                if (session != null)
                {
                    session.Close();
                }
            }
            return terminals;
        }
        //Загрузка всех владельцев
        public List<Owner> LoadOwners()
        {
            var owners = new List<Owner>();
            ISession session = null;
            try
            {
                session = _factory.OpenSession();
                var criteria = session.CreateCriteria(typeof(Owner));
                criteria.List(owners);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                if (session != null)
                {
                    session.Close();
                }
            }
            return owners;
        }
        //Загрузка всех доверенных лиц
        public List<TrustedPerson> LoadTrustedPersons()
        {
            // Reads every TrustedPerson row, with the same swallow-and-log error handling.
            var persons = new List<TrustedPerson>();
            ISession session = null;
            try
            {
                session = _factory.OpenSession();
                var criteria = session.CreateCriteria(typeof (TrustedPerson));
                criteria.List(persons);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                if (session != null)
                {
                    session.Close();
                }
            }
            return persons;
        }
        /// <summary>
        /// загрузка всех остановок
        /// </summary>
        public List<StopPlace> LoadStopPlaces()
        {
            var places = new List<StopPlace>();
            ISession session = null;
            try
            {
                session = _factory.OpenSession();
                var criteria = session.CreateCriteria(typeof(StopPlace));
                criteria.List(places);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                if (session != null)
                {
                    session.Close();
                }
            }

            return places;
        }
        //Загрузка всех групп мониторинга
        public List<Group> LoadGroups()
        {
            // Reads every Group row; this list is kept in step by Save(Group) and Delete(Group).
            var groups = new List<Group>();
            ISession session = null;
            try
            {
                session = _factory.OpenSession();
                var criteria = session.CreateCriteria(typeof(Group));
                criteria.List(groups);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                if (session != null)
                {
                    session.Close();
                }
            }
            return groups;
        }

        //Загрузка всех последних данных
        public List<TrackPoint> LoadLastData()
        {
            // Reads every TrackPoint row; the list is written back as a whole by UpdateLastData
            // and trimmed by Delete(MonitoringObjectDao).
            var points = new List<TrackPoint>();
            ISession session = null;
            try
            {
                session = _factory.OpenSession();
                var criteria = session.CreateCriteria(typeof(TrackPoint));
                criteria.List(points);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                if (session != null)
                {
                    session.Close();
                }
            }
            return points;
        }

        /// <summary>
        /// Private loader for NotificationClients, called only by Load and ReLoad.
        /// </summary>
        private List<NotificationClient> LoadClients()
        {
            var items = new List<NotificationClient>();
            ISession session = null;
            try
            {
                session = _factory.OpenSession();
                var criteria = session.CreateCriteria(typeof (NotificationClient));
                criteria.List(items);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                if (session != null)
                {
                    session.Close();
                }
            }
            return items;
        }

        public GeoZoneGroup Save(GeoZoneGroup geoZoneGroup)
        {
            using (var session = _factory.OpenSession())
            using (var transaction = session.BeginTransaction())
            {
                // SaveOrUpdate inserts a new group or updates an existing one; the group is
                // appended to GeoZoneGroups once the commit has returned.
                session.SaveOrUpdate(geoZoneGroup);
                transaction.Commit();
                GeoZoneGroups.Add(geoZoneGroup);
            }
            return geoZoneGroup;
        }

        public GeoZone Save(GeoZone geoZone)
        {
            using (var session = _factory.OpenSession())
            using (var transaction = session.BeginTransaction())
            {
                // The zone joins its group's in-memory list, and the group row is updated in the
                // same transaction.
                if (geoZone.Group != null)
                {
                    geoZone.Group.GeoZones.Add(geoZone);
                    session.Update(geoZone.Group);
                }
                // The zone first, then each of its points; all of them are committed together or
                // not at all.
                session.Save(geoZone);
                if (geoZone.GeoPoints.Count > 0)
                    foreach (var point in geoZone.GeoPoints)
                    {
                        session.Save(point);
                    }
                transaction.Commit();
                session.Close();
            }
            // ZoneAdded fires only after a successful commit, because an exception above leaves
            // the method first.
            OnZoneAdded(geoZone);
            return geoZone;
        }

        //Сохранение машины
        public MonitoringObjectDao Save(MonitoringObjectDao mo)
        {
            // Saves a terminal and its vehicle as a pair; on any failure outside a repair, the id
            // generators are repaired and the save runs once more.
            try
            {
                using (var session = _factory.OpenSession())
                using (var transaction = session.BeginTransaction())
                {
                    var terminal = mo.Terminal;
                    var vehicle = mo.Vehicle;
                    // Any negative GroupId is stored as NULL.
                    if (vehicle.GroupId < 0)
                        vehicle.GroupId = null;

                    // The terminal is saved first so that its Id can be copied into the vehicle;
                    // -1 is used if the terminal has no Id after saving.
                    session.Save(terminal);
                    vehicle.TerminalId = terminal.Id.HasValue ? terminal.Id.Value : -1;
                    session.Save(vehicle);

                    // Contains prevents the same object from being added twice when the caller
                    // passes an already cached vehicle or terminal; note the caches change before
                    // Commit.
                    if (!Vehicles.Contains(vehicle))
                        Vehicles.Add(vehicle);
                    if (!Terminals.Contains(terminal))
                        Terminals.Add(terminal);

                    transaction.Commit();
                    session.Close();
                }
                // Reached only when the transaction committed.
                IsDatabaseChanged = true;
            }
            catch (Exception)
            {
                // During the repair retry, any failure goes to the caller; otherwise the first
                // failure starts one repair and retry.
                if (_isRepairing) throw;
                // Called with the same mo, so the retry saves the same terminal and vehicle
                // objects again.
                TryRepareDatabase(mo);
            }
            return mo;
        }

        public Group Save(Group g)
        {
            using (var session = _factory.OpenSession())
            using (var transaction = session.BeginTransaction())
            {
                session.Save(g);
                transaction.Commit();
                session.Close();
            }
            IsDatabaseChanged = true;
            // Contains keeps the cache free of duplicates when an already cached group is saved.
            if (!Groups.Contains(g))
                Groups.Add(g);
            return g;
        }

        /// <summary>
        /// A generic SaveOrUpdate for any mapped entity; no cached list or flag is touched, so
        /// callers update the caches themselves, as CreateVehiclesForTerminals does.
        /// </summary>
        public void Save(object item)
        {
            using (var session = _factory.OpenSession())
            using (var transaction = session.BeginTransaction())
            {
                session.SaveOrUpdate(item);
                transaction.Commit();
                session.Close();
            }
        }

        /// <summary>
        /// The owning vehicle is updated and the link row inserted in one transaction.
        /// </summary>
        public void Save(EventRuleVehicle item)
        {
            using (var session = _factory.OpenSession())
            using (var transaction = session.BeginTransaction())
            {
                session.Update(item.Vehicle);
                session.Save(item);
                transaction.Commit();
                session.Close();
            }
        }

        public void AddGeoZoneEventRule(GeoZoneEventRule geoZoneEventRule)
        {
            using (var session = _factory.OpenSession())
            using (var transaction = session.BeginTransaction())
            {
                // The rule row first, then each parameter row, all in one commit; the rule joins
                // GeoZoneEventRules only after Commit returns.
                session.Save(geoZoneEventRule);
                if (geoZoneEventRule.EventRuleParams.Count > 0)
                    foreach (var point in geoZoneEventRule.EventRuleParams)
                    {
                        session.Save(point);
                    }
                transaction.Commit();
                session.Close();
                GeoZoneEventRules.Add(geoZoneEventRule);
            }
        }

        //обновление машины
        public void Update(MonitoringObjectDao mo)
        {
            // Uses the same negative-GroupId rule as saving; both rows are updated in one
            // transaction, and the cached lists are left as they are.
            using (var session = _factory.OpenSession())
            using (var transaction = session.BeginTransaction())
            {
                var terminal = mo.Terminal;
                var vehicle = mo.Vehicle;
                if (vehicle.GroupId < 0)
                    vehicle.GroupId = null;

                session.Update(terminal);
                session.Update(vehicle);

                transaction.Commit();
                session.Close();
            }
            IsDatabaseChanged = true;
        }

        /// <summary>
        /// All vehicles go in one transaction; an empty list still commits and still sets
        /// IsDatabaseChanged.
        /// </summary>
        public void Update(List<Vehicle> vehicles)
        {
            using (var session = _factory.OpenSession())
            using (var transaction = session.BeginTransaction())
            {
                foreach (var v in vehicles)
                    session.Update(v);

                transaction.Commit();
                session.Close();
            }
            IsDatabaseChanged = true;
        }

        public void Update(Group g)
        {
            using (var session = _factory.OpenSession())
            using (var transaction = session.BeginTransaction())
            {
                session.Update(g);
                transaction.Commit();
                session.Close();
            }
            IsDatabaseChanged = true;
        }

        public void Update(GeoZone geoZone, bool isPloygone = false)
        {
            // Raised before the write so that OnZoneChanged can still read the old row.
            OnZoneChanged(geoZone);
            using (var session = _factory.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    if (geoZone.Group != null) session.Update(geoZone.Group);
                    session.SaveOrUpdate(geoZone);
                    // Points are written only when the caller marks the zone as a polygon through
                    // isPloygone.
                    if (isPloygone)
                    {
                        if (geoZone.GeoPoints.Count > 0)
                        {
                            // The stored point ids keep their order while the coordinates follow
                            // the list order; see ReorderGeoPoints.
                            geoZone.GeoPoints = ReorderGeoPoints(geoZone.GeoPoints);
                            foreach (var point in geoZone.GeoPoints)
                            {
                                session.SaveOrUpdate(point);
                            }
                        }
                    }

                    transaction.Commit();
                }
                session.Close();
            }
        }

        /// <summary>
        /// Keeps the ids in ascending order and hands them the coordinates in the incoming order:
        /// points with ids 7 and 5 carrying A and B come back as id 5 with A and id 7 with B.
        /// </summary>
        private static List<GeoPoint> ReorderGeoPoints(IEnumerable<GeoPoint> points)
        {
            var pointsById = points.OrderBy(o => o.Id).ToList();
            var copies = new List<GeoPoint>();
            foreach(var p in points)
            {
                // The clones hold the coordinates in incoming order; reading straight from the
                // originals would pick up values already overwritten, since pointsById holds the
                // same objects.
                copies.Add((GeoPoint) p.Clone());
            }
            int i = 0;
            foreach(var p in copies)
            {
                // Both lists have the same length because both come from the same points, so the
                // index stays in range.
                pointsById[i].Lat = p.Lat;
                pointsById[i].Lon = p.Lon;
                i++;
            }

            return pointsById;
        }

        public void Update(object entity)
        {
            // Only a GeoZone raises ZoneChanged, and it is raised before the write so the old row
            // can still be read.
            var geoZone = entity as GeoZone;
            if (geoZone != null)
                OnZoneChanged(geoZone);
            using (var session = _factory.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    // Update, not SaveOrUpdate, so the entity is expected to exist already as a
                    // row.
                    session.Update(entity);
                    transaction.Commit();
                }
                session.Close();
            }
        }

        public void TryRepareDatabase(MonitoringObjectDao mo)
        {
            Logger.Info("Попытка починить базу");

            // Set before the retry so that a second failure is thrown instead of starting another
            // repair.
            _isRepairing = true;
            try
            {
                RepairTerminalTable();
                RepairVehiclesTable();

                // Retries the whole save once after both generators are moved; a failure of the
                // retry is passed on to the caller.
                Save(mo);
            }
            finally
            {
                // Cleared even when the retry throws, so later saves can repair again.
                _isRepairing = false;
            }
        }

        public void RepairTerminalTable()
        {
            // GEN_ID with step 0 reads the generator's current value without moving it.
            const string toTerminalRepare = "SELECT GEN_ID(\"GEN_TERMINALS_ID\", 0) FROM RDB$DATABASE;";
            // The cast to long unboxes the 64-bit generator value.
            long gen_id = (long)ExecuteScalar(toTerminalRepare);
            // MAX over an empty table is NULL, which as int? ?? 0 turns into 0, so an empty table
            // never changes the generator.
            int max_id = ExecuteScalar("SELECT MAX(ID) FROM TERMINALS;") as int? ?? 0;
            // With the generator at 40 and MAX(ID) at 57, the generator is set to 58, so the ids
            // it hands out afterwards lie above 57; at 57 or more nothing changes.
            if (max_id > gen_id)
            {
                // SET GENERATOR is sent through ExecuteScalar, and its result is ignored.
                ExecuteScalar(string.Format("SET GENERATOR \"GEN_TERMINALS_ID\" TO {0};", max_id + 1));
            }
        }

        /// <summary>
        /// The same steps as RepairTerminalTable, applied to the CARS table and its generator.
        /// </summary>
        public void RepairVehiclesTable()
        {
            const string toTerminalRepare = "SELECT GEN_ID(\"GEN_CARS_ID\", 0) FROM RDB$DATABASE;";
            long gen_id = (long)ExecuteScalar(toTerminalRepare);
            int max_id = ExecuteScalar("SELECT MAX(ID) FROM CARS;") as int? ?? 0;
            if (max_id > gen_id)
            {
                ExecuteScalar(string.Format("SET GENERATOR \"GEN_CARS_ID\" TO {0};", max_id + 1));
            }
        }

        // Нужно для востановления данных если вдруг ошиблись ПОИДом при добавлении машины
        public object ExecuteScalar(string query)
        {
            // Runs one statement on its own connection and returns the first column of the first
            // row; the 0 default is replaced by whatever the command returns, which is null when
            // no row comes back.
            object data = 0;
            using (var conn = new FbConnection(_connectionString))
            {
                conn.Open();
                var cmd = conn.CreateCommand();
                cmd.CommandText = query;
                data = cmd.ExecuteScalar();
                conn.Close();
            }
            return data;
        }

        public void UpdateLastData()
        {
            // Writes every cached last-data point, and its terminal, back in one transaction.
            try
            {
                using (var session = _factory.OpenSession())
                using (var transaction = session.BeginTransaction())
                {
                    foreach (var pt in LastData)
                    {
                        // A 300-character Data keeps its first 255 characters through Remove(255,
                        // 45); null, empty and shorter strings are left unchanged.
                        if (!String.IsNullOrEmpty(pt.Data) && pt.Data.Length > 255)
                        {
                            pt.Data = pt.Data.Remove(255, pt.Data.Length - 255);
                        }
                        session.SaveOrUpdate(pt);
                        // A linked terminal is updated alongside its point.
                        if (pt.Terminal != null)
                            session.Update(pt.Terminal);
                    }
                    transaction.Commit();
                    session.Close();
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the exception is not rethrown, so callers get no
                // sign of whether the write happened.
                Logger.Error("Error while UpdateLastData: " + ex.Message);
            }
        }

        public void Delete(GeoZone geoZone)
        {
            // Raised before the delete, while the zone and its group are still linked, so the
            // group can be converted for the event.
            OnZoneRemoved(geoZone);
            using (var session = _factory.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    session.Delete(geoZone);
                    transaction.Commit();
                }
                session.Close();
            }
            // The zone leaves its group's list only after the delete has committed.
            if (geoZone.Group != null)
                geoZone.Group.GeoZones.Remove(geoZone);
        }

        public void Delete(GeoZoneGroup geoZoneGroup)
        {
            using (var session = _factory.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    session.Delete(geoZoneGroup);
                    transaction.Commit();
                }
                session.Close();
            }
            // The cache entry is removed only after the delete has committed.
            GeoZoneGroups.Remove(geoZoneGroup);
        }

        public void Delete(Group g)
        {
            using (var session = _factory.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    session.Delete(g);
                    transaction.Commit();
                }
                session.Close();
            }
            // Cache and flag change only after the commit has succeeded.
            Groups.Remove(g);
            IsDatabaseChanged = true;
        }

        public void Delete(MonitoringObjectDao mo)
        {
            int vehicleId = mo.Vehicle.Id;
            // Only the first last-data point of this vehicle is deleted.
            var point = LastData.Where(pt => pt.VehicleId == vehicleId).FirstOrDefault();
            var session = _factory.OpenSession();
            using (session)
            {
                using (var transaction = session.BeginTransaction())
                {
                    // The point, then the vehicle, then the terminal, all in one transaction.
                    if (point != null)
                        session.Delete(point);

                    session.Delete(mo.Vehicle);
                    session.Delete(mo.Terminal);
                    transaction.Commit();

                }
                session.Close();
            }
            // The caches change only after the commit, so a failed delete leaves them as they
            // were.
            Vehicles.Remove(mo.Vehicle);
            Terminals.Remove(mo.Terminal);
            if (point != null)
                LastData.Remove(point);

            IsDatabaseChanged = true;
        }

        /// <summary>
        /// Removes only the row; the point stays in its zone's GeoPoints list in memory.
        /// </summary>
        public void Delete(GeoPoint p)
        {
            using (var session = _factory.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    session.Delete(p);
                    transaction.Commit();
                }
                session.Close();
            }
        }

        public void Delete(GeoZoneEventRule geoZoneEventRule)
        {
            // The rule is taken out of the cache first, then its row is deleted in its own
            // transaction.
            GeoZoneEventRules.Remove(geoZoneEventRule);
            using (var session = _factory.OpenSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    session.Delete(geoZoneEventRule);
                    transaction.Commit();
                }
                session.Close();
            }
        }

        public void Delete(EventRuleVehicle item)
        {
            using (var session = _factory.OpenSession())
            using (var transaction = session.BeginTransaction())
            {
                // The owning vehicle is updated and the link row deleted in one transaction.
                session.Update(item.Vehicle);
                session.Delete(item);
                transaction.Commit();
                session.Close();
            }
        }

        /// <summary>
        /// A generic delete for any mapped entity, with no cached list or flag touched.
        /// </summary>
        public void Delete(object item)
        {
            using (var session = _factory.OpenSession())
            using (var transaction = session.BeginTransaction())
            {
                session.Delete(item);
                transaction.Commit();
                session.Close();
            }
        }

        /// <summary>
        /// Set by writes to vehicles, terminals and groups, and cleared only by ReLoad; zone and
        /// rule writes leave it unchanged.
        /// </summary>
        public bool IsDatabaseChanged { get; private set; }

        /// <summary>
        /// создание машин для созданых поиев
        /// </summary>
        public void CreateVehiclesForTerminals()
        {
            // Gives every saved terminal that has no vehicle pointing at it a new vehicle of its
            // own.
            foreach (var terminal in Terminals)
            {
                // Terminals without an Id are skipped.
                if (terminal.Id == null) continue;
                var terminalId = terminal.Id.Value;
                var vehicle = Vehicles.Where(v => v.TerminalId == terminalId).FirstOrDefault();
                if (vehicle != null) continue;
                // Terminal 12 gets a vehicle with both numbers set to "12".
                var s = terminalId.ToString();
                vehicle = new Vehicle
                              {
                                  TerminalId = terminalId,
                                  GosNumber = s,
                                  RegNumber = s
                              };
                // The cast picks the object overload, which calls SaveOrUpdate and leaves caches
                // and IsDatabaseChanged alone; the next line adds the vehicle to Vehicles itself.
                Save((object)vehicle);
                Vehicles.Add(vehicle);
            }
        }

        /// <summary>
        /// Пересоздание сессии в БД
        /// </summary>
        public void ChangeConfiguration(string dataSource)
        {
            // Switches to another database: the connection string, configuration and factory are
            // replaced with the same property set the constructor uses.
            _connectionString = dataSource;
            _configuration = new Configuration();
            _configuration.Properties["connection.driver_class"] = "NHibernate.Driver.FirebirdClientDriver";
            _configuration.Properties["dialect"] = "NHibernate.Dialect.FirebirdDialect";
            _configuration.Properties["connection.provider"] = "NHibernate.Connection.DriverConnectionProvider";
            _configuration.Properties["connection.connection_string"] = dataSource;
            _configuration.Properties["adonet.batch_size"] = "1000";
            _configuration.Properties["hbm2ddl.keywords"] = "auto-quote";
            _configuration.AddAssembly("ZalbeNex.Database.DAO");

            // From here on, new calls open their sessions from the new factory.
            _factory = _configuration.BuildSessionFactory();

            // ReLoad refills the existing list objects rather than replacing them, so code holding
            // those lists sees the new data.
            ReLoad();
        }

        private void ReLoad()
        {
            var groups = GetGroups();
            // Each list is loaded first and cleared only afterwards, so a throw from
            // LoadGeoZoneEventRules leaves that list and all the later ones unchanged.
            GeoZoneGroups.Clear();
            GeoZoneGroups.AddRange(groups);
            
            var rules = LoadGeoZoneEventRules();
            GeoZoneEventRules.Clear();
            GeoZoneEventRules.AddRange(rules);

            var vehicles = LoadVehicles();
            Vehicles.Clear();
            Vehicles.AddRange(vehicles);

            var clients = LoadClients();
            NotificationClients.Clear();
            NotificationClients.AddRange(clients);

            var infos = LoadVehicleInfos();
            VehicleInfos.Clear();
            VehicleInfos.AddRange(infos);

            var terminals = LoadTerminals();
            Terminals.Clear();
            Terminals.AddRange(terminals);

            var owners = LoadOwners();
            Owners.Clear();
            Owners.AddRange(owners);

            var persons = LoadTrustedPersons();
            TrustedPersons.Clear();
            TrustedPersons.AddRange(persons);
            
            var places = LoadStopPlaces();
            StopPlaces.Clear();
            StopPlaces.AddRange(places);

            var g = LoadGroups();
            Groups.Clear();
            Groups.AddRange(g);

            var data = LoadLastData();
            LastData.Clear();
            LastData.AddRange(data);

            // The reloaded lists match the new database, so the change flag starts over.
            IsDatabaseChanged = false;
        }
    }
}
