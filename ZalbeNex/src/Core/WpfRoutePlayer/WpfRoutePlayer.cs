using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using NLog;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using ZalbeNex.Core.Reports;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS.Controls;
using ZalbeNex.RoutePlayer;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Drawing;
using Rectangle = System.Windows.Shapes.Rectangle;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Reporting.Builders;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;

namespace ZalbeNex.Core.WpfRoutePlayer
{
    /// <summary>
    /// Plays the route that the host built last: a position steps along the route's points on a timer
    /// (or a point at a time, or to a point clicked on the track or chosen on the player's graphs), over the
    /// whole track or a part of it, stepping over the stops or not, and is drawn on the map with the track.
    /// The player's window (docked under the map) holds its buttons and the graphs of the route's sensors.
    /// </summary>
    public class WpfRoutePlayer : IRoutePlayer, IModule
    {
        //Запись маршрута
        public delegate void AfterWorkIsDoneHandler();
        public event AfterWorkIsDoneHandler AfterWorkIsDone;
        private const int FontSize = 12;
        private readonly NLog.Logger _logger;
        public readonly IPluginHost Host;
        private readonly WpfRoutePlayerForm _playerForm;
        private readonly ReportManager _reportManager;
        private readonly BackgroundWorker _changeRouteBackgroundWorker;
        private List<double> _courses;
        private readonly BackgroundWorker _createPlayerBackgroundWorker;
        private int _currentIndex;
    	private List<double> _distances;
        private int _endPos;
        private GisManager _gisManager;
        private readonly IConfig _config;
        private WpfInfoSmallForm _infoSmallForm;
        private List<double> _lats;
        private List<double> _lons;
        private bool _playOnlyPartOfTrack;
        private List<double> _speeds;
        private int _startPos;
        public bool StopUpdateCharts;
        public TimeSpan TimerTimeSpan;
        private List<DateTime> _times;
        private readonly System.Windows.Media.Typeface _font;
        private readonly System.Windows.Media.Brush _fontWhiteBrush;
        private readonly System.Windows.Media.Brush _brushStopRect;
        private readonly System.Windows.Media.LinearGradientBrush _marksBrush;
        private List<RoutePoint> _trackPoints;
        private bool _argument;
        private Route _route;
        private bool _playStops;
        private bool _enabled;
        private int _speedStep;
        public event ProgressChanged SetProgressBarValue;
        public event SetProgressBarVisibleHandler SetProgressBarVisible;
        public Timer PlayTimer { get; set; }
        /// <summary>
        /// Whether the position steps through the stops' points too; else it steps over the stops.
        /// </summary>
        public bool PlayStops
        {
            get
            {
                return _playStops;
            }
            set
            {
                _playStops = value;
            }
        }
        /// <summary>
        /// Whether the player draws and takes clicks on the track; a suspended player does not.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }
        private bool CanPlay { get; set; }
        /// <summary>
        /// Whether only the part of the track between the chosen first and last points is played.
        /// </summary>
        public bool PlayOnlyPartOfTrack 
        {
            get
            {
                return _playOnlyPartOfTrack;
            }
            set
            {
                _playOnlyPartOfTrack = value;
                if (!value)
                {
                    _startPos = 0;
                    _endPos = Math.Max(0, Count - 1);
                }
            }
        }

        #region PlayerForm and settings
       
        public ToolWindow PlayerForm 
        {
            get { return _playerForm; }
        }

        /// <summary>
        /// The first point played (kept inside the track).
        /// </summary>
        public int StartPos
        {
            get
            {
                return _startPos;
            }
            set
            {
                _startPos = Math.Max(0, Math.Min(value, Count - 1));
            }
        }

        /// <summary>
        /// The last point played (kept inside the track).
        /// </summary>
        public int EndPos
        {
            get
            {
                return _endPos;
            }
            set
            {
                _endPos = Math.Max(0, Math.Min(value, Count - 1));
            }
        }

        /// <summary>
        /// The number of the track's points.
        /// </summary>
        public int Count 
        {
            get
            {
                return _trackPoints.Count;
            }
        }

        /// <summary>
        /// The position, time, course, speed and distance from the start of the track at the current point.
        /// </summary>
        public double CurrentLat
        {
            get
            {
                return _lats[_currentIndex];
            }
        }
        public double CurrentLon
        {
            get
            {
                return _lons[_currentIndex];
            }
        }
        public DateTime CurrentTime
        {
            get
            {
                return _times[_currentIndex];
            }
        }
        public double CurrentCourse
        {
            get
            {
                return _courses[_currentIndex];
            }
        }
        public double CurrentSpeed
        {
            get
            {
                return _speeds[_currentIndex];
            }
        }
        public double CurrentDistance
        {
            get
            {
                return _distances[_currentIndex];
            }
        }
        public DateTime StartTime
        {
            get
            {
                return _times[_startPos];
            }
        }
        public DateTime EndTime
        {
            get
            {
                return _times[_endPos];
            }
        }
        /// <summary>
        /// The current point; a point set here is kept between the first and the last point played.
        /// </summary>
        public int CurrentIndex
        {
            get
            {
                return _currentIndex;
            }
            set
            {
                _currentIndex = Math.Max(_startPos, Math.Min(value, _endPos));
            }
        }

        public GisManager GisManager
        {
            get
            {
                return _gisManager;
            }
            set
            {
                _gisManager = value;
            }
        }

        /// <summary>
        /// The points the position steps at each tick of the timer (1 at the player's normal speed).
        /// </summary>
        public int SpeedStep 
        {
            get
            {
                return _speedStep;
            }
            set
            {
                _speedStep = Math.Max(1, value);
            }
        }

        /// <summary>
        /// The vehicle and terminal played, which the player's window follows.
        /// </summary>
        public RoutePlayerDevice Device { get; private set; }

        /// <summary>
        /// The points of the track.
        /// </summary>
        public List<RoutePoint> RoutePoints
        {
            get { return _trackPoints; }
        }
        
        #endregion

        /// <summary>
        /// The player of the host's routes, with its window (docked under the map when it is shown), its
        /// timer and the workers that prepare a route's track.
        /// </summary>
        public WpfRoutePlayer(IPluginHost pluginHost, GisManager gisManager, ReportManager reportManager)
        {
            _logger = LogManager.GetCurrentClassLogger();
            Host = pluginHost;
            _gisManager = gisManager;
            _reportManager = reportManager;
            _config = reportManager.Config;
            _trackPoints = new List<RoutePoint>();
            _lats = new List<double>();
            _lons = new List<double>();
            _speeds = new List<double>();
            _courses = new List<double>();
            _distances = new List<double>();
            _times = new List<DateTime>();
            _playStops = true;
            _speedStep = 1;
            Device = new RoutePlayerDevice();
            TimerTimeSpan = TimeSpan.FromMilliseconds(250);
            PlayTimer = new Timer { Interval = (int)TimerTimeSpan.TotalMilliseconds };
            PlayTimer.Tick += PlayerTimerTick;

            _changeRouteBackgroundWorker = new BackgroundWorker { WorkerReportsProgress = true };
            _changeRouteBackgroundWorker.DoWork += ChangeRouteBackgroundWorkerDoWork;
            _changeRouteBackgroundWorker.ProgressChanged += (sender, e) => SetProgress(e.ProgressPercentage);
            _changeRouteBackgroundWorker.RunWorkerCompleted += ChangeRouteBackgroundWorkerRunWorkerCompleted;
            _createPlayerBackgroundWorker = new BackgroundWorker { WorkerReportsProgress = true };
            _createPlayerBackgroundWorker.DoWork += CreatePlayerBackgroundWorkerDoWork;
            _createPlayerBackgroundWorker.ProgressChanged += (sender, e) => SetProgress(e.ProgressPercentage);
            _createPlayerBackgroundWorker.RunWorkerCompleted += CreatePlayerBackgroundWorkerRunWorkerCompleted;

            _font = new System.Windows.Media.Typeface("Arial");
            _fontWhiteBrush = System.Windows.Media.Brushes.White;
            _brushStopRect = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(160, 200, 0, 0));
            _marksBrush = new System.Windows.Media.LinearGradientBrush(System.Windows.Media.Colors.DarkGreen, System.Windows.Media.Colors.LimeGreen, 90);

            _playerForm = new WpfRoutePlayerForm(this)
            {
                Name = "WpfRoutePlayerForm",
                Text = Properties.Resources.WpfRoutePlayer_Player,
                CloseAction = DockWindowCloseAction.Hide
            };
            _playerForm.MouseHover += PlayerFormMouseHover;
            Host.OnRouteBuilded += HostOnRouteBuilded;
            Host.OnRouteDeleted += HostOnRouteDeleted;
            Host.DockingManager.DockWindowClosed += DockingManagerDockWindowClosed;
        }

        /// <summary>
        /// Whether the player's window is hidden at the side of the frame.
        /// </summary>
        public bool IsAutoHidden
        {
            get
            {
                return _playerForm.DockState == DockState.AutoHide;
            }
        }

        /// <summary>
        /// The player's window closed by the user: the player stops.
        /// </summary>
        private void DockingManagerDockWindowClosed(object sender, DockWindowEventArgs e)
        {
            if (e.DockWindow == _playerForm)
            {
                SuspendPlayer();
                RedrawMap();
            }
        }

        private void PlayerFormMouseHover(object sender, EventArgs e)
        {
            _playerForm.Focus();
        }
        //Когда маршрут будет изавлен как будто воиграно будет пусто, привентим это тем что закроем форму плеера
        private void HostOnRouteDeleted(object sender, Route r)
        {
            if (r == _route)
            {
                ClosePlayer();
            }
        }
        //Когда маршрут будет построен - перерисуем трек      
        private void HostOnRouteBuilded(object sender, Route r)
        {
            if (IsVisible)
            {
                RouteChanged();
            }
        }
        //Таймер плеера
        private void PlayerTimerTick(object sender, EventArgs e)
        {
            if (Count == 0 || _currentIndex >= _endPos)
            {
                PlayTimer.Stop();
                _playerForm.ShowPlayButton();
                return;
            }
            CurrentIndex = _currentIndex + SpeedStep;
            if (!PlayStops)
            {
                StepOverStopPeriod(_route);
            }
            PositionChanged();
        }
        //Кнопка "Проиграть/Пауза"
        private void PlayerButtonClick()
        {
            if (PlayTimer.Enabled)
            {
                PlayTimer.Stop();
                _playerForm.ShowPlayButton();
                return;
            }
            if (!CanPlay)
            {
                return;
            }
            if (_currentIndex >= _endPos)
            {
                _currentIndex = _startPos;
            }
            PlayTimer.Interval = Math.Max(1, (int)TimerTimeSpan.TotalMilliseconds);
            PlayTimer.Start();
            _playerForm.ShowPauseButton();
        }
        //Подготовка плеера
        private void InitPlayer()
        {
            _playOnlyPartOfTrack = false;
            _startPos = 0;
            _endPos = Math.Max(0, Count - 1);
            _currentIndex = 0;
            CanPlay = Count > 0;
        }

        public string RouteBuildError { get; private set; }//Для вывода окна с сообщением из main_worker 
        private void ShowMessage()
        {
            if (!string.IsNullOrEmpty(RouteBuildError))
            {
                Host.ShowExclamation(RouteBuildError);
            }
        }

        /// <summary>
        /// Shows the message of a failed preparation of the track on the window's thread.
        /// </summary>
        public void InvokeMethod()
        {
            var owner = Host.PluginOwnerForm;
            if (owner != null && owner.InvokeRequired)
            {
                owner.Invoke(new MethodInvoker(ShowMessage));
            }
            else
            {
                ShowMessage();
            }
        }
        /// <summary>
        /// Only points with a valid position are played.
        /// </summary>
        private bool IsPointAccepted(RoutePoint t)
        {
            return t.IsValidCoordinate;
        }
        /// <summary>
        /// Adds point2 to the track, the stage and course from point1 to it after prevDistance km.
        /// </summary>
        private void AddPoint(RoutePoint point1, RoutePoint point2, double prevDistance, GisHelper.StageAngle stageAngle)
        {
            _trackPoints.Add(point2);
            _lats.Add(point2.Lat);
            _lons.Add(point2.Lon);
            _speeds.Add(point2.Speed);
            _courses.Add(point1 == point2 ? point2.Course : stageAngle.angle);
            _times.Add(point2.DateTime);
            _distances.Add(prevDistance + stageAngle.stage);
        }

        #region Методы плеера
        /// <summary>
        /// Инициализация и определение точки на треке которая была выбрана пользователем
        /// </summary>
        public RoutePoint ClickOnTrack(int x, int y, bool setPointTo)
        {
            int index;
            return ClickOnTrack(x, y, setPointTo, out index);
        }

        /// <summary>
        /// Инициализация и определение точки на треке которая была выбрана пользователем
        /// </summary>
        /// <remarks>The track's point nearest to the map's point (x, y), within ClickTolerance pixels, and its
        /// index; the position moves to it when setPointTo is set. Null and -1 when no point is that near.</remarks>
        public RoutePoint ClickOnTrack(int x, int y, bool setPointTo, out int index)
        {
            index = -1;
            var mapControl = MapControl;
            if (mapControl == null || Count == 0)
            {
                return null;
            }
            var nearest = double.MaxValue;
            for (var i = 0; i < Count; i++)
            {
                int px, py;
                mapControl.Geo2Dev(_lats[i], _lons[i], out px, out py);
                var distance = Math.Sqrt((double)(px - x) * (px - x) + (double)(py - y) * (py - y));
                if (distance <= ClickTolerance && distance < nearest)
                {
                    nearest = distance;
                    index = i;
                }
            }
            if (index < 0)
            {
                return null;
            }
            if (setPointTo)
            {
                _currentIndex = index;
                PositionChanged();
            }
            return _trackPoints[index];
        }

        /// <summary>
        /// Получение информации
        /// </summary>
        /// <param name="outMaxSpeed">Максимальная скорость, которую вернёт метод в этом параметре</param>
        /// <param name="outAvgSpeed">Средняя скорость, которую вернёт метод в этом параметре</param>
        /// <param name="outDistance">Пройденное расстояние, которое вернёт метод в этом параметре</param>
        /// <remarks>Over the points played: the highest and the average speed, and the distance in km.</remarks>
        public void GetInfo(ref double outMaxSpeed, ref double outAvgSpeed, ref double outDistance)
        {
            if (Count == 0)
            {
                outMaxSpeed = outAvgSpeed = outDistance = 0;
                return;
            }
            var speeds = _speeds.Skip(_startPos).Take(_endPos - _startPos + 1).ToList();
            outMaxSpeed = speeds.Max();
            outAvgSpeed = speeds.Average();
            outDistance = _distances[_endPos] - _distances[_startPos];
        }

        //Отрисовка всего трека
        private void DrawFullTrack(System.Drawing.Graphics gr, Route route, bool isWpf)
        {
            if (!isWpf && MapControl != null)
            {
                RouteRenderer.DrawRoute(route, gr, MapControl, true);
            }
        }

        /// <summary>
        /// The track and the current position on a canvas, for a WPF map's player layer: the track's line,
        /// its stops as marks with their times, and the car at the current point (a mark when no image is
        /// given).
        /// </summary>
        public Canvas WpfDraw(Route route, System.Windows.Controls.Image movingCar, System.Windows.Controls.Image stoppedCar, double minStopSpeed, double scale)
        {
            var canvas = new Canvas();
            var mapControl = MapControl;
            if (route == null || mapControl == null || Count == 0)
            {
                return canvas;
            }
            var line = new Polyline { Stroke = _marksBrush, StrokeThickness = 3 };
            for (var i = 0; i < Count; i++)
            {
                int x, y;
                mapControl.Geo2Dev(_lats[i], _lons[i], out x, out y);
                line.Points.Add(new System.Windows.Point(x, y));
            }
            canvas.Children.Add(line);
            foreach (var stop in route.Periods.OfType<RouteStopPeriod>())
            {
                int x, y;
                mapControl.Geo2Dev(stop.Lat, stop.Lon, out x, out y);
                var text = new System.Windows.Media.FormattedText(stop.BeginDateTime.ToString("HH:mm", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture,
                                                                  System.Windows.FlowDirection.LeftToRight, _font, FontSize, _fontWhiteBrush);
                var mark = new Rectangle { Width = text.Width + 4, Height = text.Height + 2, Fill = _brushStopRect };
                Canvas.SetLeft(mark, x);
                Canvas.SetTop(mark, y);
                canvas.Children.Add(mark);
                var label = new TextBlock { Text = text.Text, FontSize = FontSize, FontFamily = _font.FontFamily, Foreground = _fontWhiteBrush };
                Canvas.SetLeft(label, x + 2);
                Canvas.SetTop(label, y + 1);
                canvas.Children.Add(label);
            }
            int cx, cy;
            mapControl.Geo2Dev(CurrentLat, CurrentLon, out cx, out cy);
            var car = CurrentSpeed > minStopSpeed ? movingCar : stoppedCar;
            System.Windows.FrameworkElement position = car ?? (System.Windows.FrameworkElement)new Ellipse { Width = 12 * scale, Height = 12 * scale, Fill = _marksBrush };
            if (car != null)
            {
                position.Width = car.Source.Width * scale;
                position.Height = car.Source.Height * scale;
                position.RenderTransform = new RotateTransform(CurrentCourse, position.Width / 2, position.Height / 2);
            }
            Canvas.SetLeft(position, cx - position.Width / 2);
            Canvas.SetTop(position, cy - position.Height / 2);
            canvas.Children.Add(position);
            return canvas;
        }

        /// <summary>
        /// Draws the played route's track and the car at the current point on the map (a GDI map).
        /// </summary>
        public void Draw(System.Drawing.Graphics gr, Route route, System.Drawing.Image movingCar, System.Drawing.Image stoppedCar, double minStopSpeed, double scale)
        {
            if (!Enabled || route == null || Count == 0)
            {
                return;
            }
            DrawFullTrack(gr, route, false);
            DrawCurrentPosition(gr, movingCar, stoppedCar, route.Terminal == null ? null : route.Terminal.Vehicle, CurrentLat, CurrentLon,
                                CurrentSpeed, CurrentCourse, minStopSpeed, scale);
        }

        //Шаг по стоянкам
        /// <remarks>From a point inside one of the route's stops the position moves to the first point after
        /// the stop.</remarks>
        private void StepOverStopPeriod(Route route)
        {
            if (route == null || Count == 0)
            {
                return;
            }
            var time = _times[_currentIndex];
            var stop = route.Periods.OfType<RouteStopPeriod>().FirstOrDefault(p => p.BeginDateTime <= time && time < p.EndDateTime);
            if (stop == null)
            {
                return;
            }
            var index = _currentIndex;
            while (index < _endPos && _times[index] < stop.EndDateTime)
            {
                index++;
            }
            _currentIndex = index;
        }
        //Нарисуем текущую позицию и сдвинем трек если требуется
        private void DrawCurrentPosition(Graphics g, System.Drawing.Image movingCar, System.Drawing.Image stoppedCar, Vehicle vehicle, double lat, double lon, double carSpeed, double course, double minStopSpeed, double scale)
        {
            var mapControl = MapControl;
            if (mapControl == null)
            {
                return;
            }
            int x, y;
            mapControl.Geo2Dev(lat, lon, out x, out y);
            var image = carSpeed > minStopSpeed ? movingCar : stoppedCar;
            if (image != null)
            {
                var width = (float)(image.Width * scale);
                var height = (float)(image.Height * scale);
                var state = g.Save();
                g.TranslateTransform(x, y);
                if (carSpeed > minStopSpeed)
                {
                    g.RotateTransform((float)course);
                }
                g.DrawImage(image, -width / 2, -height / 2, width, height);
                g.Restore(state);
            }
            else
            {
                g.FillEllipse(System.Drawing.Brushes.DarkGreen, x - 6, y - 6, 12, 12);
            }
            var text = (vehicle == null ? string.Empty : vehicle.GosNumber + " ") + _times[_currentIndex].ToString("HH:mm:ss", CultureInfo.CurrentCulture);
            using (var font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, FontSize, System.Drawing.GraphicsUnit.Pixel))
            {
                g.DrawString(text, font, System.Drawing.Brushes.Black, x + 10, y - FontSize);
            }
        }

        /// <summary>
        /// The map centred on the current point when the point has left the map's view.
        /// </summary>
        private void ShiftTrack()
        {
            var mapControl = MapControl;
            if (mapControl != null && Count > 0 && !GisHelper.CheckPointInMap(mapControl, CurrentLat, CurrentLon))
            {
                mapControl.SetGeoCenter(CurrentLat, CurrentLon);
            }
        }

        /// <summary>
        /// The route's points that the player plays: those with a valid position.
        /// </summary>
        public List<RoutePoint> GetAllPoint(Route route)
        {
            return route.AllPoints.Where(IsPointAccepted).ToList();
        }

        /// <summary>
        /// The current point when the chart's cursor moves: the track's first point at or after the time.
        /// </summary>
        public void GraphIndicatorValueChanged(DateTime dt)
        {
            if (Count == 0)
            {
                return;
            }
            var index = _times.FindIndex(time => time >= dt);
            CurrentIndex = index < 0 ? Count - 1 : index;
            PositionChanged();
        }

        /// <summary>
        /// Plays from the current point, or pauses when playing.
        /// </summary>
        public void Play()
        {
            PlayerButtonClick();
        }

        /// <summary>
        /// Stops playing and goes back to the first point played.
        /// </summary>
        public void Stop()
        {
            PlayTimer.Stop();
            _currentIndex = _startPos;
            _playerForm.ShowPlayButton();
            PositionChanged();
        }

        /// <summary>
        /// One point on (over a stop when the stops are not played).
        /// </summary>
        public void SkipForward()
        {
            if (Count == 0)
            {
                return;
            }
            CurrentIndex = _currentIndex + 1;
            if (!PlayStops)
            {
                StepOverStopPeriod(_route);
            }
            PositionChanged();
        }

        /// <summary>
        /// One point back.
        /// </summary>
        public void SkipBack()
        {
            if (Count == 0)
            {
                return;
            }
            CurrentIndex = _currentIndex - 1;
            PositionChanged();
        }

        /// <summary>
        /// The player's speed in percent of the normal (100 steps a point a tick, 200 two...).
        /// </summary>
        public void SetSpeed(uint percent)
        {
            SpeedStep = (int)(percent / 100);
        }

        /// <summary>
        /// The current point shown: on the small window, on the map (which follows it).
        /// </summary>
        private void PositionChanged()
        {
            SetLastDataToInfoLabel();
            ShiftTrack();
            RedrawMap();
        }

        private void RedrawMap()
        {
            var wpfMapControl = MapControl as IWpfMapControl;
            if (wpfMapControl != null)
            {
                wpfMapControl.SetPlayerLayer(IsVisible && Enabled ? WpfDraw(_route, null, null, MinStopSpeed, _config.VehicleIconsScale) : new Canvas());
            }
            if (_gisManager != null)
            {
                _gisManager.Refresh();
            }
        }

        /// <summary>
        /// The map the player draws on.
        /// </summary>
        private IMapControl MapControl
        {
            get { return _gisManager == null ? null : _gisManager.CurrentMapControl; }
        }

        /// <summary>
        /// The speed under which the played vehicle stands, by its track's filter.
        /// </summary>
        public double MinStopSpeed
        {
            get
            {
                var vehicle = _route == null || _route.Terminal == null ? null : _route.Terminal.Vehicle;
                return vehicle == null || vehicle.Params == null ? 0 : vehicle.Params.FilterOptions.MinStopSpeed;
            }
        }

        /// <summary>
        /// How near (in pixels) to a track's point a click on the map takes that point.
        /// </summary>
        private const int ClickTolerance = 10;
        #endregion

        #region Методы для оперирования формой плеера

        /// <summary>
        /// Переместить форму плеера
        /// </summary>
        /// <param name="rect"></param>
        public void UpdatePlayRouteDataFormLocation(System.Drawing.Rectangle rect)
        {
            if (_infoSmallForm != null)
            {
                _infoSmallForm.Location = new System.Drawing.Point(rect.Right - _infoSmallForm.Width, rect.Top);
            }
        }

        /// <summary>
        /// Отключить плеер (не закрывая его)
        /// </summary>
        private void SuspendPlayer()
        {
            PlayTimer.Stop();
            Enabled = false;
        }

        /// <summary>
        /// Закрыть плеер
        /// </summary>
        public void ClosePlayer()
        {
            SuspendPlayer();
            ClearCharts();
            _route = null;
            _trackPoints.Clear();
            if (_infoSmallForm != null)
            {
                _infoSmallForm.Close();
            }
            HideContent();
            RedrawMap();
        }
        #endregion

        #region menu (tool strip)
        /// <summary>
        /// The track's point at the map's point (x, y), null when the click is off the track; the position
        /// stays.
        /// </summary>
        public RoutePoint IsOnTrackClicked(int x, int y)
        {
            return ClickOnTrack(x, y, false);
        }

        public RoutePoint IsOnTrackClicked(int x, int y, out int index)
        {
            return ClickOnTrack(x, y, false, out index);
        }

        /// <summary>
        /// A click on the map: the position moves to the track's point clicked.
        /// </summary>
        public void ClickOnTrack(int x, int y)
        {
            if (Enabled)
            {
                ClickOnTrack(x, y, true);
            }
        }

        /// <summary>
        /// The track's information (its period, distance, speeds and stops) in the player's small window.
        /// </summary>
        public void ShowTrackInfo()
        {
            if (Count == 0)
            {
                return;
            }
            double maxSpeed = 0, avgSpeed = 0, distance = 0;
            GetInfo(ref maxSpeed, ref avgSpeed, ref distance);
            var stops = _route == null ? new List<RouteStopPeriod>() : _route.Periods.OfType<RouteStopPeriod>()
                .Where(p => p.BeginDateTime >= StartTime && p.EndDateTime <= EndTime).ToList();
            ShowInfoSmallForm(string.Format(CultureInfo.CurrentCulture, "{0:g} - {1:g}\n{2:0.##} км\nmax {3:0} км/ч, {4:0} км/ч\n{5}: {6}",
                                            StartTime, EndTime, distance, maxSpeed, avgSpeed, stops.Count,
                                            TimeSpan.FromSeconds(stops.Sum(period => GetStopPeriodValue(period)))));
        }

        /// <summary>
        /// The point chosen on the map as the first one played.
        /// </summary>
        public void GisFormFirstTrackPointSelected(int index)
        {
            PlayOnlyPartOfTrack = true;
            StartPos = index;
            EndPos = Math.Max(_startPos, _endPos);
            CurrentIndex = _currentIndex;
            PositionChanged();
        }

        /// <summary>
        /// The point chosen on the map as the last one played.
        /// </summary>
        public void GisFormLastTrackPointSelected(int index)
        {
            PlayOnlyPartOfTrack = true;
            EndPos = index;
            StartPos = Math.Min(_startPos, _endPos);
            CurrentIndex = _currentIndex;
            PositionChanged();
        }
        #endregion

        #region Управление отображением и закрытием дополнительных форм плеера
        /// <summary>
        /// Скрыть и отобразить форму \"ScoutGIS\" при видимости формы плеера
        /// </summary>
        /// <param name="visible">показать</param>
        public void ShowPlayerForms(bool visible)
        {
            if (visible)
            {
                ShowDockingContent();
            }
            else
            {
                PlayTimer.Stop();
                _playerForm.DockState = DockState.Hidden;
                if (_infoSmallForm != null)
                {
                    _infoSmallForm.Hide();
                }
            }
        }
        #endregion

        #region ToolStrip
        //Назначеаем СТОЯНКИ для ToolStrip при котором будет показываться маленькая форма с информацией

        private void InfoSmallFormStopsClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BuildMoveAndStopsReport();
        }

        //Назначеаем СИГНАЛ ToolStrip при котором будет показываться маленькая форма с информацией
        private void InfoSmallFormSensorClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BuildDiscreteSensorsReport();
        }

        private void InfoSmallFormDisposed(object sender, EventArgs e)
        {
            _infoSmallForm = null;
        }

        /// <summary>
        /// Показать последние данные в панели Label на маленькой форме
        /// </summary>
        public void SetLastDataToInfoLabel()
        {
            if (_infoSmallForm == null || Count == 0)
            {
                return;
            }
            _infoSmallForm.LastDataText = string.Format(CultureInfo.CurrentCulture, "{0:G}\n{1:0} км/ч, {2:0.##} км", CurrentTime, CurrentSpeed, CurrentDistance - _distances[_startPos]);
        }

        /// <summary>
        /// The small window over the map with a text, made when there is none.
        /// </summary>
        private void ShowInfoSmallForm(string text)
        {
            if (_infoSmallForm == null)
            {
                _infoSmallForm = new WpfInfoSmallForm();
                _infoSmallForm.StopsClick += InfoSmallFormStopsClick;
                _infoSmallForm.SensorClick += InfoSmallFormSensorClick;
                _infoSmallForm.Disposed += InfoSmallFormDisposed;
                _infoSmallForm.Show(Host.PluginOwnerForm);
                if (MapControl != null)
                {
                    UpdatePlayRouteDataFormLocation(MapControl.Control.RectangleToScreen(MapControl.ClientRectangle));
                }
            }
            _infoSmallForm.InfoText = text;
            _infoSmallForm.Show();
            SetLastDataToInfoLabel();
        }
        #endregion

        #region Методы для панели информации о треке

        #region Определяем поведение PlayerFormProgressBar

        public void ShowProgress(bool value)
        {
            if (SetProgressBarVisible != null)
            {
                SetProgressBarVisible(value);
            }
        }
        public void SetProgress(int value)
        {
            if (SetProgressBarValue != null)
            {
                SetProgressBarValue(value);
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// The host's last route is played: its track is prepared again in the background.
        /// </summary>
        public void RouteChanged()
        {
            if (_changeRouteBackgroundWorker.IsBusy || Host.Routes.Count == 0)
            {
                return;
            }
            PlayTimer.Stop();
            ShowProgress(true);
            _changeRouteBackgroundWorker.RunWorkerAsync(Host.Routes[Host.Routes.Count - 1]);
        }
        private void ChangeRouteBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = PrepareTrack((Route)e.Argument, (BackgroundWorker)sender);
        }

        private void ChangeRouteBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ShowProgress(false);
            if (!TakeTrack(e))
            {
                return;
            }
            _playerForm.ClearCharts();
            _playerForm.UpdateCharts();
            ShowTrackInfo();
            PositionChanged();
            if (AfterWorkIsDone != null)
            {
                AfterWorkIsDone();
            }
        }
        //Кнопка старт и пауза
        /// <remarks>The host's last route prepared in the background, then the player's window shown.</remarks>
        private void PreparePlayer()
        {
            if (_createPlayerBackgroundWorker.IsBusy)
            {
                return;
            }
            if (Host.Routes.Count == 0)
            {
                ShowDockingContent();
                return;
            }
            ShowProgress(true);
            _createPlayerBackgroundWorker.RunWorkerAsync(Host.Routes[Host.Routes.Count - 1]);
        }
        private void ShowDockingContent()
        {
            Enabled = true;
            Host.DockingManager.DockWindow(_playerForm, DockPosition.Bottom);
            Host.DockingManager.ActivateWindow(_playerForm);
        }
        private void CreatePlayerBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = PrepareTrack((Route)e.Argument, (BackgroundWorker)sender);
        }
        private void CreatePlayerBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ShowProgress(false);
            var taken = TakeTrack(e);
            ShowDockingContent();
            if (taken)
            {
                _playerForm.ClearCharts();
                _playerForm.UpdateCharts();
                ShowTrackInfo();
                PositionChanged();
            }
            if (AfterWorkIsDone != null)
            {
                AfterWorkIsDone();
            }
        }

        /// <summary>
        /// The points of a route's track and the stage and course to each from the one before, computed in
        /// the background; the worker reports its progress.
        /// </summary>
        private Tuple<Route, List<RoutePoint>, List<GisHelper.StageAngle>> PrepareTrack(Route route, BackgroundWorker worker)
        {
            var points = GetAllPoint(route);
            var stages = new List<GisHelper.StageAngle>();
            for (var i = 0; i < points.Count; i++)
            {
                stages.Add(i == 0 ? new GisHelper.StageAngle() : GisHelper.CalcStageAngle(points[i - 1].Lat, points[i - 1].Lon, points[i].Lat, points[i].Lon));
                if (points.Count > 100 && i % (points.Count / 100) == 0)
                {
                    worker.ReportProgress(i * 100 / points.Count);
                }
            }
            return Tuple.Create(route, points, stages);
        }

        /// <summary>
        /// The player takes a prepared track (its route, and the points with their distances from the first),
        /// from the first point, and tells its window of the vehicle and terminal played. False, with the error
        /// shown, when the preparation failed.
        /// </summary>
        private bool TakeTrack(RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                _logger.Error(e.Error, "The route's track cannot be prepared");
                RouteBuildError = Properties.Resources.WpfRoutePlayer_TooMuchData;
                InvokeMethod();
                return false;
            }
            var track = (Tuple<Route, List<RoutePoint>, List<GisHelper.StageAngle>>)e.Result;
            _route = track.Item1;
            foreach (var list in new System.Collections.IList[] { _trackPoints, _lats, _lons, _speeds, _courses, _times, _distances })
            {
                list.Clear();
            }
            var distance = 0.0;
            for (var i = 0; i < track.Item2.Count; i++)
            {
                AddPoint(track.Item2[Math.Max(0, i - 1)], track.Item2[i], distance, track.Item3[i]);
                distance += track.Item3[i].stage;
            }
            InitPlayer();
            Device.RouteGuid = Guid.NewGuid();
            Device.AvlUnit = _route.Terminal == null ? null : _route.Terminal.Vehicle;
            Device.Terminal = _route.Terminal;
            return true;
        }

        public Route GetPlayedRoute()
        {
            return _route;
        }

        /// <summary>
        /// The moves and stops report of the played vehicle over the period played.
        /// </summary>
        private void BuildMoveAndStopsReport()
        {
            var builder = _reportManager.Reports.Where(IsMoviesAndStopsBuilder).Select(AsMoviesAndStopsBuilder).FirstOrDefault();
            var report = GetReportParam();
            if (builder == null || report.V == null)
            {
                return;
            }
            var options = (MoviesAndStopsReportParams)_reportManager.GetParams(builder);
            options.Vehicles = new List<Vehicle> { report.V };
            options.BeginDateTime = report.StartTime;
            options.EndDateTime = report.EndTime;
            _reportManager.BuildReportWithoutValidation(builder, options);
        }

        /// <summary>
        /// The discrete sensors report of the played vehicle over the period played.
        /// </summary>
        private void BuildDiscreteSensorsReport()
        {
            var builder = _reportManager.Reports.Where(IsDiscreteSensorsBuilder).Select(AsDiscreteSensorsBuilder).FirstOrDefault();
            var report = GetReportParam();
            if (builder == null || report.V == null)
            {
                return;
            }
            var options = (DiscreteSensorsReportParams)_reportManager.GetParams(builder);
            options.Vehicle = report.V;
            options.BeginDateTime = report.StartTime;
            options.EndDateTime = report.EndTime;
            options.DigitalSensors = report.V.Terminal == null ? new DigitalSensorCollection() : report.V.Terminal.Profile.DigitalSensors;
            _reportManager.BuildReportWithoutValidation(builder, options);
        }

        /// <summary>
        /// The played vehicle and period, for the reports.
        /// </summary>
        private WpfReportParam GetReportParam()
        {
            var report = new WpfReportParam();
            if (_route != null && _route.Terminal != null && Count > 0)
            {
                report.V = _route.Terminal.Vehicle;
                report.StartTime = StartTime;
                report.EndTime = EndTime;
            }
            return report;
        }

        /// <summary>
        /// Whether the player's window is shown.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return _playerForm.DockManager != null && _playerForm.DockState != DockState.Hidden;
            }
            set
            {
                if (value)
                {
                    ShowContent();
                }
                else
                {
                    HideContent();
                }
            }
        }
        public void HideContent()
        {
            ShowPlayerForms(false);
        }

        /// <summary>
        /// Shows the player's window with the host's last route.
        /// </summary>
        public void ShowContent()
        {
            PreparePlayer();
        }

        public void ClearCharts()
        {
            _playerForm.ClearCharts();
        }

        /// <summary>
        /// The length of a stop, in seconds.
        /// </summary>
        private static int GetStopPeriodValue(Data.Routes.RouteStopPeriod period)
        {
            return (int)period.Duration.TotalSeconds;
        }

        private static bool IsMoviesAndStopsBuilder(IReportBuilder o)
        {
            return o is MoviesAndStopsReportBuilder;
        }

        private static MoviesAndStopsReportBuilder AsMoviesAndStopsBuilder(IReportBuilder o)
        {
            return o as MoviesAndStopsReportBuilder;
        }

        private static bool IsDiscreteSensorsBuilder(IReportBuilder o)
        {
            return o is DiscreteSensorsReportBuilder;
        }

        private static DiscreteSensorsReportBuilder AsDiscreteSensorsBuilder(IReportBuilder o)
        {
            return o as DiscreteSensorsReportBuilder;
        }
    }
}
