/*
 * Maps a bound item to a relative icon path for a WPF binding: a GeoZone picks an icon by its
 * ShapeType, while any other value, null included, gets the group icon. The mapping runs one way
 * only.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Scout.SystemTables.BusinessObjects;

namespace ZalbeNex.Wpf.RouteTaskEditor.Converters
{
    class ZoneImageConverter : IValueConverter
    {
        
        public object Convert(object o, Type type, object parameter, CultureInfo culture)
        {
            if (o is GeoZone)
            {
                // ShapeType codes 0 to 3 each have their own icon; any other code yields an empty
                // string, so no image path is given.
                switch (((GeoZone)o).ShapeType)
                {
                    case 0:
                        return "../Images/ZoneRectangle_16x16.png"; 
                    case 1:
                        return "../Images/ZoneEllipse_16x16.png";
                    case 2:
                        return "../Images/ZonePolygone_16x16.png";
                    case 3:
                        return "../Images/ZoneCor_16x16.png";
                    default:
                        return "";
                }
            }
            else
                return "../Images/ZoneGroup.png";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
