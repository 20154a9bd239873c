/*
 * Wraps a GeoPoint for display and gives it a Name built from the number passed in; for example,
 * number 3 yields "Вершина 3". The dependency property is registered as "Name", so bindings use
 * Name.
 */
using System.Windows;

using Scout.SystemTables.BusinessObjects;

namespace ZalbeNex.Wpf.GeoZoneEditor.ViewModels
{
  public class GeoPointViewModel : ViewModelBase
  {
    public GeoPoint GeoPoint { get; set; }

    public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.Register("Name", typeof(string), typeof(GeoPointViewModel), new UIPropertyMetadata(null));

    public string Name
    {
      get { return (string)GetValue(DisplayNameProperty); }
      set { SetValue(DisplayNameProperty, value); }
    }

    public GeoPointViewModel(GeoPoint point, int number)
    {
      GeoPoint = point;
      Name = string.Format("Вершина {0}", number);
    }
  }
}
