/*
 * Controls the map plane, combining zoom, shift and property-change notification. It is
 * initialized with a renderer, tracks and changes the screen size, applies changes, and raises WPF
 * self-draw and mouse events.
 */
using System.ComponentModel;
using System.Windows;
using ZalbeNex.GIS.Interface;
using View.Renderer;

namespace View.PlaneControl
{
    public interface IMapPlaneController: IMapZoomController, IMapShiftController, INotifyPropertyChanged
    {
        void Initialize(IMapRenderer mapRenderer);
        Size GetScreenSize();

        void ApplyChanges();

        void ChangeScreenSize(Size newSize);
        event GIS_EventHandlers.SelfDrawWpfEventHandler WpfSelfDraw;
        event GIS_EventHandlers.MouseActionEventHandler MouseAction;
    }
}
