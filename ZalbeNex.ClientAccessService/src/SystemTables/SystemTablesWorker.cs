namespace ZalbeNex.ClientAccessService.SystemTables
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using NLog;
    using Scout.SystemTables;
    using Scout.SystemTables.BusinessObjects;
    using Scout.SystemTables.Repository;
    using Scout.SystemTables.Synchronization;
    using ZalbeNex.Data;
    using ZalbeNex.Data.Interfaces;
    using ZalbeNex.Data.Interfaces.Options;

    /// <summary>
    /// Keeps the firm's system tables, the local copy that DataBaseId names, in step with the
    /// server's. Started, it takes the server's database, and again whenever the server has
    /// another one; then, every interval of the profile, it sends the local changes and writes in
    /// the changes that other users made on the server since the last it took. DatabaseUpdated is
    /// raised for each object changed (with the worker as sender for a new database).
    /// </summary>
    public class SystemTablesWorker : ISystemTablesWorker
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The interval when the profile gives none.
        /// </summary>
        private static readonly TimeSpan DefaultInterval = TimeSpan.FromMinutes(1);

        private readonly object _sync = new object();
        private readonly IReplicatorOptionsProfile _profile;

        /// <summary>
        /// Who the changes sent from here come from, so that the server does not send them back.
        /// </summary>
        private readonly long _userHash;

        /// <summary>
        /// Changes given to AddNewBuissnessObjectChanges, with whether DatabaseUpdated is raised
        /// for them; the worker's thread writes and sends them.
        /// </summary>
        private readonly ConcurrentQueue<KeyValuePair<BusinessObject, bool>> _queued = new ConcurrentQueue<KeyValuePair<BusinessObject, bool>>();

        /// <summary>
        /// Local changes that the server has not taken yet.
        /// </summary>
        private readonly List<ChangedObject> _unsent = new List<ChangedObject>();

        /// <summary>
        /// Senders of DatabaseUpdated, raised once the worker's lock is left.
        /// </summary>
        private readonly List<object> _updated = new List<object>();

        private IProxySettings _proxySettings;
        private ServiceSettings _serviceSettings;
        private IClientAccessService _service;
        private DateTime _lastChangeDate;
        private Timer _timer;

        public SystemTablesWorker(IReplicatorOptionsProfile profile, IProxySettings proxySettings, ServiceSettings serviceSettings)
        {
            _profile = profile;
            _proxySettings = proxySettings;
            _serviceSettings = serviceSettings;
            _userHash = (Environment.MachineName + "\\" + profile.Login).GetHashCode();
        }

        public event DatabaseUpdatedDelegate DatabaseUpdated;

        public Guid DataBaseId { get; private set; }

        private TimeSpan Interval
        {
            get { return _profile.Interval > TimeSpan.Zero ? _profile.Interval : DefaultInterval; }
        }

        /// <summary>
        /// Takes the server's database and changes now, then every interval.
        /// </summary>
        public void Start()
        {
            lock (_sync)
            {
                Synchronize();
            }
            RaiseDatabaseUpdated();
            _timer = new Timer(state => Tick(), null, Interval, Interval);
        }

        /// <summary>
        /// Written and sent by the worker's thread, at once.
        /// </summary>
        public void AddNewBuissnessObjectChanges(BusinessObject newObject, bool isInvokeDatabaseUpdated = true)
        {
            _queued.Enqueue(new KeyValuePair<BusinessObject, bool>(newObject, isInvokeDatabaseUpdated));
            if (_timer != null)
                _timer.Change(TimeSpan.Zero, Interval);
        }

        /// <summary>
        /// Written into the local tables and sent to the server before it returns.
        /// </summary>
        public void AddNewBuissnessObjectChangesSync(List<BusinessObject> newObjects, bool isInvokeDatabaseUpdated = true)
        {
            lock (_sync)
            {
                Write(newObjects, isInvokeDatabaseUpdated);
                Send();
            }
            RaiseDatabaseUpdated();
        }

        public void SetConfig(INetworkOptions networkOptions)
        {
            lock (_sync)
            {
                _proxySettings = networkOptions.NetworkSettings;
                _serviceSettings = networkOptions.ServiceSettings;
                CloseService();
            }
        }

        /// <summary>
        /// The changes still queued are written and sent first.
        /// </summary>
        public void Dispose()
        {
            if (_timer != null)
                _timer.Dispose();
            lock (_sync)
            {
                WriteQueued();
                Send();
                CloseService();
            }
        }

        private void Tick()
        {
            lock (_sync)
            {
                WriteQueued();
                Synchronize();
            }
            RaiseDatabaseUpdated();
        }

        private void WriteQueued()
        {
            KeyValuePair<BusinessObject, bool> change;
            while (_queued.TryDequeue(out change))
            {
                try
                {
                    Write(new List<BusinessObject> { change.Key }, change.Value);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "The change of {0} is not written into the system tables", change.Key.UniqueId);
                }
            }
        }

        /// <summary>
        /// Writes local changes into the local tables and keeps them for the server.
        /// </summary>
        private void Write(List<BusinessObject> objects, bool isInvokeDatabaseUpdated)
        {
            DbSyncHelper.WriteObjectToSystemTable(objects, DataBaseId, _userHash, true);
            _unsent.AddRange(objects.Select(DbSyncHelper.ToChangedObject));
            if (isInvokeDatabaseUpdated)
                _updated.AddRange(objects);
        }

        /// <summary>
        /// Sends the local changes; takes the server's database when it is another than the local
        /// one, else the changes of other users since the last taken.
        /// </summary>
        private void Synchronize()
        {
            if (string.IsNullOrEmpty(_profile.Host))
                return;
            try
            {
                var service = Service;
                if (service.GetSystemTableDatabaseId() != DataBaseId)
                    TakeDatabase(service);
                Send();

                var changes = service.GetSystemTableChanges(_lastChangeDate, _userHash);
                if (!changes.HasChanges)
                    return;
                var objects = changes.ChangedObjects.Select(DbSyncHelper.FromChangedObject).ToList();
                DbSyncHelper.WriteObjectToSystemTable(objects, DataBaseId, DataBaseFactory.ServerUserHash, false);
                _lastChangeDate = changes.LastChangeDate;
                _updated.AddRange(objects);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "No exchange of the system tables with {0}", _profile.Host);
                CloseService();
            }
        }

        /// <summary>
        /// The server's database replaces the local copy of the same id.
        /// </summary>
        private void TakeDatabase(IClientAccessService service)
        {
            var info = service.GetSystemTablesDataBase(_userHash);
            File.WriteAllBytes(RepositoryFactory.GetDbNameByFirmGuid(info.DataBaseId), info.DbFileContent);
            DataBaseId = info.DataBaseId;
            _lastChangeDate = info.LastChangeDate;
            _updated.Add(this);
        }

        private void Send()
        {
            if (_unsent.Count == 0 || string.IsNullOrEmpty(_profile.Host))
                return;
            try
            {
                var changes = new DbChangesInfo { DataBaseId = DataBaseId, UserHash = _userHash, HasChanges = true, LastChangeDate = DateTime.Now };
                changes.ChangedObjects.AddRange(_unsent);
                if (Service.AddChangesToSystemTable(changes))
                    _unsent.Clear();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "The system tables' changes are not sent to {0}", _profile.Host);
                CloseService();
            }
        }

        /// <summary>
        /// The session with the server, opened when needed.
        /// </summary>
        private IClientAccessService Service
        {
            get { return _service ?? (_service = AccessServiceFactory.CreateService(_profile, _proxySettings, _serviceSettings)); }
        }

        private void CloseService()
        {
            if (_service == null)
                return;
            try
            {
                _service.Dispose();
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "The session ends without logout");
            }
            _service = null;
        }

        private void RaiseDatabaseUpdated()
        {
            List<object> senders;
            lock (_sync)
            {
                senders = _updated.ToList();
                _updated.Clear();
            }
            var handler = DatabaseUpdated;
            if (handler == null)
                return;
            foreach (var sender in senders)
                handler(sender, new DatabaseUpdatedEventArgs());
        }
    }
}
