/*
 * Supplies an empty observable collection of zone group view models, created fresh on every read
 * of the static Groups property, for binding.
 */
using System.Collections.ObjectModel;
using ZalbeNex.Wpf.GeoZoneEditor.ViewModels;

namespace ZalbeNex.Wpf.GeoZoneEditor.ViewModels
{
   
   internal class TestDataSource
    {
        public static ObservableCollection<GeoZoneGroupViewModel> Groups
        {
            get
            {
              ObservableCollection<GeoZoneGroupViewModel>geoZoneGroupViewModels=new ObservableCollection<GeoZoneGroupViewModel>();
                return geoZoneGroupViewModels;
            }
             
        }
    }
}
