using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ZalbeNex.Database;
using Scout.Common.Converting;
using Scout.Common.Data;
using Scout.Common.Libraries.Converting;
using Scout.SystemTables;
using System.Xml.Serialization;
using NLog;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.Extensions;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Terminals;
using ZalbeNex.ClientAccessService.HttpClientServiceReference;
using TerminalData = Scout.Common.Data.TerminalData;

namespace ZalbeNex.ClientAccessService
{
    /// <summary>
    /// Сервис доступа к данным по HTTPS
    /// </summary>
    public class Scout3ProxyAccessService : IClientAccessService, IDisposable, IReplication3Service
    {
        #region Fields

        private readonly HttpClientAccessServiceClient _service;
        private readonly string _identity;

        #endregion

        #region Properties

        /// <summary>
        /// Идентификатор
        /// </summary>
        public string Identity
        {
            get { return _identity; }
        }

        #endregion

        #region Protected
        /// <summary>
        /// Логгер
        /// </summary>
        private readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        #endregion

        #region Constructors

        /// <summary>
        /// the class constructor
        /// </summary>
        /// <param name="profile"></param>
        internal Scout3ProxyAccessService(IReplicatorOptionsProfile profile, IProxySettings proxySettings, ServiceSettings serviceSettings)
        {
            var proxyAddress = string.Format("http://{0}:{1}", proxySettings.ProxyHost, proxySettings.ProxyPort);
            var serviceAddress = string.Format(@"http://{0}:{1}/ScoutServer.Services/HttpClientAccessService/", profile.Host,serviceSettings.MainHttpPort);
            var endpointAddress = new EndpointAddress(serviceAddress);
            var basicHttpBinding = new BasicHttpBinding();
            basicHttpBinding.MaxReceivedMessageSize = 1000000;
            basicHttpBinding.UseDefaultWebProxy = false;
            basicHttpBinding.BypassProxyOnLocal = false;
            basicHttpBinding.ProxyAddress = new Uri(proxyAddress);
            // The proxy's login, when given, is sent to the proxy; WCF refuses an empty user name.
            if (!string.IsNullOrEmpty(proxySettings.ProxyLogin))
            {
                basicHttpBinding.Security.Mode = BasicHttpSecurityMode.TransportCredentialOnly;
                basicHttpBinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic;
            }
            _service = new HttpClientAccessServiceClient( basicHttpBinding, endpointAddress);
            _service.ClientCredentials.UserName.UserName = proxySettings.ProxyLogin;
            _service.ClientCredentials.UserName.Password = proxySettings.ProxyPassword;
            _identity = _service.Login(profile.Login, profile.Password);
            if (string.IsNullOrEmpty(_identity))
            {
                throw new Exception("Доступ запрещен!");
            }

            var result = _service.RegisterClientId("SE", _identity);
            if (!result)
            {
                throw new Exception("Не могу зарегистрировать Client ID.");
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Server version getter
        /// </summary>
        public Version ServerVersion
        {
            get
            {
                var serverVersion = AccessServiceFactory.CurrentServerVersion;
                if (serverVersion != null)
                {
                    return serverVersion;
                }

                try
                {
                    serverVersion = _service.GetServerVersion(_identity);
                }
                catch (CommunicationException)
                {
                    serverVersion = AccessServiceFactory.DefaultSuppliedVersion;
                }

                return serverVersion;
            }
        }


        /// <summary>
        /// Создать текстовое сообщение на с сервере
        /// </summary>
        /// <param name="terminals">Массив серийников терминалов, которым надо отправить текст</param>
        /// <param name="message">Текст сообщения</param>
        public void CreateTextMessage(List<Terminal> terminals, string message)
        {

        }

        /// <summary>
        /// Подключиться к системной базе данных
        /// </summary>
        /// <param name="userHash">Хеш пользователя</param>
        /// <returns>Информация о системной базе данных</returns>
        public DbInfo GetSystemTablesDataBase(long userHash)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Получить последние изменения в системных таблицах
        /// </summary>
        /// <param name="lastChangesDate">Дата последних изменений</param>
        /// <param name="userHash">Желаемый пользователь</param>
        /// <returns></returns>
        public DbChangesInfo GetSystemTableChanges(DateTime lastChangesDate, long userHash)
        {
            throw  new NotImplementedException();
        }

        /// <summary>
        /// Утвердить изменения в серверной системной БД
        /// </summary>
        /// <param name="changes">Изменения</param>
        public bool AddChangesToSystemTable(DbChangesInfo changes)
        {
            throw  new NotImplementedException();
        }




        /// <summary>
        /// Get system database id
        /// </summary>
        /// <returns></returns>
        public Guid GetSystemTableDatabaseId()
        {
            throw  new NotImplementedException();
        }

        /// <summary>
        /// Сохранить профили приборов на сервере
        /// </summary>
        /// <param name="terminals">Message</param>
        public int SaveDeviceProfiles(List<Terminal> terminals)
        {
            // По 50 штук отправляем
            int n = 50;
            var terminalBatches = this.GetListOfList(terminals, n);
            foreach(var terminalBatch in terminalBatches)
            {
                var profiles = terminalBatch.Where(terminal => terminal.Profile != null)
                .Select(terminal => new Scout.Common.Data.DeviceProfile
                {
                    DeviceProfileCompressed = GZip.Compress(terminal.Profile.ToXmlString()),
                    TerminalSerial = terminal.SerialNo
                }).ToList();
                _service.SaveDeviceProfiles(profiles, _identity);
            }
            return 1;
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="configXml"></param>
        /// <param name="terminalSerial"></param>
        /// <returns></returns>
        public int SaveDeviceProfile(string configXml, string terminalSerial, int profileId)
        {
            var profile = new Scout.Common.Data.DeviceProfile
            {
                DeviceProfileCompressed = GZip.Compress(configXml),
                TerminalSerial = terminalSerial
            };

            return _service.SaveDeviceProfile(profile, _identity);
        }

        /// <summary>
        /// Загрузить профиль прибора
        /// </summary>
        /// <param name="terminalSerial">Message</param>
        /// <returns></returns>
        public ZalbeNex.Data.DeviceProfiles.DeviceProfile LoadDeviceProfile(string terminalSerial)
        {
            var profile = _service.LoadDeviceProfile(terminalSerial, _identity);
            var configString = string.Empty;

            if (profile != null)
            {
                configString = GZip.Decompress(profile.DeviceProfileCompressed);
            }

            if (string.IsNullOrEmpty(configString))
            {
                return null;
            }

            var sr = new System.IO.StringReader(configString);
            var serializer = new XmlSerializer(typeof(ZalbeNex.Data.DeviceProfiles.DeviceProfile));
            return (ZalbeNex.Data.DeviceProfiles.DeviceProfile)serializer.Deserialize(sr);
        }

        /// <summary>
        /// Загрузить профиль прибора
        /// </summary>
        /// <param name="terminalSerial">Message</param>
        /// <returns></returns>
        public List<ZalbeNex.Data.DeviceProfiles.DeviceProfile> LoadDeviceProfiles(List<string> terminalSerials)
        {
            // По 50 штук запрашиваем
            int n = 50;
            var confList = new List<Scout.Common.Data.DeviceProfile>();
            var serialBatches = this.GetListOfList(terminalSerials, n);
            foreach (var serialBatch in serialBatches)
            {
                var conf = _service.LoadDeviceProfiles(serialBatch, _identity);
                if (conf != null)
                {
                    confList.AddRange(conf);
                }
                else
                {
                    confList = null;
                    break;
                }
            }
            if (confList == null)
            {
                // Пробуем загрузить все тсразу
                confList = _service.LoadAllDeviceProfiles(_identity);
                if (confList == null)
                {
                    throw new InvalidOperationException(ZalbeNex.ClientAccessService.Properties.Resources.Scout3AccessService_LoadDeviceProfiles_CannotGetProfiles);
                }
                var tmpList = new List<Scout.Common.Data.DeviceProfile>();
                foreach (var serial in terminalSerials)
                {
                    foreach (var item in confList)
                    {
                        if (item.TerminalSerial == serial)
                        {
                            tmpList.Add(item);
                            break;
                        }
                    }
                }
                confList = tmpList;
            }
            var strList = confList.Select(item => item != null ? GZip.Decompress(item.DeviceProfileCompressed) : null).ToList();
            return strList.Select(item => item != null ? Serializer.Deserialize<ZalbeNex.Data.DeviceProfiles.DeviceProfile>(item)  : null).ToList();
        }

        /// <summary>
        /// Load all profiles
        /// </summary>
        /// <returns></returns>
        public List<ZalbeNex.Data.DeviceProfiles.DeviceProfile> LoadAllProfiles()
        {
            var list = new List<ZalbeNex.Data.DeviceProfiles.DeviceProfile>();
            try
            {
                var dtos = _service.LoadAllDeviceProfiles(_identity);
                if (dtos != null)
                {
                    list = dtos
                    .Select(dto => new { dto, profile = dto.ToDeviceProfile() })
                    .Where(n => n.dto != null).Select(n => n.profile).ToList();
                }
                else
                {
                    // cant get profiles
                    return null;
                }
            }
            catch (Exception exc)
            {
                _logger.Error(exc);
            }
            return list;
        }

        /// <summary>
        /// Save note on server
        /// </summary>
        /// <param name="note">Note to save</param>
        /// <returns>Returns note if success</returns>
        public int SaveNote(Note note)
        {
            return _service.SaveNote(note, _identity);
        }

        /// <summary>
        /// Загрузить все заметки
        /// </summary>
        /// <returns></returns>
        public List<Note> LoadAllNotes()
        {
            var notes = _service.LoadAllNotes(_identity);

            if (notes != null && notes.Count() > 0)
            {
                return notes.ToList();
            }

            return new List<Note>();
        }

        /// <summary>
        /// Load notes by serials
        /// </summary>
        /// <param name="terminalSerials"></param>
        /// <returns></returns>
        public List<Note> LoadNotes(List<string> terminalSerials)
        {
            return new List<Note>();
        }

        /// <summary>
        /// Load history of notes
        /// </summary>
        /// <param name="terminalId"></param>
        /// <returns></returns>
        public List<Note> LoadNotesHistory(string terminalId, DateTime beginUtc, DateTime endUtc)
        {
            var notes = _service.LoadNotesHistory(terminalId, beginUtc, endUtc, _identity);

            if (notes != null && notes.Count() > 0)
            {
                return notes.ToList();
            }

            return new List<Note>();
        }
        /// <summary>
        /// Get available objects
        /// </summary>
        /// <returns></returns>
        public List<AvailableObject> GetAvailableObjects()
        {
            var objects = _service.GetAvailableObjects(_identity);
            return objects.Select(mo => new AvailableObject
            {
                GosNumber = string.IsNullOrEmpty(mo.GosNo) ? mo.Serial : mo.GosNo,
                GroupName = mo.GroupName,
                SerialNo = mo.Serial,
                SimNumber = mo.SimNo,
                LastDateTime = mo.RegistrationDate,
                ProtocolId = mo.ProtocolId
            })
            .ToList();
        }


        /// <summary>
        /// Получить таблицу приборов
        /// </summary>
        /// <param name="terminalSerial">Серийный номер прибора</param>
        /// <param name="portNumer">Номре порта</param>
        /// <returns></returns>
        public Dictionary<int, int> LoadDeviceCalibrationTable(string terminalSerial, int portNumer)
        {
            return null;
        }

        /// <summary>
        /// Get terminals data
        /// </summary>
        /// <param name="terminals">Terminals to load. 
        ///     Only lastdata time will be used</param>
        /// <returns>terminals data</returns>
        public IEnumerable<TerminalData> GetData(IEnumerable<Terminal> terminals)
        {
            var serv = terminals.Select(t => new RequestedTerminal
            {
                LastDateTime = t.LastDateTime,
                TerminalId = t.SerialNo
            }).ToList();

            var response = _service.GetTerminalsData(serv, _identity);
            
            return ProcessResponse(response);
        }

        /// <summary>
        /// Try to get the next data pack from server (if exists)
        /// </summary>
        /// <returns></returns>
        public IEnumerable<TerminalData> GetData()
        {
            var response = _service.GetNextData(_identity);
            
            return ProcessResponse(response);
        }


        /// <summary>
        /// Get online data terminals
        /// </summary>
        /// <param name="terminals">Terminals to load. 
        ///     Only lastdata time will be used</param>
        /// <returns>terminals data</returns>
        public IEnumerable<TerminalData> GetOnlineData(IEnumerable<Terminal> terminals)
        {
            var serv = terminals.Select(t => new RequestedTerminal
            {
                LastDateTime = t.LastDateTime,
                TerminalId = t.SerialNo
            })
            .ToList();

            return ProcessResponse(_service.GetOnlineData(serv, _identity));
        }

        /// <summary>
        /// Process service response. Has similar in server response service
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private IEnumerable<TerminalData> ProcessResponse(ReplicatorServiceResponse response)
        {
            if (response == null)
            {
                throw new Exception("Service response is null!");
            }

            if (!string.IsNullOrEmpty(response.Message))
            {
                throw new Exception(response.Message);
            }

            if (response.TerminalsDataPacks == null)
            {
                return new List<TerminalData>();
            }

            return response.TerminalsDataPacks.Select(o => new TerminalData
            {
                DataPacks = o.DataPacks
                , SerialId = o.SerialId
            });
        }


        /// <summary>
        /// Try to stop service if it still alive
        /// </summary>
        public void StopReplication()
        {
            try
            {
                _service.StopReplication(_identity);
            }
            catch (Exception)
            {
                _logger.Info("Cannot stop service: connection lost");
            }
        }
        #region IReplicatorTerminalsUpdater Members

        /// <summary>
        /// Get center data about terminals
        /// </summary>
        /// <param name="requestedTerminals"></param>
        /// <returns>Terminals data</returns>
        public IEnumerable<TerminalData> UpdateCurrentData(string[] requestedTerminals)
        {
            var response = _service.GetCurrentData(requestedTerminals.ToList(), _identity);
            return ProcessResponse(response);
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (_service != null)
            {
                _service.Logout(_identity);
                _service.Close();
            }
        }

        #endregion

        /// <summary>
        /// Get list of list for chunks provided by service
        /// </summary>
        /// <param name="list"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<List<T>> GetListOfList<T>(List<T> list, int count)
        {
            var res = new List<List<T>>();
            var countAll = list.Count();
            int n = countAll%count == 0 ? countAll/count : countAll/count + 1;
            int j = 0;
            // заполняем ответ
            for (int i = 0; i < n; i++)
            {
                // составляем очередной список
                var tmp = new List<T>();

                // если это последний список - возможно заполнен он будет не полностью
                if (list.Count - j < count)
                {
                    count = list.Count - j;
                }

                // заполняем его
                for (int k = 0; k < count; k++)
                {
                    tmp.Add(list[j]);
                    j++;
                }
                res.Add(tmp);
            }
            return res;
        }
        #endregion
    }
}
