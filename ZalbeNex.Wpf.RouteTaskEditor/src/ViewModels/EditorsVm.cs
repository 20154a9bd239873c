/*
 * Keeps editor state in static properties shared by every instance and other view models: the
 * current editing mode, a drawing flag, and the GIS manager and map control. The first instance
 * built outside the designer resolves the GIS manager and map control from the IoC container.
 * ChangeModeCommand maps a tab item's Tag to a mode, makes the routes editor drop its mode and
 * redraws the map. An instance must therefore be constructed before the command runs, or
 * MapControl is still null.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;

using NLog;
using Unity;

using ZalbeNex.GIS.Interface;
using ZalbeNex.Mvvm.Core;
using Scout.Common.Libraries.MicrosoftUnity;
using ZalbeNex.RouteMonitorService;
using ZalbeNex.Wpf.RouteTaskEditor.Models;

using Telerik.Windows.Controls;

namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
    public class EditorsVm : ViewModelBase
    {
        #region Logger
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        #endregion

        public delegate void DelegateUpdateStatusLabel(string text);

        #region Fields
        private ICommand _changeModeCommand;
        #endregion

        #region Enums

        public enum RouteEditorMode
        {
            RoutesEditorMode = 0,
            GeoPointsEditorMode = 1
        }

        /// <summary>
        /// Static, so all instances see one mode; only ChangeMode sets it here.
        /// </summary>
        public static RouteEditorMode Mode { get; set; }

        public static bool CanDraw { get; set; }
        #endregion

        public static IGisManager GisManager { get; set; }
        public static IMapControl MapControl { get; set; }
        public List<GeoPointVm> GeoPointsChangesList { get; set; }
        public List<RouteVm> RoutesChangesList { get; set; }

        #region Ctor
        public EditorsVm()
        {
            // No container exists in the designer, so the constructor does nothing there.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                return;
            try
            {
                // The manager is resolved once per process, and MapControl is captured at that
                // moment; later instances reuse both.
                if (GisManager == null)
                {
                    GisManager = IoC.Container.Resolve<IGisManager>();
                    MapControl = GisManager.CurrentMapControl;
                }
            }
            catch (Exception e)
            {
                Logger.Error("Ошибка в конструкторе EditorsVm: {0}", e.Message);
                // The exception is logged and then rethrown, so construction still fails.
                throw;
            }
        }
        #endregion

        #region Properties
        public ICommand ChangeModeCommand
        {
            get { return _changeModeCommand ?? (_changeModeCommand = new RelayCommand(ChangeMode)); }
        }
        #endregion

        #region Methods
        public void ChangeMode(object o)
        {
            var item = o as RadTabItem;
            if (item != null)
            {
                // Enum.Parse accepts a name or a number, so a Tag of "1" or "GeoPointsEditorMode"
                // both give GeoPointsEditorMode; an unknown name throws.
                Mode = (RouteEditorMode)Enum.Parse(typeof(RouteEditorMode), item.Tag.ToString());
                RoutesEditorVm.Instance.DropMode();
            }
            // Runs even when o is not a tab item, redrawing the map for whatever mode is current.
            MapControl.Refresh();
        }
        #endregion
    }
}
