/*
 * Engine idle and work durations, each written as an XML attribute through a string twin. The
 * getter uses ToString and the setter uses TimeSpan.Parse, so an empty or malformed attribute
 * throws FormatException and fails the whole read.
 */
using System.Xml.Serialization;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public class EngineWorkData
    {
        [XmlIgnore]
        public System.TimeSpan IdlingTime { get; set; }

        [XmlAttribute("IdlingTime")]
        public string IdlingTimeXml
        {
            get { return IdlingTime.ToString(); }
            set { IdlingTime = System.TimeSpan.Parse(value); }
        }

        [XmlIgnore]
        public System.TimeSpan WorkedTime { get; set; }

        [XmlAttribute("WorkedTime")]
        public string WorkedTimeXml
        {
            get { return WorkedTime.ToString(); }
            set { WorkedTime = System.TimeSpan.Parse(value); }
        }
    }
}
