using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using NLog;
using Scout.Common.Data;
using ZalbeNex.ClientAccessService;
using ZalbeNex.Core.Properties;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Database.DAO.Entities;
using Terminal = ZalbeNex.Data.Terminals.Terminal;

namespace ZalbeNex.Core.Replication
{
    /// <summary>
    /// Copies the terminals' tracks and current positions from the tracking server into the local
    /// databases. Started, it replicates at once and then every profile's interval: the first run
    /// asks for all data after each terminal's last time (Replication), the next ones for the
    /// online data (Online). What arrives is written into the terminals' databases through the
    /// DatabaseBackgroundWriter, the server's current data into the current positions through the
    /// CurrentDataUpdater.
    /// </summary>
    public class Replicator : IReplicator, IDisposable
    {
        /// <summary>
        /// How many packs of a terminal the data cache keeps to drop repeats.
        /// </summary>
        private const int CacheSize = 1000;

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly Config _config;
        private readonly TerminalCollection _terminals;
        private readonly IDatabaseManager _databaseManager;
        private readonly IDatabaseManagerControl _databaseManagerControl;

        private readonly DatabaseBackgroundWriter _databaseWriter = new DatabaseBackgroundWriter();
        private readonly CurrentDataUpdater _currentDataUpdater = new CurrentDataUpdater();
        private readonly Dictionary<string, DeviceDataCache> _caches = new Dictionary<string, DeviceDataCache>();

        /// <summary>
        /// Held while the writers pop and write, so that a run sees when all it pushed is written.
        /// </summary>
        private readonly object _writeLock = new object();
        private readonly AutoResetEvent _force = new AutoResetEvent(false);
        private Thread _thread;
        private volatile bool _stopping;

        /// <summary>
        /// Set once a run since the start has replicated all data: the next runs ask for the online data.
        /// </summary>
        private bool _online;

        public Replicator(Config config, TerminalCollection terminals, IDatabaseManager databaseManager, IDatabaseManagerControl databaseManagerControl)
        {
            _config = config;
            _terminals = terminals;
            _databaseManager = databaseManager;
            _databaseManagerControl = databaseManagerControl;
            _databaseWriter.DoWork += (sender, e) => WriteDatabase();
            _currentDataUpdater.DoWork += (sender, e) => UpdateCurrentData();
            _currentDataUpdater.WorkerReportsProgress = true;
            State = ReplicatorState.Stopped;
        }

        /// <summary>
        /// Raised from the replicator's thread when its state, status or message changes.
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// Raised, on the thread that started the replicator, with the data events (a
        /// List&lt;ReplicatorDataEvent&gt; as UserState) whose current positions the CurrentDataUpdater
        /// applied.
        /// </summary>
        public event ProgressChangedEventHandler CurrentDataUpdated
        {
            add { _currentDataUpdater.ProgressChanged += value; }
            remove { _currentDataUpdater.ProgressChanged -= value; }
        }

        public ReplicatorState State { get; private set; }

        public ReplicatorStatus Status
        {
            get { return _config.ReplicatorOptions.Status; }
        }

        /// <summary>
        /// What the replicator did last, or why it failed.
        /// </summary>
        public string Message { get; private set; }

        public bool IsRunning
        {
            get { return _thread != null; }
        }

        #region Start and stop

        /// <summary>
        /// Starts replicating: at once, then every interval of the profile.
        /// </summary>
        public void Start()
        {
            if (IsRunning)
                return;
            _stopping = false;
            _online = false;
            _databaseWriter.IsDone = false;
            _currentDataUpdater.IsDone = true;
            if (!_databaseWriter.IsBusy)
                _databaseWriter.RunWorkerAsync();
            if (!_currentDataUpdater.IsBusy)
                _currentDataUpdater.RunWorkerAsync();
            SetState(ReplicatorState.Replication, ReplicatorStatus.Idle, Resources.Replicator_Starting);
            _thread = new Thread(Run) { IsBackground = true, Name = "Replicator" };
            _thread.Start();
        }

        /// <summary>
        /// Replicates now: starts the replicator, or cuts its wait short.
        /// </summary>
        public void ForceStart()
        {
            if (IsRunning)
                _force.Set();
            else
                Start();
        }

        public void Stop()
        {
            StopReplication();
            StopDatabaseWrite();
        }

        /// <summary>
        /// Ends the replicating thread after its current run; what it received is still written.
        /// </summary>
        public void StopReplication()
        {
            var thread = _thread;
            if (thread == null)
                return;
            _stopping = true;
            _force.Set();
            thread.Join();
            _thread = null;
            SetState(ReplicatorState.Stopped, Status, Resources.Replicator_Stopped);
        }

        /// <summary>
        /// Ends the database writer and the current data updater once their queues are written.
        /// </summary>
        public void StopDatabaseWrite()
        {
            _databaseWriter.IsDone = true;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Run()
        {
            while (!_stopping)
            {
                Replicate();
                if (_stopping)
                    break;
                SetState(ReplicatorState.Pause, Status, Message);
                var interval = _config.CurrentNetworkProfile.Interval;
                _force.WaitOne(interval > TimeSpan.Zero ? interval : Timeout.InfiniteTimeSpan);
            }
        }

        #endregion

        #region Replication

        /// <summary>
        /// One run: logs in with the current profile, asks for the terminals' data (all of it on the
        /// first run, in as many answers as the server gives, the online data later) and for their
        /// current data, and waits until the writers have taken all of it.
        /// </summary>
        private void Replicate()
        {
            var options = _config.ReplicatorOptions;
            var online = _online;
            options.ReplicateStartTime = DateTime.Now;
            var profile = _config.CurrentNetworkProfile;
            if (profile == null || string.IsNullOrEmpty(profile.Host))
            {
                SetState(ReplicatorState.Replication, ReplicatorStatus.Error, Resources.Replicator_NoProfile);
                return;
            }

            SetState(online ? ReplicatorState.Online : ReplicatorState.Replication, ReplicatorStatus.Replication, Resources.Replicator_Login);
            try
            {
                using (var service = AccessServiceFactory.CreateService(profile, _config.ProxySettings, _config.ServiceSettings))
                {
                    SetState(State, ReplicatorStatus.Replication, Resources.Replicator_Logged);
                    var replication = service as IReplication3Service;
                    if (replication == null)
                    {
                        SetState(State, ReplicatorStatus.Error, string.Format(Resources.Replicator_WrongVersion, service.ServerVersion));
                        return;
                    }

                    var terminals = _terminals.ToList();
                    SetState(State, ReplicatorStatus.Replication, terminals.Count + " " + Resources.Replicator_DevicesForReplication);
                    var count = 0;
                    var data = (online ? replication.GetOnlineData(terminals) : replication.GetData(terminals)).ToList();
                    while (data.Count > 0)
                    {
                        count += data.Sum(terminalData => Push(terminalData));
                        SetState(State, ReplicatorStatus.Replication, Resources.Replicator_RecordReceived + ": " + count);
                        if (online)
                            break;
                        if (_stopping)
                        {
                            replication.StopReplication();
                            break;
                        }
                        data = replication.GetData().ToList();
                    }

                    SetState(State, ReplicatorStatus.Replication, Resources.Replicator_UpdateData);
                    var currentData = new List<ReplicatorDataEvent>();
                    foreach (var current in replication.UpdateCurrentData(terminals.Select(t => t.SerialNo).ToArray()))
                    {
                        var terminal = _terminals.GetBySerialNumber(current.SerialId);
                        if (terminal != null && current.DataPacks != null && current.DataPacks.Length > 0)
                            currentData.Add(new ReplicatorDataEvent(terminal, new ReplicatorDataQuery { TerminalId = current.SerialId, DataList = current.DataPacks.ToList() }));
                    }
                    lock (_writeLock)
                    {
                        _currentDataUpdater.Push(currentData);
                        _currentDataUpdater.IsDone = currentData.Count == 0;
                    }

                    SetState(State, ReplicatorStatus.Replication, Resources.Replicator_WriteDatabase);
                    WaitForWriters();
                    options.ReplicateFinishTime = DateTime.Now;
                    _online = true;
                    SetState(State, ReplicatorStatus.Idle, count > 0 ? Resources.Replicator_ReplicationCompleted + ": " + count : Resources.Replicator_NoData);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Replication from {0} failed", profile.Host);
                SetState(State, ReplicatorStatus.Error, Resources.Replicator_Error + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Queues a terminal's new packs, those the data cache has not seen yet, for its database;
        /// gives their number.
        /// </summary>
        private int Push(TerminalData terminalData)
        {
            var terminal = _terminals.GetBySerialNumber(terminalData.SerialId);
            if (terminal == null || terminalData.DataPacks == null)
                return 0;

            DeviceDataCache cache;
            if (!_caches.TryGetValue(terminalData.SerialId, out cache))
                _caches[terminalData.SerialId] = cache = new DeviceDataCache(CacheSize);
            var packs = cache.GetUniqueDatabasePacks(terminalData.DataPacks.ToList());
            if (packs.Count == 0)
                return 0;

            _databaseWriter.Push(new ReplicatorDataEvent(terminal, new ReplicatorDataQuery
            {
                TerminalId = terminalData.SerialId,
                LastDateTime = packs.Max(p => p.DateTime),
                DataList = packs
            }));
            return packs.Count;
        }

        /// <summary>
        /// Waits until the database writer has written all that was queued and the current data
        /// updater has applied its data, or until they are stopped.
        /// </summary>
        private void WaitForWriters()
        {
            while (!_databaseWriter.IsDone)
            {
                lock (_writeLock)
                {
                    if (_databaseWriter.BufferCount == 0 && _currentDataUpdater.IsDone)
                        return;
                }
                Thread.Sleep(50);
            }
        }

        #endregion

        #region Writing

        /// <summary>
        /// The database writer's loop: writes what is queued, until it is done.
        /// </summary>
        private void WriteDatabase()
        {
            while (!_databaseWriter.IsDone)
            {
                List<ReplicatorDataEvent> events;
                lock (_writeLock)
                {
                    events = _databaseWriter.PopAll();
                    events.ForEach(e => Handle(e, WriteData));
                }
                if (events.Count == 0)
                    Thread.Sleep(100);
            }
        }

        /// <summary>
        /// The current data updater's loop, while the database is written: applies what is queued,
        /// stores the vehicles' last data, and is done when nothing is left.
        /// </summary>
        private void UpdateCurrentData()
        {
            while (!_databaseWriter.IsDone)
            {
                List<ReplicatorDataEvent> events;
                lock (_writeLock)
                {
                    events = _currentDataUpdater.PopAll();
                    events.ForEach(e => Handle(e, UpdateCurrentData));
                    if (events.Count > 0)
                    {
                        _databaseManager.UpdateLastData();
                        _currentDataUpdater.ReportProgress(0, events);
                    }
                    else
                        _currentDataUpdater.IsDone = true;
                }
                if (events.Count == 0)
                    Thread.Sleep(100);
            }
        }

        private static void Handle(ReplicatorDataEvent e, Action<ReplicatorDataEvent> handle)
        {
            try
            {
                handle(e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Cannot write the data of terminal {0}", e.Query.TerminalId);
            }
        }

        /// <summary>
        /// Writes a terminal's packs into its database, made at its first data, and moves its last
        /// time on.
        /// </summary>
        private void WriteData(ReplicatorDataEvent e)
        {
            var terminal = e.Terminal;
            if (terminal.Database == null)
            {
                var path = Path.Combine(_databaseManager.TerminalDbPath ?? string.Empty, terminal.Id + ".fdb");
                terminal.Database = File.Exists(path) ? new ZalbeNex.Database.TerminalDatabase(path) : _databaseManagerControl.CreateTerminalDatabase(path);
            }
            terminal.SaveData(e.Query.DataList);
            if (e.Query.LastDateTime > terminal.LastDateTime)
                terminal.SetLastDateTime(e.Query.LastDateTime);
        }

        /// <summary>
        /// Sets a terminal's last point, and its vehicle's last data in the database, to the newest
        /// of the packs.
        /// </summary>
        private void UpdateCurrentData(ReplicatorDataEvent e)
        {
            var terminal = e.Terminal;
            var pack = e.Query.DataList.OrderBy(p => p.DateTime).Last();
            if (pack.DateTime < terminal.LastPoint.DateTime)
                return;

            terminal.LatOld = terminal.LastPoint.Lat;
            terminal.LonOld = terminal.LastPoint.Lon;
            terminal.OldTimeStamp = terminal.LastPoint.DateTime;
            terminal.LastPoint = RoutePointHelper.FromDatabasePack(pack, terminal.ProtocolCode);

            var dbTerminal = _databaseManager.Terminals.FirstOrDefault(t => t.Serial == terminal.SerialNo);
            var vehicle = _databaseManager.Vehicles.FirstOrDefault(v => dbTerminal != null && v.TerminalId == dbTerminal.Id);
            if (vehicle == null)
                return;
            var point = _databaseManager.LastData.FirstOrDefault(p => p.VehicleId == vehicle.Id);
            if (point == null)
                _databaseManager.LastData.Add(point = new TrackPoint { VehicleId = vehicle.Id });
            // the terminal's last time is stored with its vehicle's last data
            point.Terminal = dbTerminal;
            point.DateTime = pack.DateTime;
            point.Lat = (float)pack.Lat;
            point.Lon = (float)pack.Lon;
            point.Speed = (float)pack.Speed;
            point.Altitude = (float)pack.Altitude;
            point.Course = pack.Course;
            point.DigIo = unchecked((short)pack.DIO);
            point.Adc0 = unchecked((short)pack.ADC0);
            point.Adc1 = unchecked((short)pack.ADC1);
            point.Stat0 = unchecked((short)pack.STAT0);
            point.Stat1 = unchecked((short)pack.STAT1);
            point.Data = pack.Data;
            if (terminal.LastDateTime > dbTerminal.LastDateTime)
                dbTerminal.LastDateTime = terminal.LastDateTime;
        }

        #endregion

        private void SetState(ReplicatorState state, ReplicatorStatus status, string message)
        {
            State = state;
            _config.ReplicatorOptions.Status = status;
            Message = message;
            Logger.Info("{0} {1}: {2}", state, status, message);
            var handler = StateChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
