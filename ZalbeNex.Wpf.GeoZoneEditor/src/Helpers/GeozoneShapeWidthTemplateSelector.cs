/*
 * Picks a geozone row's width template. A GeoZone whose shape is Tunnel gets the
 * "WidthCellTemplate" resource, looked up from the container. Any other item, or a container that
 * is not a FrameworkElement, gets null.
 */
namespace ZalbeNex.Wpf.GeoZoneEditor.Helpers
{
  using System.Windows;
  using System.Windows.Controls;

  using Scout.SystemTables.BusinessObjects;
  using Scout.SystemTables.Enums;

  public class GeozoneShapeWidthTemplateSelector : DataTemplateSelector
  {
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      var presenter = container as FrameworkElement;

      if (presenter != null && item != null && item is GeoZone)
      {
        var geoZone = (GeoZone)item;

        if (geoZone.Shape == GeoZoneShapeType.Tunnel)
          return presenter.FindResource("WidthCellTemplate") as DataTemplate;
      }

      return null;
    }
  }
}
