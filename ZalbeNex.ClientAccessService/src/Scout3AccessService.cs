/*
 * Wraps a net.tcp ClientAccessService proxy so the client can log in, exchange device profiles and
 * notes, pull terminal data and sync system tables. The constructor logs in and registers the
 * client, and the returned identity token is passed on every later call. Batched calls split
 * serial or terminal lists into packs of 50 through GetListOfList. Streamed replication replies
 * are copied into memory through the shared _buffer and then binary-deserialized. ProcessResponse
 * turns every replication reply into TerminalData or an exception. Dispose logs out and closes the
 * channel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using System.Xml.Serialization;
using NLog;
using Scout.Common.Data;
using Scout.Common.Libraries.Converting;
using Scout.Common.ProfileRepairer;
using Scout.SystemTables;
using ZalbeNex.ClientAccessService.ClientServiceReference;
using ZalbeNex.Data;
using ZalbeNex.Data.Extensions;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Reports;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Database;
using ClientAccessServiceClient = ZalbeNex.ClientAccessService.ClientServiceReference.ClientAccessServiceClient;
using DeviceProfiles = ZalbeNex.Data.DeviceProfiles;
using Helpers = ZalbeNex.Data.Helpers;
using TerminalData = Scout.Common.Data.TerminalData;

namespace ZalbeNex.ClientAccessService
{
    public class Scout3AccessService : IClientAccessService, IDisposable, IReplication3Service
    {
        /// <summary>
        /// Chunk size for copying streamed replies; it is also the binding's MaxBufferSize.
        /// </summary>
        private const int BufferSize = 4096;
        /// <summary>
        /// Generated WCF client; every public method below delegates to it.
        /// </summary>
        private readonly ClientAccessServiceClient _service;
        /// <summary>
        /// Identity token returned by Login; each service call sends it back to the server.
        /// </summary>
        private readonly string _identity;

        public string Identity
        {
            get { return _identity; }
        }

        /// <summary>
        /// Scratch array reused by FromMessageBodyStream for every read, so concurrent reads on one
        /// instance would share it.
        /// </summary>
        private byte[] _buffer = new byte[BufferSize];
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        internal Scout3AccessService(Data.Interfaces.IReplicatorOptionsProfile profile, ServiceSettings serviceSettings)
        {
            // The endpoint is built from the profile's host and the configured main TCP port.
            var address = string.Format("net.tcp://{0}:{1}/ScoutServer.Services/ClientAccessService/", profile.Host, serviceSettings.MainTcpPort);
            var endpointAddress = new EndpointAddress(address);

            // Starts from the named binding configuration and then overrides it: streamed transfer
            // with an unlimited received message size suits the large replication replies, and all
            // four timeouts are two minutes.
            var binding = new NetTcpBinding("NetTcpBinding_IClientAccessService")
            {
                TransferMode = TransferMode.Streamed,
                MaxReceivedMessageSize = Int32.MaxValue,
                MaxBufferSize = BufferSize,
                CloseTimeout = TimeSpan.FromMinutes(2),
                OpenTimeout = TimeSpan.FromMinutes(2),
                ReceiveTimeout = TimeSpan.FromMinutes(2),
                SendTimeout = TimeSpan.FromMinutes(2)
            };

            _service = new ClientAccessServiceClient(binding, endpointAddress);

            // A null or empty identity means the login was refused, and construction stops with an
            // exception.
            _identity = _service.Login(profile.Login, profile.Password);
            if (string.IsNullOrEmpty(_identity))
                throw new Exception("Доступ запрещен!");

            if (!_service.RegisterClientId("SE", _identity))
                throw new Exception("Не могу зарегистрировать Client ID.");
        }

        #region Server Version

        /// <summary>
        /// Получает версию сервера.
        /// Если версия сервера уже имеется, возвращает ее.
        /// Если нет - пытается получить с сервера. Если не получается - возвращает версию по
        /// умолчанию.
        /// </summary>
        public Version ServerVersion
        {
            get
            {
                // A version already cached by AccessServiceFactory wins, so the server is asked
                // only while that cache is still null.
                var res = AccessServiceFactory.CurrentServerVersion;
                if (res != null)
                {
                    return res;
                }
                try
                {
                    res = _service.GetServerVersion(_identity);
                }
                catch (CommunicationException)
                {
                    // A communication failure falls back to the built-in default version. This
                    // getter does not store the result; AccessServiceFactory caches the value
                    // after it creates the service.
                    res = AccessServiceFactory.DefaultSuppliedVersion;
                }
                return res;
            }
        }

        #endregion

        #region Terminal methods

        public void CreateTextMessage(List<Terminal> terminals, string message)
        {
            // One server call per terminal, sending its serial, numeric protocol code and the same
            // text.
            foreach (var terminal in terminals)
                _service.CreateTextMessage(terminal.SerialNo, (int) terminal.ProtocolCode, message, _identity);
        }

        #endregion

        #region Device profile methods

        /// <summary>
        /// Posts the given terminals' profiles to the server for them to be stored in the
        /// database.
        /// </summary>
        public int SaveDeviceProfiles(List<Terminal> terminals)
        {
            // Terminals are sent in packs of 50. For example, 120 terminals make three calls
            // carrying 50, 50 and 20 profiles.
            var packedTerminals = 50;
            var packOfTerminals = GetListOfList(terminals, packedTerminals);

            foreach (var terminalsPack in packOfTerminals)
            {
                // Terminals with no Profile are skipped; each remaining profile is serialized to
                // XML and gzip-compressed before sending.
                var profiles = terminalsPack.Where(terminal => terminal.Profile != null)
                    .Select(terminal => new DeviceProfile
                    {
                        DeviceProfileCompressed =
                            Scout.Common.Libraries.Converting.GZip.Compress(
                                terminal.Profile.ToXmlString()),
                        TerminalSerial = terminal.SerialNo
                    }).ToList();
                _service.SaveDeviceProfiles(profiles, _identity);
            }            
            // Returns 1 whatever the server replies; with an empty list no call is made.
            return 1;
        }

        public int SaveDeviceProfile(string configXml, string terminalSerial, int profileId)
        {
            var profile = new DeviceProfile
            {
                DeviceProfileCompressed = GZip.Compress(configXml),
                TerminalSerial = terminalSerial
            };

            return _service.SaveDeviceProfile(profile, _identity);
        }

        /// <summary>
        /// Загружает конфигурацию для одного терминала
        /// </summary>
        /// <returns>null - терминал с таким серийным номером не найден. Профиль - есть найден
        /// </returns>
        public DeviceProfiles.DeviceProfile LoadDeviceProfile(string terminalSerial)
        {
            // A null DTO means the server found no terminal with that serial, and the caller gets
            // null.
            var profileDto = _service.LoadDeviceProfile(terminalSerial, _identity);
            if (profileDto == null)
                return null;
            var profileStr = GZip.Decompress(profileDto.DeviceProfileCompressed);
            var profile = ExtractProfile(profileStr);

            // A fuel sensor with more than 16 analog inputs sends the XML through the profile
            // repairer, and the repaired text is deserialized again.
            if (profile.Sensors.GetSensor<DeviceProfiles.Sensors.FuelSensor>() != null)
                if (((ReportFuelOptions)profile.Sensors.GetSensor<DeviceProfiles.Sensors.FuelSensor>().Options).AinCollection.Count > 16)
                {
                    profileStr = GetValidProfile(profileStr);
                    profile = ExtractProfile(profileStr);
                }
            ///Обновление профиля до версии 1.8.5.0
            Data.Helpers.Common.UpdateOldProfile(profile);
            return profile;
        }

        private DeviceProfiles.DeviceProfile ExtractProfile(string profile)
        {
            // Empty or null XML yields null instead of a deserialization error.
            if (string.IsNullOrEmpty(profile))
            {
                return null;
            }

            var reader = new StringReader(profile);
            var serializer = new XmlSerializer(typeof(DeviceProfiles.DeviceProfile));
            return (DeviceProfiles.DeviceProfile)serializer.Deserialize(reader);
        }

        private string GetValidProfile(string profileXml)
        {
            // The repairer is chosen by the factory from the XML itself; Repair returns the
            // corrected XML text.
            Repairer repairer = ProfileRepairerFactory.CreateRepairer(profileXml);
            return repairer.Repair();
        }

        public List<DeviceProfiles.DeviceProfile> LoadDeviceProfiles(List<string> terminalSerials)
        {
            var packedTerminals = 50;
            var profiles = new List<DeviceProfile>();

            // Each pack of up to 50 serials is requested separately. A null reply for any pack
            // discards everything gathered so far and ends the loop.
            var packOfTerminals = GetListOfList(terminalSerials, packedTerminals);
            foreach (var terminalsPack in packOfTerminals)
            {
                var dtos = _service.LoadDeviceProfiles(terminalsPack, _identity);
                if(dtos != null)
                    profiles.AddRange(dtos);
                else
                {
                    profiles = null;
                    break;
                }
            }


            // A failed or empty batched load falls back to downloading every profile and filtering
            // on the client. Only this path throws when the server also returns null.
            if (profiles == null || profiles.Count == 0)
            {
                profiles = _service.LoadAllDeviceProfiles(_identity);

                if (profiles == null)
                    throw new InvalidOperationException(Properties.Resources.Scout3AccessService_LoadDeviceProfiles_CannotGetProfiles);

                var allProfiles = new List<DeviceProfile>();
                // Results follow the order of terminalSerials, and each serial takes only its
                // first matching DTO. For serials [A, B] against server order [B, A], the output
                // is [A, B]; serials with no match are left out.
                foreach (var serial in terminalSerials)
                {
                    foreach (var dto in profiles)
                    {
                        if (dto.TerminalSerial == serial)
                        {
                            allProfiles.Add(dto);
                            break;
                        }
                    }
                }
                profiles = allProfiles;
            }
            
            // Null DTOs are dropped; each remaining one is decompressed, deserialized and, like
            // LoadDeviceProfile, repaired when its fuel sensor has more than 16 analog inputs.
            var res = profiles.Where(cf => cf != null).Select(cf =>
                                                              {
                                                                  var profile =
                                                                      Scout.Common.Libraries.Converting.GZip.Decompress(
                                                                          cf.DeviceProfileCompressed);

                                                                  var deviceProfile = ExtractProfile(profile);

                                                                  if (deviceProfile.Sensors.GetSensor<DeviceProfiles.Sensors.FuelSensor>() != null)
                                                                      if (((ReportFuelOptions)deviceProfile.Sensors.GetSensor<DeviceProfiles.Sensors.FuelSensor>().Options).AinCollection.Count > 16)
                                                                      {
                                                                          profile = GetValidProfile(profile);
                                                                          deviceProfile = ExtractProfile(profile);
                                                                      }
                                                                  return deviceProfile;
                                                              }
                ).ToList();
            // Every profile is upgraded in place through UpdateOldProfile before the list is
            // returned.
            res.ForEach(Data.Helpers.Common.UpdateOldProfile);
            return res;

        }


        public List<DeviceProfiles.DeviceProfile> LoadAllProfiles()
        {
            var res = new List<DeviceProfiles.DeviceProfile>();
            try
            {
                var dtos = _service.LoadAllDeviceProfiles(_identity);
                if (dtos != null)
                {
                    // Each DTO is paired with its converted profile, and pairs whose DTO is null
                    // are then dropped.
                    var withDto = from dto in dtos
                                  select new { dto = dto, profile = dto.ToDeviceProfile() };

                    res = (from n in withDto where n.dto != null select n.profile).ToList();
                }
                else
                {
                    // A null server reply gives null, but an exception is logged and gives an
                    // empty list, so callers must handle both outcomes.
                    return null;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            return res;
        }
        #endregion

        #region Notes methods

        /// <summary>
        /// Posts the note for it to be stored in the database.
        /// </summary>
        public int SaveNote(Note note)
        {
            return _service.SaveNote(note, _identity);
        }

        /// <summary>
        /// Loads all current notes for all terminals (no history at all).
        /// </summary>
        public List<Note> LoadAllNotes()
        {
            var res = new List<Note>();
            try
            {
                // Any exception is swallowed and leaves the empty list; a null reply from the
                // server is passed through as null.
                res = _service.LoadAllNotes(_identity);
            }
            catch
            {
            }
            return res;
        }

        /// <summary>
        /// Loads all current notes for given terminals (no history at all).
        /// </summary>
        public List<Note> LoadNotes(List<string> terminalSerials)
        {
            // The server-side filtered call is used only when the known server version is newer
            // than the default version 3.0.123.173. A null or empty reply falls back to all notes,
            // unfiltered.
            if (AccessServiceFactory.CurrentServerVersion > AccessServiceFactory.DefaultSuppliedVersion)
            {
                List<Note> res = _service.LoadNotes(_identity, terminalSerials);
                if (res != null && res.Count() > 0)
                {
                    return res.ToList();
                }
            }
            return LoadAllNotes();
        }

        /// <summary>
        /// Loads all notes from given terminal from given period.
        /// </summary>
        public List<Note> LoadNotesHistory(string terminalId, DateTime beginUtc, DateTime endUtc)
        {
            // A null or empty history always comes back as a new empty list.
            List<Note> res = _service.LoadNotesHistory(terminalId, beginUtc, endUtc, _identity);
            if (res != null && res.Count() > 0)
            {
                return res.ToList();
            }
            return new List<Note>();
        }

        #endregion Notes methods

        #region Available Objects load

        /// <summary>
        /// Get list of available terminals from database
        /// </summary>
        public List<AvailableObject> GetAvailableObjects()
        {
            var data = _service.GetAvailableObjects(_identity);
            return data.Select(mo => new AvailableObject
            {
                GosNumber = string.IsNullOrEmpty(mo.GosNo) ? mo.Serial : mo.GosNo,
                GroupName = mo.GroupName,
                SerialNo = mo.Serial,
                SimNumber = mo.SimNo,
                LastDateTime = mo.RegistrationDate,
                ProtocolId = mo.ProtocolId
            }).ToList();
        }

        #endregion Available Objects load

        #region Calibration Table

        public Dictionary<int, int> LoadDeviceCalibrationTable(string terminalSerial, int portNumer)
        {
            return _service.LoadDeviceCalibrationTable(terminalSerial, portNumer, _identity);
        }

        #endregion

        #region Get Current Data IReplicator3Service

        public IEnumerable<TerminalData> GetData(IEnumerable<Terminal> terminals)
        {
            // Each terminal is sent with its last known timestamp, so the server can return only
            // data newer than that point.
            var terms = terminals.Select(t => new RequestedTerminal
                                              {
                                                  LastDateTime = t.LastDateTime,
                                                  TerminalId = t.SerialNo
                                              }).ToList();

            var resStream = _service.GetTerminalsData(terms, _identity);
            // The scratch buffer is reallocated before the streamed reply is read.
            _buffer = new byte[BufferSize];
            // The reply stream is copied into memory first; a zero-length copy means there is no
            // data and yields an empty list.
            var msg = FromMessageBodyStream(resStream);
            if (msg.Length > 0)
            {
                // The formatter's Binder is a ResponseTypesBinder built from the response type,
                // and it resolves the types read from the stream.
                var binaryFormatter = new BinaryFormatter { Binder = new ResponseTypesBinder(typeof(ReplicatorServiceResponse)) };
                var response = (ReplicatorServiceResponse)binaryFormatter.Deserialize(msg);
                return ProcessResponse(response);
            }

            return new List<TerminalData>();
        }

        private MemoryStream FromMessageBodyStream(Stream responseStream)
        {
            var result = new MemoryStream();

            int read;

            // Reads until Read returns 0 (end of stream); only the bytes actually read are copied
            // each time.
            while ((read = responseStream.Read(_buffer, 0, BufferSize)) > 0)
            {
                result.Write(_buffer, 0, read);
            }

            // The stream is rewound so that deserialization starts at the first byte.
            result.Position = 0;
            return result;
        }

        public IEnumerable<TerminalData> GetData()
        {
            // Fetches the next replication portion without naming terminals and decodes it the
            // same way as the overload above.
            var resStream = _service.GetNextData(_identity);
            var msg = FromMessageBodyStream(resStream);
            if (msg.Length > 0)
            {
                var binaryFormatter = new BinaryFormatter { Binder = new ResponseTypesBinder(typeof(ReplicatorServiceResponse)) };
                var response = (ReplicatorServiceResponse)binaryFormatter.Deserialize(msg);
                return ProcessResponse(response);
            }
            return new List<TerminalData>();
        }

        public IEnumerable<TerminalData> GetOnlineData(IEnumerable<Terminal> terminals)
        {
            var terms = terminals.Select(t => new RequestedTerminal
            {
                LastDateTime = t.LastDateTime,
                TerminalId = t.SerialNo
            }).ToList();

            // Unlike GetData, this reply arrives as a ready object and needs no stream decoding.
            return ProcessResponse(_service.GetOnlineData(terms, _identity));
        }

        private static IEnumerable<TerminalData> ProcessResponse(ReplicatorServiceResponse response)
        {
            if (response == null)
                throw new Exception("Service response is null!");

            // A non-empty Message is server-reported error text and is raised as an exception.
            if (!string.IsNullOrEmpty(response.Message))
                throw new Exception(response.Message);

            // The projection is lazy, so TerminalDatas are built only when the caller enumerates
            // the result.
            return response.TerminalsDataPacks.Select(o => new TerminalData
            {
                DataPacks = o.DataPacks,
                SerialId = o.SerialId
            });
        }

        public void StopReplication()
        {
            try
            {
                // Any failure is only logged at Info level, so stopping over a lost connection
                // does not throw.
                _service.StopReplication(_identity);
            }
            catch (Exception)
            {
                _logger.Info("Cannot stop service: connection lost");
            }
        }

        public IEnumerable<TerminalData> UpdateCurrentData(string[] requestedTerminals)
        {
            var res = _service.GetCurrentData(requestedTerminals.ToList(), _identity);
            return ProcessResponse(res);
        }

        #endregion

        #region Dispose IDisposable

        public void Dispose()
        {
            if (_service != null)
            {
                // Logs out before closing so the server can release the identity token.
                _service.Logout(_identity);
                _service.Close();
            }
        }

        #endregion

        #region Updating Database

        public DbInfo GetSystemTablesDataBase(long userHash)
        {
            // Only the identity token is sent; userHash is not passed to the server.
            return _service.GetNewDatabase(_identity);
        }

        public DbChangesInfo GetSystemTableChanges(DateTime lastChangesDate, long userHash)
        {
            var reply = _service.GetSystemTableChanges(lastChangesDate, userHash, _identity);
            // The reply is copied into a DbChangesInfo, and its changed objects are appended to
            // that object's ChangedObjects list.
            var changes = new DbChangesInfo
            {
                LastChangeDate = reply.LastChangeDate,
                DataBaseId = reply.DataBaseId,
                HasChanges = reply.HasChanges
            };
            changes.ChangedObjects.AddRange(reply.ChangedObjects);
            return changes;
        }

        public bool AddChangesToSystemTable(DbChangesInfo changes)
        {
            return _service.AddChangesToSystemTable(changes, _identity);
        }

        public Guid GetSystemTableDatabaseId()
        {
            return _service.GetSystemTableDatabaseId(_identity);
        }

        #endregion

        #region ListHelper

        public List<List<T>> GetListOfList<T>(List<T> list, int count)
        {
            var result = new List<List<T>>();
            // Ceiling division gives the pack count: 120 items with count 50 gives 120 / 50 + 1 =
            // 3. An empty list gives zero packs, and a count of zero throws DivideByZeroException
            // at the modulo.
            int countOfList = (list.Count % count) == 0
                                  ? (list.Count / count)
                                  : (list.Count / count + 1);

            var terminalCounter = 0;

            for (int i = 0; i < countOfList; i++)
            {
                var newList = new List<T>();
                // Shrinks count for the last, shorter pack, so with 120 items the third pass
                // copies 20. Because count is a parameter passed by value, the caller's number is
                // unchanged.
                if (list.Count - terminalCounter < count)
                    count = list.Count - terminalCounter;

                for (int j = 0; j < count; j++)
                {
                    // terminalCounter runs through the source list in order, so the packs keep the
                    // original item order.
                    newList.Add(list[terminalCounter]);
                    terminalCounter++;
                }
                result.Add(newList);
            }
            return result;
        }

        #endregion
    }
}
