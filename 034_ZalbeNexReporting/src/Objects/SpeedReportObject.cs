using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Objects
{
    public class SpeedReportObject : ReportBaseObject
    {
        [XmlAttribute]
        public double MaxSpeed1 { get; set; }

        [XmlAttribute]
        public double MaxSpeed2 { get; set; }
        
        [XmlAttribute]
        public bool BuildSpeedGraph { get; set; }

        [XmlAttribute]
        public bool BuildBarsGraph { get; set; }

        [XmlAttribute]
        public bool IsSpeedDouble { get; set; }
        /// <summary>
        /// Not created in a constructor, so SpeedRoutes is null until assigned or read from XML.
        /// </summary>
        public List<SpeedRoute> SpeedRoutes { get; set; }
    }

    /// <summary>
    /// Image properties are typed as the abstract Image, so the serializer must be told about the
    /// concrete Bitmap type that is actually stored.
    /// </summary>
    [XmlInclude(typeof(Bitmap))]
    public class SpeedRoute
    {
        [XmlAttribute]
        public string ObjectName { get; set; }
        public List<Route> Routes { get; set; }
        public Image Image { get; set; }
        public Image Bars { get; set; }

        public SpeedRoute()
        {
            Routes = new List<Route>();
            // Both images start as 1x1 bitmaps rather than null, so code that draws or writes them
            // never meets a null image before a chart is built.
            Image = new Bitmap(1, 1);
            Bars = new Bitmap(1, 1);
        }
    }
}
