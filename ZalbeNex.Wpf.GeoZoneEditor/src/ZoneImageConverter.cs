/*
 * Two binding converters return a relative image path for a tree item's icon. One reads the shape
 * enum of a zone view model; the other reads the numeric shape type of a zone business object. Any
 * value that is not a zone, such as a group, gets the group image. A zone with an unmatched shape
 * gets an empty string. Neither converter converts back.
 */
using System;
using System.Windows.Data;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Enums;
using ZalbeNex.Wpf.GeoZoneEditor.ViewModels;

namespace ZalbeNex.Wpf.GeoZoneEditor
{  
    public class ZoneImageConverter : IValueConverter
    {
        public object Convert(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            if (o is GeoZoneViewModel)
            {
                // Tunnel has its own image here, but the object converter below has no case for
                // it.
                switch (((GeoZoneViewModel)o).Zone.Shape)
                {
                    case GeoZoneShapeType.Rectangle:
                        return  "../Images/ZoneRectangle_16x16.png";
                    case GeoZoneShapeType.Ellipse:
                        return  "../Images/ZoneEllipse_16x16.png";
                    case GeoZoneShapeType.Polygon:
                        return "../Images/ZonePolygone_16x16.png";
                    case GeoZoneShapeType.Tunnel:
                        return "../Images/ZoneCor_16x16.png";
                    default:
                        return "";
                }
            }

            return "../Images/ZoneGroup.png";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Calling this throws, so this converter only works in one-way bindings.
            throw new NotImplementedException();
        }
    }

    public class ZoneImageConverterFromObject : IValueConverter
    {
        public object Convert(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {

            if (o is GeoZone)
            {
                // ShapeType is matched as a number: 0 gives rectangle, 1 ellipse, 2 polygon, and
                // any other value an empty path.
                switch (((GeoZone)o).ShapeType)
                {
                    case 0:
                        return "../Images/ZoneRectangle_16x16.png";
                    case 1:
                        return "../Images/ZoneEllipse_16x16.png";
                    case 2:
                        return "../Images/ZonePolygone_16x16.png";
                    default:
                        return "";
                }
            }
            return "../Images/ZoneGroup.png";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }


}
