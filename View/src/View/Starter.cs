/*
 * Starts a single map load and turns the loader's events into the Starter's own events. A
 * StartAsync overload creates a MapLoader, marks the application busy, subscribes four handlers
 * and begins loading. Progress handlers write throttled status lines to the shared logger. The
 * completion handler builds a MapController from the loaded header and objects and passes it to
 * Started subscribers. Both the completion and failure handlers mark the application free and
 * detach from the loader.
 */
using System;
using System.Collections.Generic;
using MapData;
using MyLib;
using Log;
using ZalbeNex.Data.Routes;
using Utils;
using View.DataAccess;
using View.State;

namespace View
{
    public class Starter : IStarter
    {
        /// <summary>
        /// Set on the first downloading progress report so the header message is written once.
        /// </summary>
        private bool _loadingMapStarted;
        private ILogger _logger;
        private IMapMouseState _mapMouseState;
        private double _prevLoadingPercentage;
        private double _prevReadingPercentage;
        private bool _readingMapStarted;
        /// <summary>
        /// Set by either StartAsync overload that loads; a second start throws.
        /// </summary>
        private bool _used;
        private List<List<RoutePoint>> _trackList;

        public event FailedHandler Failed;

        public event StartedHandler Started;

        public event CompleteHandler Completed;


        /// <summary>
        /// Sets up the logger, the thread's number format and the mouse state before any load can
        /// start.
        /// </summary>
        public Starter()
        {
            Initialize();
        }

        public ILoggerModel Logger
        {
            get { return _logger; }
        }

        private static void ChangeFloatSeparator()
        {
            // The culture is rebuilt from its name to get an instance whose number format can be
            // changed; the change applies to the current thread only.
            var cultureInfo = new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            cultureInfo.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
        }

        private void Initialize()
        {
            _logger = new Logger();

            ChangeFloatSeparator();

            // The mouse state starts as None and the same instance is shared with MouseStateView
            // and every MapController created here.
            _mapMouseState = new MapMouseState {CurrentState = MapMouseStates.None};
            MouseStateView.Initialize(_mapMouseState);
        }

        private void MapLoaderCompleted(IMapLoader sender, MapHeader e1, MapObjects e2)
        {
            AppState.SetFree(this);
            // Completed is raised only when Started has a subscriber, after Started has received
            // the controller.
            if (Started != null)
            {
                IMapController mapController = new MapController(e1, e2, _logger, _mapMouseState);

                Started(sender, mapController);
                if (Completed != null)
                    Completed(this, e2.GetCenterLat(), e2.GetCenterLon());
            }

            // Detaching from the sender stops this single-use starter from handling any further
            // events from the loader.
            sender.Completed -= MapLoaderCompleted;
            sender.Failed -= MapLoaderFailed;
            sender.DownloadingProgressChanged -= MapLoaderDownloadingProgressChanged;
            sender.ReadingProgressChanged -= MapLoaderReadingProgressChanged;
        }

        private void MapLoaderDownloadingProgressChanged(double e)
        {
            if (!_loadingMapStarted)
            {
                _loadingMapStarted = true;
                _logger.AddMessage("Loading map started..");
                // After the header, the blank line is the newest message at the point where later
                // progress updates call ReplaceButtomMessage.
                _logger.AddMessage("");
            }

            // Updates are throttled to changes of more than 1. For example, with the previous
            // value at 0, a value of 0.8 is skipped, 1.5 is shown and stored, and then 2.4 is
            // skipped because it is only 0.9 higher.
            if (e - _prevLoadingPercentage <= 1)
                return;

            var s = Converter.ToPercentageString(e);
            _logger.ReplaceButtomMessage(s);
            _prevLoadingPercentage = e;
        }

        private void MapLoaderFailed(IMapLoader sender, Exception e, string userMessage)
        {
            AppState.SetFree(this);
            if (Failed != null)
                Failed(sender, e, userMessage);


            sender.Completed -= MapLoaderCompleted;
            sender.Failed -= MapLoaderFailed;
            sender.DownloadingProgressChanged -= MapLoaderDownloadingProgressChanged;
            sender.ReadingProgressChanged -= MapLoaderReadingProgressChanged;
        }

        /// <summary>
        /// Same throttling as the downloading handler, with its own header flag and last shown
        /// value.
        /// </summary>
        private void MapLoaderReadingProgressChanged(double e)
        {
            if (!_readingMapStarted)
            {
                _readingMapStarted = true;
                _logger.AddMessage("Reading map started..");
                _logger.AddMessage("");
            }

            if (e - _prevReadingPercentage <= 1)
                return;

            var s = Converter.ToPercentageString(e);
            _logger.ReplaceButtomMessage(s);
            _prevReadingPercentage = e;
        }

        public void StartAsync()
        {
            if (_used)
                throw new AssertException(this + "Can be used only once!");
            _used = true;

            IMapLoader mapLoader = new MapLoader();
            AppState.SetBusy(this);
            mapLoader.Completed += MapLoaderCompleted;
            mapLoader.Failed += MapLoaderFailed;
            mapLoader.DownloadingProgressChanged += MapLoaderDownloadingProgressChanged;
            mapLoader.ReadingProgressChanged += MapLoaderReadingProgressChanged;

            mapLoader.LoadAsync();
        }

        public void StartAsync(List<List<RoutePoint>> list)
        {
            _trackList = list;

            StartAsync();
        }

        public void StartAsync(string mapPath)
        {
            if (_used)
                throw new AssertException(this + "Can be used only once!");
            _used = true;


            // Forces a collection and waits for pending finalizers before a new load begins.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            IMapLoader mapLoader = new MapLoader();
            AppState.SetBusy(this);
            mapLoader.Completed += MapLoaderCompleted;
            mapLoader.Failed += MapLoaderFailed;
            mapLoader.DownloadingProgressChanged += MapLoaderDownloadingProgressChanged;
            mapLoader.ReadingProgressChanged += MapLoaderReadingProgressChanged;

            mapLoader.LoadAsync(mapPath);
        }
    }
}
