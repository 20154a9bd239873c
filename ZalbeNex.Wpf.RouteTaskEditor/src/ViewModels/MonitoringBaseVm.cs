/*
 * Base view model for the route task editor's monitoring views. It keeps the selected route task,
 * route and terminal as dependency properties, and keeps static state that every instance shares:
 * the host, the GIS manager, the map control, the editor mode and the drawing flag. The first
 * instance to get past the design-mode check resolves these services from the container and hooks
 * its draw handlers to the current map control. Changing the selected task or the point opacity
 * calls MapControl.Refresh, and the map's redraw then raises the self-draw events that draw the
 * selected task's control points. When the GIS manager switches maps, the handlers are moved to
 * the new control, and RouteTaskModuleDisposed detaches them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Input;
using Unity;
using NLog;
using ZalbeNex.Data;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Interface;
using ZalbeNex.GIS.PolishFormat;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.Wpf.RouteTaskEditor.Classes;
using ZalbeNex.Wpf.RouteTaskEditor.Drawing;
using ZalbeNex.Wpf.RouteTaskEditor.Models;
using ZalbeNex.Wpf.RouteTaskEditor.Properties;
using Telerik.Windows.Controls;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Windows.Media.Color;
using Cursors = System.Windows.Input.Cursors;
using GeoPoint = ZalbeNex.GIS.GeoPoint;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;
using Scout.Common.Libraries.MicrosoftUnity;
using ToolTipService = System.Windows.Controls.ToolTipService;

namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
    public class MonitoringBaseVm : ZalbeNex.Mvvm.Core.ViewModelBase
    {
        #region fields

        protected Logger Logger;
        /// <summary>
        /// Static, so it applies to every instance; both draw handlers return at once while it is
        /// false.
        /// </summary>
        public static bool CanDraw { get; set; }

        #region Цвета маршрутных заданий

        /// <summary>
        /// Light tones made by raising the low channels, for example red is 255,150,150 and green
        /// is 190,255,190.
        /// </summary>
        public static readonly Color Red = Color.FromRgb(0xFF, 0x96, 0x96);
        public static readonly Color Yellow = Color.FromRgb(0xFF, 0xFF, 0x64);
        public static readonly Color Green = Color.FromRgb(0xBE, 0xFF, 0xBE);
        public static readonly Color Gray = System.Windows.Media.Colors.LightGray;

        #endregion

        public bool IsThreadEnabled { get; set; }

        //Режимы работы
        public enum RouteTaskEditorMode
        {
            MonitoringMode,
            RouteTasksEditorMode,
            ArchiveMode
        };

        /// <summary>
        /// Backing field for RouteTasks, which creates it on first read.
        /// </summary>
        protected ObservableCollection<RouteTaskVm> RoutesTasks;

        #endregion

        #region properties

        /// <summary>
        /// Static, so a tab change handled by any instance switches the mode for all of them.
        /// </summary>
        public static RouteTaskEditorMode Mode { get; set; }

        /// <summary>
        /// Set only by the first constructor that runs while GisManager is still null.
        /// </summary>
        public static IPluginHost Host { get; set; }

        public static IGisManager GisManager { get; set; }

        /// <summary>
        /// Replaced by GisManagerCurrentMapChanged whenever the GIS manager reports a new current
        /// map.
        /// </summary>
        public static IMapControl MapControl { get; set; }

        public List<ControlPointVm> ControlPointsChangesList { get; set; }

        public List<RouteTaskVm> RouteTasksChangesList { get; set; }

        public ObservableCollection<CondTreeItem> CondTreeItems { get; set; }

        public List<string> ClosureTypeCollection
        {
            get
            {
                // A new list is built on each read, holding two localized closure-type names.
                return new List<string>
                {
                    Properties.Resources.RouteTaskArchive_TaskParams_ClosureTypeD,
                    Properties.Resources.RouteTaskArchive_TaskParams_ClosureTypeC,
                };
            }
        }

        public ObservableCollection<RouteTaskVm> RouteTasks
        {
            get
            {
                // Lazy creation means callers never get null, even before anything has been added.
                return RoutesTasks ?? (RoutesTasks = new ObservableCollection<RouteTaskVm>());
            }
        }

        //Количество условий для закрытия ПЗ
        public int ClosureCondSum
        {
            // Filled from SelectedRouteTask.CONDITIONS in SelectedRouteTaskChanged, or 0 when no
            // task is selected.
            get { return (int)GetValue(ClosureCondSumProperty); }
            set { SetValue(ClosureCondSumProperty, value); }
        }

        //Выбранное маршрутное задание
        public RouteTaskVm SelectedRouteTask
        {
            get { return (RouteTaskVm)GetValue(SelectedRouteTaskProperty); }
            set { SetValue(SelectedRouteTaskProperty, value); }
        }

        //Выбранныный маршрут
        public RouteVm SelectedRoute
        {
            get { return (RouteVm)GetValue(SelectedRouteProperty); }
            set { SetValue(SelectedRouteProperty, value); }
        }

        // Выбранный переносной комплекс
        public TerminalVm SelectedTerminal
        {
            get { return (TerminalVm)GetValue(SelectedTerminalProperty); }
            set { SetValue(SelectedTerminalProperty, value); }
        }

       
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public string BusyText { get; set; }

        public string StatusText
        {
            get { return (string)GetValue(StatusTextProperty); }
            set { SetValue(StatusTextProperty, value); }
        }

        /// <summary>
        /// Defaults to 100 and is passed to DrawControlPointEx.Draw for every control point drawn.
        /// </summary>
        public int PointsOpacity
        {
            get { return (int)GetValue(PointsOpacityProperty); }
            set { SetValue(PointsOpacityProperty, value); }
        }

        #endregion

        #region Dependency Properties

        /// <summary>
        /// These DependencyProperties are instance fields, which each view model sets to its own
        /// registration; the base's are registered once.
        /// </summary>
        public DependencyProperty ClosureCondSumProperty = RegisterOnce("ClosureCondSum", typeof(int),
            new PropertyMetadata(0));

        /// <summary>
        /// The callback casts the owner to MonitoringBaseVm and forwards to the virtual
        /// SelectedRouteTaskChanged, so overrides in derived view models run too.
        /// </summary>
        public DependencyProperty SelectedRouteTaskProperty = RegisterOnce("SelectedRouteTask",
            typeof(RouteTaskVm), new PropertyMetadata(
                (d, e) =>
                {
                    ((MonitoringBaseVm)d).SelectedRouteTaskChanged(d, e);
                }));

        public DependencyProperty SelectedRouteProperty = RegisterOnce("SelectedRoute", typeof(RouteVm),
            new PropertyMetadata());

        public DependencyProperty SelectedTerminalProperty = RegisterOnce("SelectedTerminal",
            typeof(TerminalVm), new PropertyMetadata());



        public DependencyProperty IsBusyProperty = RegisterOnce("IsBusy", typeof(bool),
            new PropertyMetadata());

        public DependencyProperty BusyTextProperty = RegisterOnce("BusyText", typeof(string),
            new PropertyMetadata());

        public DependencyProperty StatusTextProperty = RegisterOnce("StatusText", typeof(string),
            new PropertyMetadata());


        /// <summary>
        /// A change triggers a map refresh so the points are redrawn with the new opacity.
        /// </summary>
        public DependencyProperty PointsOpacityProperty = RegisterOnce("PointsOpacity", typeof(int),
            new PropertyMetadata(100,
                (d, e) =>
                {
                    ((MonitoringBaseVm)d).IsPointsOpacityChanged(d, e);
                }));

        /// <summary>
        /// The base's registration of a property, made by the first instance and shared by the others: each view
        /// model registers the property again on its own type, and a second registration on the base would throw.
        /// </summary>
        private static DependencyProperty RegisterOnce(string name, Type propertyType, PropertyMetadata metadata)
        {
            // Looks up an existing registration by name on the base type. For example, the first
            // instance registers "IsBusy", and the second instance finds it and reuses it, so any
            // metadata passed on later calls is ignored.
            var registered = DependencyPropertyDescriptor.FromName(name, typeof(MonitoringBaseVm), typeof(MonitoringBaseVm));
            return registered != null ? registered.DependencyProperty : DependencyProperty.Register(name, propertyType, typeof(MonitoringBaseVm), metadata);
        }

        #endregion

        #region ctors

        /// <summary>
        /// Конструктор View Model для маршрутных заданий
        /// </summary>
        protected internal MonitoringBaseVm()
        {
            // In the designer it returns before touching the container, so no services are
            // resolved and CondTreeItems stays null.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                return;
            try
            {
                Logger = LogManager.GetCurrentClassLogger();

                // GisManager is null only until the first instance gets here, so the services are
                // resolved and the handlers are subscribed once per process; the handlers attached
                // are those of that first instance.
                if (GisManager == null)
                {
                    Host = IoC.Container.Resolve<IPluginHost>();
                    GisManager = IoC.Container.Resolve<IGisManager>();
                    MapControl = GisManager.CurrentMapControl;
                    MapControl.SelfDraw += MapControlSelfDraw;
                    // A WPF map control also raises WpfSelfDraw, so it gets both subscriptions,
                    // and every unsubscribe below mirrors this check.
                    if (MapControl.IsWpfControl)
                        ((IWpfMapControl)MapControl).WpfSelfDraw += MapControlSelfDrawWpf;

                    GisManager.CurrentMapControlChanged += GisManagerCurrentMapChanged;
                }

                var timeIsOutCondition =
                    new CondTreeItem
                    {
                        Name = Properties.Resources.RouteTaskEditor_TimeIsOut,
                        Value = CondTreeItem.RouteTaskConditions.TimeIsOver
                    };

                var allPointsVisitedCondition =
                    new CondTreeItem
                    {
                        Name = Properties.Resources.RouteTaskEditor_AllPointsVisited,
                        Value = CondTreeItem.RouteTaskConditions.AllPointsVisited
                    };

                // Order matters: index 0 is the all-points-visited item, which
                // SelectedRouteTaskChanged notifies about CondSum.
                CondTreeItems = new ObservableCollection<CondTreeItem>
                {
                    allPointsVisitedCondition, timeIsOutCondition
                };

            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown, so the caller still sees the constructor
                // fail.
                Logger.Error("Ошибка в конструкторе MonitoringBaseVm: {0}", ex.Message);
                throw;
            }
        }

        #endregion

        #region -- ICommand --

        private RelayCommand _showRouteTaskControlPointsCommand;

        public ICommand ShowRouteTaskControlPointsCommand
        {
            get
            {
                return _showRouteTaskControlPointsCommand
                    ?? (_showRouteTaskControlPointsCommand =
                        new RelayCommand(ShowRouteControlPoints));
            }
        }

        /// <summary>
        /// Does nothing without a selected task; the map is scaled only when at least one point was
        /// produced.
        /// </summary>
        void ShowRouteControlPoints(object o)
        {
            if (SelectedRouteTask == null)
                return;

            var geoPoints = GeoPointsFromData(SelectedRouteTask.ControlPoints);

            if (geoPoints.Count > 0)
                MapControl.ScaleMap(geoPoints);
        }

        #endregion

        #region -- ICommand --

        private ICommand _changeModeCommand;

        public ICommand ChangeModeCommand
        {
            get
            {
                return _changeModeCommand
                    ?? (_changeModeCommand = new RelayCommand(ChangeMode));
            }
        }

        /// <summary>
        /// The tab's Tag text must match an enum member name, for example "ArchiveMode", or
        /// Enum.Parse throws. A non-tab argument leaves Mode unchanged, but the map is still
        /// refreshed.
        /// </summary>
        public void ChangeMode(object o)
        {
            var tab = o as RadTabItem;
            if (tab != null)
                Mode = (RouteTaskEditorMode)Enum.Parse(typeof(RouteTaskEditorMode), tab.Tag.ToString());
            MapControl.Refresh();
        }

        #endregion

        #region Methods

        public static bool GetTerminalsStatusSync()
        {
            // Returns the readiness flag of CommonDs.Terminals directly;
            // GetTerminalsStatusDelegate has the same signature.
            return GetTerminalsStatus();
        }

        private static bool GetTerminalsStatus()
        {
            return CommonDs.Terminals.IsReady;
        }


        /// <summary>
        /// Returns null for null input and an empty list for an empty sequence. A point with a zone
        /// contributes the zone's centre from DrawGeoZoneEx.GetCenterPoint; any other point
        /// contributes its own LAT and LON converted to double.
        /// </summary>
        public static List<GeoPoint> GeoPointsFromData(IEnumerable<ControlPointVm> points)
        {
            if (points == null) return null;
            var geoPoints = new List<GeoPoint>();

            foreach (var cp in points)
            {
                if (cp.Zone == null)
                {
                    geoPoints.Add(new GeoPoint(Convert.ToDouble(cp.LAT), Convert.ToDouble(cp.LON)));
                }
                else
                {
                    var point = DrawGeoZoneEx.GetCenterPoint(cp.Zone);
                    geoPoints.Add(new GeoPoint(Convert.ToDouble(point.Lat), Convert.ToDouble(point.Lon)));
                }
            }

            return geoPoints;
        }

        public delegate void DelegateUpdateStatusLabel(string text);

        /// <summary>
        /// Setting the status also clears the busy flag; the signature matches
        /// DelegateUpdateStatusLabel.
        /// </summary>
        public void UpdateStatusLabel(string text)
        {
            StatusText = text;
            IsBusy = false;
        }

        public delegate bool GetTerminalsStatusDelegate();

        #endregion

        #region -- Drawing --

        /// <summary>
        /// Drawing path for non-WPF rendering: the event's Graphics is passed with the WPF flag set
        /// to false.
        /// </summary>
        protected virtual void MapControlSelfDraw(object sender, SelfDrawEventArgs e)
        {
            if (!CanDraw) return;

            if (SelectedRouteTask == null)
                return;

            foreach (var point in SelectedRouteTask.ControlPoints)
            {
                DrawControlPointEx.Draw(point, false, PointsOpacity, e.Graphics, MapControl);
            }
        }

        /// <summary>
        /// The WPF path passes no Graphics and sets the WPF flag to true.
        /// </summary>
        protected virtual void MapControlSelfDrawWpf(object sender, SelfDrawWpfEventArgs selfDrawWpfEventArgs)
        {
            if (!CanDraw) return;

            if (SelectedRouteTask == null) return;

            // A PolishMapConrol that has no WPF control yet is skipped, since there is nothing to
            // draw into.
            if (MapControl is PolishMapConrol && ((PolishMapConrol)MapControl).PolishMapWpfControl == null)
                return;

            foreach (var point in SelectedRouteTask.ControlPoints)
            {
                DrawControlPointEx.Draw(point, true, PointsOpacity, null, MapControl);
            }
        }

        #endregion
        
        /// <summary>
        /// The condition count is updated only when a task is selected. Clearing the selection
        /// still refreshes the map, and because the draw handlers return on a null selection, the
        /// previous task's points disappear.
        /// </summary>
        virtual public void SelectedRouteTaskChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                ClosureCondSum = SelectedRouteTask == null ? 0 : SelectedRouteTask.CONDITIONS;
                // CondSum is set through the type name, so the value is shared by all items; item
                // 0 raises the change notification for all of them.
                CondTreeItem.CondSum = ClosureCondSum;
                CondTreeItems[0].NotifyPropertyChanged("CondSum");
            }
            MapControl.Refresh();
        }

        public void IsPointsOpacityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The opacity value is read during drawing, so a refresh is enough to apply the
            // change.
            MapControl.Refresh();
        }

        void GisManagerCurrentMapChanged(object sender, EventArgs e)
        {
            // Unsubscribing uses the current MapControl, so it must happen before the field is
            // reassigned; otherwise the old control would keep calling these handlers.
            MapControl.SelfDraw -= MapControlSelfDraw;
            if (MapControl.IsWpfControl)
                ((IWpfMapControl)MapControl).WpfSelfDraw -= MapControlSelfDrawWpf;
            MapControl = null;
            // The new control comes from GisManager, and both subscriptions are repeated on it, as
            // in the constructor.
            MapControl = GisManager.CurrentMapControl;
            MapControl.SelfDraw += MapControlSelfDraw;
            if (MapControl.IsWpfControl)
                ((IWpfMapControl)MapControl).WpfSelfDraw += MapControlSelfDrawWpf;
        }

        public void RouteTaskModuleDisposed(object sender, EventArgs e)
        {
            // Only the two draw handlers are removed; the CurrentMapControlChanged subscription
            // made in the constructor is left in place.
            MapControl.SelfDraw -= MapControlSelfDraw;
            if (MapControl.IsWpfControl)
                ((IWpfMapControl)MapControl).WpfSelfDraw -= MapControlSelfDrawWpf;
        }
    }
}
