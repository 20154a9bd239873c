// Stand-in for the tracking server's service host (ScoutServer.Services): its client access service, the contract
// that the program's clients call over net.tcp (ClientServiceReference) and HTTP (HttpClientServiceReference). Each
// answer is computed from the data folder (ServerData) and, for the system tables, from the server's own copy of
// them (Scout.SystemTables).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using Scout.Common.Data;
using Scout.Common.Libraries.Converting;
using Scout.SystemTables;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Repository;
using Scout.SystemTables.Synchronization;
using ZalbeNex.ClientAccessService.ClientServiceReference;
using ZalbeNex.ClientAccessService.HttpClientServiceReference;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;

namespace ScoutServer.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    internal class ClientAccessService : IClientAccessService, IHttpClientAccessService
    {
        /// <summary>
        /// How much of a terminal's track one answer of a replication holds: the points of a day from its first
        /// point not yet sent.
        /// </summary>
        private static readonly TimeSpan Window = TimeSpan.FromDays(1);

        private readonly ServerData _data;
        private readonly object _sync = new object();

        /// <summary>
        /// The logged-in sessions by identity, with the track points of their replication still to send.
        /// </summary>
        private readonly ConcurrentDictionary<string, Dictionary<string, List<DatabasePack>>> _sessions =
            new ConcurrentDictionary<string, Dictionary<string, List<DatabasePack>>>();

        public ClientAccessService(ServerData data)
        {
            _data = data;
        }

        #region Session

        /// <summary>
        /// A new identity for a known user and password; null for any other.
        /// </summary>
        public string Login(string userName, string password)
        {
            if (!_data.IsUser(userName, password))
                return null;
            var identity = Guid.NewGuid().ToString();
            _sessions[identity] = new Dictionary<string, List<DatabasePack>>();
            return identity;
        }

        public bool RegisterClientId(string clientId, string identity)
        {
            return _sessions.ContainsKey(identity);
        }

        public int Logout(string identity)
        {
            Dictionary<string, List<DatabasePack>> session;
            return _sessions.TryRemove(identity, out session) ? 0 : 1;
        }

        /// <summary>
        /// The stand-in's own version.
        /// </summary>
        public Version GetServerVersion(string identity)
        {
            Session(identity);
            return Assembly.GetExecutingAssembly().GetName().Version;
        }

        private Dictionary<string, List<DatabasePack>> Session(string identity)
        {
            Dictionary<string, List<DatabasePack>> session;
            if (identity == null || !_sessions.TryGetValue(identity, out session))
                throw new FaultException("Not logged in");
            return session;
        }

        #endregion

        #region Objects, notes and device profiles

        public List<MonitoringObject> GetAvailableObjects(string identity)
        {
            Session(identity);
            return _data.Terminals();
        }

        /// <summary>
        /// Keeps the note; gives how many notes the server holds.
        /// </summary>
        public int SaveNote(Note dto, string identity)
        {
            Session(identity);
            lock (_sync)
            {
                var notes = _data.Notes();
                notes.Add(dto);
                _data.SaveNotes(notes);
                return notes.Count;
            }
        }

        /// <summary>
        /// The last note of each terminal.
        /// </summary>
        public List<Note> LoadAllNotes(string identity)
        {
            Session(identity);
            return _data.Notes().GroupBy(n => n.TerminalSerial).Select(g => g.OrderBy(n => n.DateTime).Last()).ToList();
        }

        public List<Note> LoadNotes(string identity, List<string> terminalSerials)
        {
            return LoadAllNotes(identity).Where(n => terminalSerials.Contains(n.TerminalSerial)).ToList();
        }

        public List<Note> LoadNotesHistory(string terminaId, DateTime beginUtc, DateTime endUtc, string identity)
        {
            Session(identity);
            return _data.Notes().Where(n => n.TerminalSerial == terminaId && n.DateTime.ToUniversalTime() >= beginUtc && n.DateTime.ToUniversalTime() <= endUtc)
                        .OrderBy(n => n.DateTime).ToList();
        }

        public int SaveDeviceProfiles(List<DeviceProfile> profiles, string identity)
        {
            Session(identity);
            lock (_sync)
            {
                var saved = _data.Profiles();
                saved.RemoveAll(p => profiles.Any(n => n.TerminalSerial == p.TerminalSerial));
                saved.AddRange(profiles);
                _data.SaveProfiles(saved);
                return profiles.Count;
            }
        }

        public int SaveDeviceProfile(DeviceProfile profile, string identity)
        {
            return SaveDeviceProfiles(new List<DeviceProfile> { profile }, identity);
        }

        public List<DeviceProfile> LoadAllDeviceProfiles(string identity)
        {
            Session(identity);
            return _data.Profiles();
        }

        public DeviceProfile LoadDeviceProfile(string terminalSerial, string identity)
        {
            return LoadAllDeviceProfiles(identity).FirstOrDefault(p => p.TerminalSerial == terminalSerial);
        }

        public List<DeviceProfile> LoadDeviceProfiles(List<string> terminalSerials, string identity)
        {
            return LoadAllDeviceProfiles(identity).Where(p => terminalSerials.Contains(p.TerminalSerial)).ToList();
        }

        /// <summary>
        /// The calibration table of a terminal's analog input, from the device profile kept for it: each calibration
        /// point's ADC value with its value; empty without a kept profile or such an input.
        /// </summary>
        public Dictionary<int, int> LoadDeviceCalibrationTable(string terminalSerial, int portNumer, string identity)
        {
            var table = new Dictionary<int, int>();
            var saved = LoadDeviceProfile(terminalSerial, identity);
            if (saved == null)
                return table;
            // the profile's XML as the client wrote it (under Mono, a byte order mark before it)
            var xml = GZip.Decompress(saved.DeviceProfileCompressed).TrimStart('\uFEFF');
            var input = ZalbeNex.ClientAccessService.Extensions.ToDeviceProfile(xml).AnalogSensors.FirstOrDefault(a => a.AIN == portNumer);
            if (input != null)
            {
                foreach (CalibrationPoint point in input.CalibrationPoints)
                    table[point.InputValue] = (int)Math.Round(point.OutputValue);
            }
            return table;
        }

        #endregion

        #region Replication

        /// <summary>
        /// Starts the session's replication: the points of each terminal after its last time, sent a window at a
        /// time; answers the first window. Over net.tcp the answer is a stream holding the BinaryFormatter form.
        /// </summary>
        public Stream GetTerminalsData(List<RequestedTerminal> requestedTerminals, string identity)
        {
            return ToStream(StartReplication(requestedTerminals, identity));
        }

        public Stream GetNextData(string identity)
        {
            return ToStream(NextData(identity));
        }

        ReplicatorServiceResponse IHttpClientAccessService.GetTerminalsData(List<RequestedTerminal> requestedTerminals, string identity)
        {
            return StartReplication(requestedTerminals, identity);
        }

        ReplicatorServiceResponse IHttpClientAccessService.GetNextData(string identity)
        {
            return NextData(identity);
        }

        /// <summary>
        /// All points of each terminal after its last time, in one answer.
        /// </summary>
        public ReplicatorServiceResponse GetOnlineData(List<RequestedTerminal> requestedTerminals, string identity)
        {
            Session(identity);
            return Response(requestedTerminals.Select(t => new TerminalData
            {
                SerialId = t.TerminalId,
                DataPacks = _data.Track(t.TerminalId).Where(p => p.DateTime > t.LastDateTime).ToArray()
            }), false);
        }

        /// <summary>
        /// The last point of each terminal.
        /// </summary>
        public ReplicatorServiceResponse GetCurrentData(List<string> requestedTerminals, string identity)
        {
            Session(identity);
            return Response(requestedTerminals.Select(serial => new TerminalData
            {
                SerialId = serial,
                DataPacks = _data.Track(serial).Skip(Math.Max(0, _data.Track(serial).Count - 1)).ToArray()
            }), false);
        }

        public void StopReplication(string identity)
        {
            Session(identity).Clear();
        }

        private ReplicatorServiceResponse StartReplication(List<RequestedTerminal> requestedTerminals, string identity)
        {
            var session = Session(identity);
            lock (session)
            {
                session.Clear();
                foreach (var terminal in requestedTerminals)
                    session[terminal.TerminalId] = _data.Track(terminal.TerminalId).Where(p => p.DateTime > terminal.LastDateTime).ToList();
            }
            return NextData(identity);
        }

        /// <summary>
        /// Each terminal's next window of points; HasMore while any are left.
        /// </summary>
        private ReplicatorServiceResponse NextData(string identity)
        {
            var session = Session(identity);
            lock (session)
            {
                var data = new List<TerminalData>();
                foreach (var terminal in session.Where(t => t.Value.Count > 0))
                {
                    var end = terminal.Value[0].DateTime + Window;
                    data.Add(new TerminalData { SerialId = terminal.Key, DataPacks = terminal.Value.Where(p => p.DateTime < end).ToArray() });
                    terminal.Value.RemoveAll(p => p.DateTime < end);
                }
                return Response(data, session.Values.Any(points => points.Count > 0));
            }
        }

        private static ReplicatorServiceResponse Response(IEnumerable<TerminalData> data, bool hasMore)
        {
            return new ReplicatorServiceResponse { TerminalsDataPacks = data.Where(t => t.DataPacks.Length > 0).ToArray(), HasMore = hasMore };
        }

        private static Stream ToStream(ReplicatorServiceResponse response)
        {
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, response);
            stream.Position = 0;
            return stream;
        }

        #endregion

        #region System tables

        /// <summary>
        /// The server's system tables: its whole file.
        /// </summary>
        public DbInfo GetNewDatabase(string identity)
        {
            Session(identity);
            lock (_sync)
            {
                return new DbInfo(File.ReadAllBytes(RepositoryFactory.GetDbNameByFirmGuid(_data.SystemTablesId)), _data.SystemTablesId)
                {
                    LastChangeDate = DateTime.Now
                };
            }
        }

        public Guid GetSystemTableDatabaseId(string identity)
        {
            Session(identity);
            return _data.SystemTablesId;
        }

        /// <summary>
        /// The objects that other users than userHash changed after lastChangesDate, as the history of the
        /// server's system tables tells them.
        /// </summary>
        public DbChangesInfo GetSystemTableChanges(DateTime lastChangesDate, long userHash, string identity)
        {
            Session(identity);
            var result = new DbChangesInfo { DataBaseId = _data.SystemTablesId, LastChangeDate = lastChangesDate };
            lock (_sync)
            {
                using (var factory = new RepositoryFactory(_data.SystemTablesId))
                {
                    var history = factory.GetHistoryRepository().GetNotUserChanges(lastChangesDate, userHash);
                    foreach (var change in history.GroupBy(h => h.ObjectId))
                    {
                        var type = change.First().Table.GetTableBuisnessObjectType();
                        var repository = factory.GetType().GetMethod("Get" + type.Name + "Repository").Invoke(factory, null);
                        var businessObject = (BusinessObject)repository.GetType().GetMethod("GetObjectById", new[] { typeof(Guid) }).Invoke(repository, new object[] { change.Key });
                        if (businessObject != null)
                            result.ChangedObjects.Add(DbSyncHelper.ToChangedObject(businessObject));
                    }
                    if (history.Count > 0)
                        result.LastChangeDate = history.Max(h => h.Date);
                }
            }
            result.HasChanges = result.ChangedObjects.Count > 0;
            return result;
        }

        /// <summary>
        /// Writes a client's changes into the server's system tables, in the name of its user.
        /// </summary>
        public bool AddChangesToSystemTable(DbChangesInfo changes, string identity)
        {
            Session(identity);
            lock (_sync)
            {
                DbSyncHelper.WriteObjectToSystemTable(changes.ChangedObjects.Select(DbSyncHelper.FromChangedObject).ToList(), _data.SystemTablesId, changes.UserHash, false);
            }
            return true;
        }

        #endregion

        #region Not called by the program

        public Stream LoadTrack(string identity, DateTime beginDate, DateTime endDate, string serial)
        {
            throw new NotSupportedException();
        }

        public Stream ContinueLoadTrack(string identity)
        {
            throw new NotSupportedException();
        }

        ReplicatorServiceResponse IHttpClientAccessService.LoadTrack(string identity, DateTime beginDate, DateTime endDate, string serial)
        {
            throw new NotSupportedException();
        }

        ReplicatorServiceResponse IHttpClientAccessService.ContinueLoadTrack(string identity)
        {
            throw new NotSupportedException();
        }

        public void CreateTextMessage(string terminalSerial, int protocolCode, string textMessage, string identity)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
