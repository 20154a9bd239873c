using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NLog;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using ZalbeNex.Core.Reports;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Messaging.Types;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS.Controls;
using ZalbeNex.Core.RoutePlayer;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Drawing;
using Rectangle = System.Windows.Shapes.Rectangle;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Reporting.Enums;
using ZalbeNex.Reporting.Builders;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Core.WpfRoutePlayer
{
    /// <summary>
    /// Route player that implements both IRoutePlayer and IModule. Every member shown returns a
    /// fixed value or does nothing, so no state changes through this type.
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
        public event ProgressChanged SetProgressBarValue;
        public event SetProgressBarVisibleHandler SetProgressBarVisible;
        public Timer PlayTimer { get; set; }
        /// <summary>
        /// Always reads true; a value assigned here is discarded and the next read still gives
        /// true.
        /// </summary>
        public bool PlayStops
        {
            get
            {
                return true;
            }
            set
            {

            }
        }
        /// <summary>
        /// Always reads true whatever is assigned, so callers cannot switch the player off through
        /// this property.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return true;
            }
            set
            {
                
            }
        }
        private bool CanPlay { get; set; }
        /// <summary>
        /// Always reads true, even though the private _playOnlyPartOfTrack field exists; that field
        /// is neither read nor written here.
        /// </summary>
        public bool PlayOnlyPartOfTrack 
        {
            get
            {
                return true;
            }
            set
            {

            }
        }

        #region PlayerForm and settings
       
        /// <summary>
        /// Always null, so callers must check for null before docking or showing the form.
        /// </summary>
        public ToolWindow PlayerForm 
        {
            get { return null; }
        }

        /// <summary>
        /// Reads 0 whatever was assigned, so a start position set here never comes back on the next
        /// read.
        /// </summary>
        public int StartPos
        {
            get
            {
                return 0;
            }
            set
            {
               
            }
        }

        /// <summary>
        /// Reads 0 like StartPos, which gives an empty range from 0 to 0 rather than a range
        /// spanning the whole track.
        /// </summary>
        public int EndPos
        {
            get
            {
                return 0;
            }
            set
            {

            }
        }

        /// <summary>
        /// Always 0, so a loop bounded by Count runs no iterations.
        /// </summary>
        public int Count 
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// The current position, course, speed and distance all read 0 regardless of _currentIndex
        /// or the point lists.
        /// </summary>
        public double CurrentLat
        {
            get
            {
                return 0;
            }
        }
        public double CurrentLon
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// DateTime.MinValue here, and in StartTime and EndTime, serves as the time result. EndTime
        /// minus StartTime is therefore TimeSpan.Zero.
        /// </summary>
        public DateTime CurrentTime
        {
            get
            {
                return DateTime.MinValue;
            }
        }
        public double CurrentCourse
        {
            get
            {
                return 0;
            }
        }
        public double CurrentSpeed
        {
            get
            {
                return 0;
            }
        }
        public double CurrentDistance
        {
            get
            {
                return 0;
            }
        }
        public DateTime StartTime
        {
            get
            {
                return DateTime.MinValue;
            }
        }
        public DateTime EndTime
        {
            get
            {
                return DateTime.MinValue;
            }
        }
        /// <summary>
        /// Reads 0; an assigned index neither moves the player nor updates _currentIndex.
        /// </summary>
        public int CurrentIndex
        {
            get
            {
                return 0;
            }
            set
            {

            }
        }

        /// <summary>
        /// Always null even after a value is assigned; the _gisManager field is not touched by this
        /// property.
        /// </summary>
        public GisManager GisManager
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        /// <summary>
        /// Reads 0 whatever is assigned, so any arithmetic that multiplies by SpeedStep gives 0.
        /// </summary>
        public int SpeedStep 
        {
            get
            {
                return 0;
            }
            set
            {

            }
        }
        
        #endregion

        /// <summary>
        /// All constructor arguments are ignored. The readonly fields Host, _playerForm,
        /// _reportManager, the workers, _config and the brushes are never assigned, so they keep
        /// their defaults of null.
        /// </summary>
        public WpfRoutePlayer(IPluginHost pluginHost, GisManager gisManager, ReportManager reportManager)
        {
            
        }

        /// <summary>
        /// Always true, so a caller testing auto-hide always takes the auto-hidden path.
        /// </summary>
        public bool IsAutoHidden
        {
            get
            {
                return true;
            }
        }

        private void DockingManagerDockWindowClosed(object sender, DockWindowEventArgs e)
        {
            
        }

        private void PlayerFormMouseHover(object sender, EventArgs e)
        {
            
        }
        //Когда маршрут будет изавлен как будто воиграно будет пусто, привентим это тем что закроем форму плеера
        private void HostOnRouteDeleted(object sender, Route r)
        {
            
        }
        //Когда маршрут будет построен - перерисуем трек      
        private void HostOnRouteBuilded(object sender, Route r)
        {
            
        }
        //Таймер плеера
        private void PlayerTimerTick(object sender, EventArgs e)
        {
            
        }
        //Кнопка "Проиграть/Пауза"
        private void PlayerButtonClick()
        {
           
        }
        //Подготовка плеера
        private void InitPlayer()
        {
            
        }

        /// <summary>
        /// The setter is private and nothing shown assigns it, so this stays null.
        /// </summary>
        public string RouteBuildError { get; private set; }//Для вывода окна с сообщением из main_worker 
        private void ShowMessage()
        {
            
        }

        public void InvokeMethod()
        {
            
        }
        /// <summary>
        /// Accepts every point; no point is filtered out.
        /// </summary>
        private bool IsPointAccepted(RoutePoint t)
        {
            return true;
        }
        private void AddPoint(RoutePoint point1, RoutePoint point2, double prevDistance, GisHelper.StageAngle stageAngle)
        {
        }

        #region Методы плеера
        /// <summary>
        /// Инициализация и определение точки на треке которая была выбрана пользователем
        /// </summary>
        public RoutePoint ClickOnTrack(int x, int y, bool setPointTo)
        {
            // Returns null for any click, so a caller cannot tell a miss from a hit.
            return null;
        }

        /// <summary>
        /// Инициализация и определение точки на треке которая была выбрана пользователем
        /// </summary>
        public RoutePoint ClickOnTrack(int x, int y, bool setPointTo, out int index)
        {
            // The out index is always 0 along with a null point; 0 is also a valid index, so the
            // null result is the only sign of a miss.
            index = 0;
            return null;
        }

        /// <summary>
        /// Получение информации
        /// </summary>
        /// <param name="outMaxSpeed">Максимальная скорость, которую вернёт метод в этом параметре</param>
        /// <param name="outAvgSpeed">Средняя скорость, которую вернёт метод в этом параметре</param>
        /// <param name="outDistance">Пройденное расстояние, которое вернёт метод в этом параметре</param>
        public void GetInfo(ref double outMaxSpeed, ref double outAvgSpeed, ref double outDistance)
        {
            
        }

        //Отрисовка всего трека
        private void DrawFullTrack(System.Drawing.Graphics gr, Route route, bool isWpf)
        {
            
        }

        /// <summary>
        /// Returns null instead of a Canvas; callers that add the result to a visual tree must
        /// check it first.
        /// </summary>
        public Canvas WpfDraw(Route route, System.Windows.Controls.Image movingCar, System.Windows.Controls.Image sroppedCar, double minStopSpeed, double scale)
        {
            return null;
        }

        public void Draw(System.Drawing.Graphics gr, Route route, System.Drawing.Image movingCar, System.Drawing.Image sroppedCar, double minStopSpeed, double scale)
        {
        }

        //Шаг по стоянкам
        private void StepOverStopPeriod(Route route)
        {
            
        }
        //Нарисуем текущую позицию и сдвинем трек если требуется
        private void DrawCurrentPosition(Graphics g, System.Drawing.Image movingCar, System.Drawing.Image stoppedCar, Vehicle vehicle, double lat, double lon, double carSpeed, double course, double minStopSpeed, double scale)
        {
        }
        /// <summary>
        /// Returns null rather than an empty list, so enumerating the result throws.
        /// </summary>
        public List<RoutePoint> GetAllPoint(Route route)
        {
            return null;
        }
        #endregion

        #region Методы для оперирования формой плеера

        /// <summary>
        /// Переместить форму плеера
        /// </summary>
        /// <param name="rect"></param>
        public void UpdatePlayRouteDataFormLocation(System.Drawing.Rectangle rect)
        {
            
        }

        /// <summary>
        /// Отключить плеер (не закрывая его)
        /// </summary>
        private void SuspendPlayer()
        {
           
        }

        /// <summary>
        /// Закрыть плеер
        /// </summary>
        public void ClosePlayer()
        {
           
        }
        #endregion

        #region menu (tool strip)
        /// <summary>
        /// Like ClickOnTrack, this gives null for any coordinates, and the overload below also sets
        /// index to 0.
        /// </summary>
        public RoutePoint IsOnTrackClicked(int x, int y)
        {
            return null;
        }

        public RoutePoint IsOnTrackClicked(int x, int y, out int index)
        {
            index = 0;
            return null;
        }

        public void ClickOnTrack(int x, int y)
        {
            
        }

        public void ShowTrackInfo()
        {
           
        }

        public void GisFormFirstTrackPointSelected(int index)
        {
            
        }

        public void GisFormLastTrackPointSelected(int index)
        {
            
        }
        #endregion

        #region Управление отображением и закрытием дополнительных форм плеера
        /// <summary>
        /// Скрыть и отобразить форму \"ScoutGIS\" при видимости формы плеера
        /// </summary>
        /// <param name="visible">показать</param>
        public void ShowPlayerForms(bool visible)
        {
           
        }
        #endregion

        #region ToolStrip
        //Назначеаем СТОЯНКИ для ToolStrip при котором будет показываться маленькая форма с информацией

        private void InfoSmallFormStopsClick(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        //Назначеаем СИГНАЛ ToolStrip при котором будет показываться маленькая форма с информацией
        private void InfoSmallFormSensorClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
         
        }

        private void InfoSmallFormDisposed(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Показать последние данные в панели Label на маленькой форме
        /// </summary>
        public void SetLastDataToInfoLabel()
        {
        }
        #endregion

        #region Методы для панели информации о треке

        #region Определяем поведение PlayerFormProgressBar

        public void ShowProgress(bool value)
        {
            
        }
        public void SetProgress(int value)
        {
            
        }
        #endregion
        #endregion
        public void RouteChanged()
        {
            
        }
        private void ChangeRouteBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
           
        }

        private void ChangeRouteBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }
        //Кнопка старт и пауза
        private void PreparePlayer()
        {
            
        }
        private void ShowDockingContent()
        {
           
        }
        private void CreatePlayerBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            
        }
        private void CreatePlayerBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
           
        }

        /// <summary>
        /// Returns null, so there is no played route to read points or stops from.
        /// </summary>
        public Route GetPlayedRoute()
        {
            return null;
        }
        private void BuildMoveAndStopsReport()
        {
            
        }

        private void BuildDiscreteSensorsReport()
        {
            
        }

        /// <summary>
        /// Always reads true; assigning false does not hide anything.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return true;
            }
            set
            {
              
            }
        }
        public void HideContent()
        {
            
        }

        public void ShowContent()
        {
            
        }

        public void ClearCharts()
        {
            
        }

        /// <summary>
        /// Gives 0 for every period, so ordering or summing by this value makes no distinction
        /// between periods.
        /// </summary>
        private static int GetStopPeriodValue(Data.Routes.RouteStopPeriod period)
        {
            return 0;
        }

        /// <summary>
        /// Matches every builder, including a null one, yet the As method below gives null. Pairing
        /// the check with the cast therefore always yields null.
        /// </summary>
        private static bool IsMoviesAndStopsBuilder(IReportBuilder o)
        {
            return true;
        }

        private static MoviesAndStopsReportBuilder AsMoviesAndStopsBuilder(IReportBuilder o)
        {
            return null;
        }

        /// <summary>
        /// The same pairing applies here: the check is always true and AsDiscreteSensorsBuilder
        /// always returns null.
        /// </summary>
        private static bool IsDiscreteSensorsBuilder(IReportBuilder o)
        {
            return true;
        }

        private static DiscreteSensorsReportBuilder AsDiscreteSensorsBuilder(IReportBuilder o)
        {
            return null;
        }
    }
}
