/*
 * Speed report model: two speed thresholds, graph flags, and one SpeedRoute per object. Each
 * SpeedRoute holds routes plus a speed image and a bars image. The images reach XML as byte-array
 * elements converted with ImageConverter, and each read of ImageBytes or BarsBytes encodes the
 * image again.
 */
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
        public List<SpeedRoute> SpeedRoutes { get; set; }
    }

    /// <summary>
    /// Image properties are typed as the abstract Image, which the serializer cannot create, so they
    /// are written and read through byte array properties instead.
    /// </summary>
    public class SpeedRoute
    {
        [XmlAttribute]
        public string ObjectName { get; set; }
        public List<Route> Routes { get; set; }
        [XmlIgnore]
        public Image Image { get; set; }
        [XmlIgnore]
        public Image Bars { get; set; }

        [XmlElement("Image")]
        public byte[] ImageBytes
        {
            get { return ToBytes(Image); }
            set { Image = FromBytes(value); }
        }

        [XmlElement("Bars")]
        public byte[] BarsBytes
        {
            get { return ToBytes(Bars); }
            set { Bars = FromBytes(value); }
        }

        private static byte[] ToBytes(Image image)
        {
            // A null image gives null bytes, so XmlSerializer writes no Image or Bars element for
            // it.
            return image == null ? null : (byte[])new ImageConverter().ConvertTo(image, typeof(byte[]));
        }

        private static Image FromBytes(byte[] bytes)
        {
            // Null or empty bytes give a 1x1 bitmap instead of null, matching the constructor
            // defaults. A deserialized SpeedRoute therefore never has a null Image or Bars.
            return bytes == null || bytes.Length == 0 ? new Bitmap(1, 1) : (Image)new ImageConverter().ConvertFrom(bytes);
        }

        public SpeedRoute()
        {
            Routes = new List<Route>();
            Image = new Bitmap(1, 1);
            Bars = new Bitmap(1, 1);
        }
    }
}
