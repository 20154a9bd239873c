/*
 * Reads and writes data through a server's HTTP interface. The constructor builds one base address
 * per resource (tracks, online data, directory, notes, unit profiles) from the profile's host and
 * port. Each public method builds a request under one of those addresses, puts the login:password
 * string in the Authorization header, and turns the JSON or binary reply into the client's own
 * types. The client knows terminals by serial number, but the server addresses units by numeric
 * unit id, so the private helpers at the end translate between the two through the database
 * manager's Terminals and Vehicles collections. Online data, notes and profiles use HTTP clients
 * created once in the constructor, while tracks and the directory create a client for each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Microsoft.Http;
using Microsoft.Http.Headers;
using NLog;
using Note = Scout.Common.Data.Note;
using Scout.Common.Libraries.Converting;
using Scout.SystemTables;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.Extensions;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Terminals;
using ScoutServer.Core.Entities.Directory;
using Scout.Common.Common4.Storage;

namespace ZalbeNex.ClientAccessService
{
    public class Scout4AccessService : IClientAccessService, IDisposable
    {
        /// <summary>
        /// Raw "login:password" text, placed unchanged in every request's Authorization header; it
        /// is built once and never changes.
        /// </summary>
        readonly string _authToken;
        readonly IDatabaseManager _databaseManager;

        /// <summary>
        /// Tracks have only a base address with no shared client, because GetTrackDataForDevice
        /// opens its own client on each call.
        /// </summary>
        readonly string _tracksUri;
        readonly string _onlineUri;
        readonly HttpClient _onlineClient;
        readonly string _directoryUri;

        readonly string _notesUri;
        readonly HttpClient _notesClient;

        readonly string _profilesUri;
        readonly HttpClient _profilesClient;

        internal Scout4AccessService(IReplicatorOptionsProfile profile, IDatabaseManager databaseManager)
        {
            string login = profile.Login;
            string password = profile.Password;
            string host = profile.Host;
            int port = profile.Port;

            string serviceUri = host.StartsWith("http") ? String.Format("{0}:{1}", host, port) : String.Format("http://{0}:{1}", host, port);

            _authToken = String.Format("{0}:{1}", login, password);
            _databaseManager = databaseManager;

            _tracksUri = String.Format("{0}/tracks/track/", serviceUri);

            _onlineUri = String.Format("{0}/onlinedata/", serviceUri);
            _onlineClient = new HttpClient(_onlineUri);

            _directoryUri = String.Format("{0}/directory/", serviceUri);

            _notesUri = String.Format("{0}/notes/", serviceUri);
            _notesClient = new HttpClient(_notesUri);

            _profilesUri = String.Format("{0}/unitprofiles/", serviceUri);
            _profilesClient = new HttpClient(_profilesUri);
        }

        /// <summary>
        /// Falls back to 4.0 when the factory holds no version for the connected server.
        /// </summary>
        public Version ServerVersion
        {
            get { return AccessServiceFactory.CurrentServerVersion ?? new Version(4, 0); }
        }

        public void CreateTextMessage(List<Terminal> terminals, string message)
        {
            throw new NotImplementedException();
        }

        public DbInfo GetSystemTablesDataBase(long userHash)
        {
            throw new System.NotImplementedException();
        }

        public DbChangesInfo GetSystemTableChanges(DateTime lastChangesDate, long userHash)
        {
            throw new System.NotImplementedException();
        }

        public bool AddChangesToSystemTable(DbChangesInfo changes)
        {
            throw new System.NotImplementedException();
        }

        public Guid GetSystemTableDatabaseId()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Fetches online data for all the given serials in one request. Any failure is logged and
        /// yields an empty list, so callers see the same result for an error and for no data.
        /// </summary>
        public List<DataMessage> GetOnlineData(string[] serials)
        {
            var serialsStrBuilder = new StringBuilder();

            // Each serial is followed by ';', so ["A1","B2"] becomes "A1;B2;" and the address ends
            // in "list/A1;B2;". An empty array leaves the address ending in "list/".
            foreach (var serial in serials)
            {
                serialsStrBuilder.Append(serial);
                serialsStrBuilder.Append(";");
            }

            var request = new HttpRequestMessage("GET", String.Format("{0}list/{1}", _onlineUri, serialsStrBuilder));
            request.Headers["Authorization"] = _authToken;

            try
            {
                // The response status is not checked before the body is parsed; any exception from
                // sending or parsing is handled by the catch below.
                var responce = _onlineClient.Send(request);

                var messageFromJson = JsonHelper.Deserialize<List<DataMessage>>(responce.Content.ReadAsString());

                return messageFromJson;
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Error(String.Format("Request uri: {0}; Exception message: {1}; Call stack: {2}", request.Uri, e.Message, e.StackTrace));
                return new List<DataMessage>();
            }
        }

        /// <summary>
        /// Downloads one day's track for a device as a binary-serialized list. Date parts are not
        /// zero-padded, so month 3 and day 5 give ".../A1/&lt;year&gt;/3/5" rather than "03/05".
        /// </summary>
        public List<DataMessage> GetTrackDataForDevice(string serial, DateTime date)
        {
            var strBuilder = new StringBuilder(_tracksUri);
            strBuilder.Append(serial);
            strBuilder.Append('/');
            strBuilder.Append(date.Year);
            strBuilder.Append('/');
            strBuilder.Append(date.Month);
            strBuilder.Append('/');
            strBuilder.Append(date.Day);

            try
            {
                using (var client = new HttpClient())
                {
                    using (var stream = new System.IO.MemoryStream())
                    {
                        var request = new HttpRequestMessage("GET", strBuilder.ToString());
                        request.Headers["Authorization"] = _authToken;

                        var responce = client.Send(request);
                        // A non-success status throws here, which ends in the catch: the error is
                        // logged and an empty list is returned.
                        var contentStream = responce.EnsureStatusIsSuccessful().Content.ReadAsStream();

                        const int size = 4096;
                        var buffer = new byte[size];
                        int bytesRead = 0;

                        // The whole reply is copied into memory in 4096-byte chunks before
                        // anything is deserialized.
                        while ((bytesRead = contentStream.Read(buffer, 0, size)) > 0)
                            stream.Write(buffer, 0, bytesRead);

                        // Rewinds after the writes; without this, Deserialize would start reading
                        // at the end of the buffered data.
                        stream.Position = 0;
                        var formatter = new BinaryFormatter { Binder = new ResponseTypesBinder(typeof(DataMessage)) };
                        // If the stream holds a different root type, this cast throws
                        // InvalidCastException, which the catch logs like any other failure.
                        var deserializedMessages = (List<DataMessage>)formatter.Deserialize(stream);

                        return deserializedMessages;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(String.Format("Request uri: {0}; Exception message: {1}; Call stack: {2}", strBuilder, ex.Message, ex.StackTrace));
                return new List<DataMessage>();
            }
        }

        /// <summary>
        /// Lists every unit from the directory. Unlike the online and track readers, this method
        /// has no catch, so a failed status or parse throws to the caller. GroupName is left empty
        /// and LastDateTime is set to today's date rather than a value from the server.
        /// </summary>
        public List<AvailableObject> GetAvailableObjects()
        {
            using (var client = new HttpClient(_directoryUri + "units"))
            {
                client.DefaultHeaders["Authorization"] = _authToken;
                var response = client.Get().EnsureStatusIsSuccessful();
                var json = response.Content.ReadAsString();

                var terminals = JsonHelper.Deserialize<List<Unit>>(json);

                var availableObjects = terminals
                    .Select(u => new AvailableObject
                    {
                        GosNumber = u.StateNumber,
                        GroupName = "",
                        LastDateTime = DateTime.Today,
                        SerialNo = u.Terminal.SerialId,
                        SimNumber = u.Terminal.SimNumber,
                        ProtocolId = u.Terminal.ProtocolId,
                        UnitId = u.UnitId
                    })
                    .ToList();

                return availableObjects;
            }
        }

        #region Notes

        /// <summary>
        /// Posts the note after converting it to the server's note type. The reply is not
        /// inspected, and 0 is returned every time.
        /// </summary>
        public int SaveNote(Note note)
        {
            var request = new HttpRequestMessage("POST", _notesUri);
            request.Headers["Authorization"] = _authToken;

            request.Content = note.ToNote().CreateJsonDataContract();
            _notesClient.Send(request);

            return 0;
        }

        /// <summary>
        /// Requests notes for every vehicle in the local database that has a unit id.
        /// </summary>
        public List<Note> LoadAllNotes()
        {
            var unitIds = GetUnitIds();

            return LoadNotes(unitIds);
        }

        /// <summary>
        /// Serials that match no terminal, or no vehicle with a unit id, are dropped before the
        /// request is built.
        /// </summary>
        public List<Note> LoadNotes(List<string> terminalSerials)
        {
            var unitIds = GetUnitIds(terminalSerials);

            return LoadNotes(unitIds);
        }

        /// <summary>
        /// Fetches notes from "last/batch/" with the unit ids joined by ';'. For example, units 12
        /// and 15 give "last/batch/12;15;". Each returned note is then mapped back to a terminal
        /// serial through GetTerminalId.
        /// </summary>
        private List<Note> LoadNotes(IEnumerable<int> unitIds)
        {
            var strBuilder = new StringBuilder(_notesUri + "last/batch/");
            foreach (var unitId in unitIds)
            {
                strBuilder.Append(unitId);
                strBuilder.Append(";");
            }

            var request = new HttpRequestMessage("GET", strBuilder.ToString());
            request.Headers["Authorization"] = _authToken;

            var responce = _notesClient.Send(request);
            var notes = JsonHelper.Deserialize<List<ScoutServer.Core.Entities.Directory.Note>>(responce.Content.ReadAsString());

            // GetTerminalId scans the local collections once for each note; a unit with no
            // matching vehicle gets an empty serial.
            return notes.Select(note => note.ToScout3ServiceDto(GetTerminalId(note.Unit.UnitId))).ToList();
        }

        /// <summary>
        /// An unknown serial returns an empty list without sending a request. The server returns
        /// the unit's whole history, and the time window is applied here with both ends inclusive,
        /// so a note stamped exactly at endUtc is kept.
        /// </summary>
        public List<Note> LoadNotesHistory(string terminalId, DateTime beginUtc, DateTime endUtc)
        {     
            var unitId = GetUnitId(terminalId);
            if (!unitId.HasValue)
                return new List<Note>();

            var request = new HttpRequestMessage("GET", String.Format("{0}history/{1}", _notesUri, unitId));
            request.Headers["Authorization"] = _authToken;

            var responce = _notesClient.Send(request);
            var notes = JsonHelper.Deserialize<List<ScoutServer.Core.Entities.Directory.Note>>(responce.Content.ReadAsString());

            return notes
                .Where(n => n.DateTimeUTC >= beginUtc && n.DateTimeUTC <= endUtc)
                .Select(note => note.ToScout3ServiceDto(GetTerminalId(note.Unit.UnitId)))
                .ToList();
        }

        #endregion

        #region Profiles

        /// <summary>
        /// Returns 101 when the serial maps to no unit id, and 0 once the server accepts the
        /// profile. A non-success reply throws from EnsureStatusIsSuccessful.
        /// </summary>
        public int SaveDeviceProfile(string configXml, string terminalSerial, int profileId)
        {
            var unitId = GetUnitId(terminalSerial);
            if (!unitId.HasValue)
                return 101;

            var unit = new Unit {UnitId = unitId.Value};

            var unitProfile = new UnitProfile
            {
                ProfileId = profileId,
                Unit = unit,
                XmlString = configXml
            };

            // Profile id 0 is sent as a new profile with POST; any other id is sent with PUT to
            // the same address.
            var request = profileId == 0
                              ? new HttpRequestMessage("POST", _profilesUri)
                              : new HttpRequestMessage("PUT", _profilesUri);

            request.Headers["Authorization"] = _authToken;
            request.Content = unitProfile.CreateJsonDataContract();
            
            _profilesClient.Send(request).EnsureStatusIsSuccessful();
            
            return 0;
        }

        /// <summary>
        /// Returns null for an unknown serial, a status outside 200–299, or a body that
        /// deserializes to null. Otherwise the converted profile carries the server's profile id.
        /// </summary>
        public DeviceProfile LoadDeviceProfile(string terminalSerial)
        {
            var unitId = GetUnitId(terminalSerial);
            if (!unitId.HasValue)
                return null;

            // The unit id is appended straight after the trailing slash, so unit 42 gives
            // ".../unitprofiles/42".
            var request = new HttpRequestMessage("GET", String.Concat(_profilesUri, unitId));
            request.Headers["Authorization"] = _authToken;

            var response = _profilesClient.Send(request);
            if ((int)response.StatusCode < 200 || (int)response.StatusCode >= 300)
                return null;
            var profile = JsonHelper.Deserialize<UnitProfile>(response.Content.ReadAsString());
            if (profile == null)
                return null;

            var deviceProfile = profile.ToDeviceProfile();
            deviceProfile.Id = profile.ProfileId;
            return deviceProfile;
        }

        public List<DeviceProfile> LoadDeviceProfiles(List<string> terminalSerials)
        {
            return terminalSerials.Select(item => (DeviceProfile)null).ToList();
        }

        /// <summary>
        /// Terminals whose serial resolves to no unit id are left out without notice, so the posted
        /// list can be shorter than the input. The remaining profiles go to "list" in a single
        /// POST.
        /// </summary>
        public int SaveDeviceProfiles(List<Terminal> terminals)
        {
            var terminalUnits = terminals
                .Select(t => new { t, unitId = GetUnitId(t.SerialNo) })
                .Where(n => n.unitId.HasValue)
                .Select(n => new UnitProfile()
                {
                    ProfileId = n.t.Profile.Id,
                    XmlString = n.t.Profile.ToXmlString(),
                    Unit = new Unit()
                    {
                       UnitId = n.unitId.Value,
                    }
                })
                .ToList();

            var request = new HttpRequestMessage("POST", _profilesUri + "list");
            request.Headers["Authorization"] = _authToken;
            request.Content = terminalUnits.CreateJsonDataContract();

            _profilesClient.Send(request).EnsureStatusIsSuccessful();

            return 0;
        }

        /// <summary>
        /// Unlike LoadAllNotes, this method takes ids directly from every vehicle in the database.
        /// The response status is not checked before the body is parsed.
        /// </summary>
        public List<DeviceProfile> LoadAllProfiles()
        {
            var unitIdsStr = new StringBuilder();
            foreach (var vehicle in _databaseManager.Vehicles)
            {
                unitIdsStr.Append(vehicle.UnitId);
                unitIdsStr.Append(";");
            }

            var request = new HttpRequestMessage("GET", String.Format("{0}list\\{1}", _profilesUri, unitIdsStr));
            request.Headers["Authorization"] = _authToken;

            var responce = _profilesClient.Send(request);

            var profiles = JsonHelper.Deserialize<List<UnitProfile>>(responce.Content.ReadAsString());

            return profiles.Select(profile => profile.ToDeviceProfile()).ToList();
        }

        public Dictionary<int, int> LoadDeviceCalibrationTable(string terminalSerial, int portNumer)
        {
            return null;
        }

        #endregion

        public void Dispose()
        {
        }

        #region Functions

        /// <summary>
        /// Works in two steps: serial to terminal id through Terminals, then terminal id to unit id
        /// through Vehicles. When serials or terminal ids repeat, the first match wins. It returns
        /// null when either step finds nothing or the matching vehicle has no unit id.
        /// </summary>
        private int? GetUnitId(string terminalSerial)
        {
            var terminalId = _databaseManager.Terminals
                .Where(t => t.Serial == terminalSerial)
                .Select(t => t.Id)
                .FirstOrDefault();

            if (!terminalId.HasValue)
                return null;

            return _databaseManager.Vehicles
                .Where(v => v.TerminalId == terminalId.Value)
                .Select(v => v.UnitId)
                .FirstOrDefault();
        }

        /// <summary>
        /// Reverse of GetUnitId: the first vehicle with this unit id gives a terminal id, and the
        /// first terminal with that id gives the serial. Returns an empty string when no vehicle
        /// matches, and null when the vehicle's terminal id is not found in Terminals.
        /// </summary>
        private string GetTerminalId(int unitId)
        {
            var terminalIds = _databaseManager.Vehicles.Where(v => v.UnitId == unitId).Select(v => v.TerminalId).ToList();
            if (terminalIds.Count > 0)
            {
                return _databaseManager.Terminals.Where(t => t.Id == terminalIds[0]).Select(t => t.Serial).FirstOrDefault();
            }
            return String.Empty;
        }

        /// <summary>
        /// Returns a lazy query that runs only when LoadNotes enumerates it, so it reflects the
        /// database at request time.
        /// </summary>
        private IEnumerable<int> GetUnitIds()
        {
            return _databaseManager.Vehicles.Where(v => v.UnitId.HasValue).Select(v => v.UnitId.Value);
        }

        private IEnumerable<int> GetUnitIds(IEnumerable<string> terminalSerials)
        {
            // Also lazy: each GetUnitId lookup runs during enumeration, and serials that resolve
            // to no unit id are skipped.
            return terminalSerials.Select(GetUnitId).Where(unitId => unitId.HasValue).Select(unitId => unitId.Value);
        }

        #endregion
    }
}
