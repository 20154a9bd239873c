/*
 * Map controller wired to WPF elements through setters: the base map grid, the main view control,
 * the scale text block and the track list. It also takes left mouse button points and provides a
 * zone canvas.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ZalbeNex.Data.Routes;

// ReSharper disable once CheckNamespace
namespace View
{
    public interface IMapController
    {
        void SetBaseMapLayout(Grid primaryMapLayout);
        void SetMainPageView(PolishMapWpfControl mainPageView);
        void SetScaleInformator(TextBlock scaleTb);
        void SetTrackList(List<Route> trackList);
        void LeftButtonDownHandler(Point p);
        void LeftButtonUpHandler(Point p);
        Canvas GetZoneLayer();
    }
}
