/*
 * Carries engine idling and worked times as strings written to XML attributes.
 */
using System.Xml.Serialization;

namespace ZalbeNex.Reporting.Objects
{
    public class EngineParams
    {
        [XmlAttribute]
        public string IdlingTime { get; set; }

        [XmlAttribute] 
        public string WorkedTime { get; set; }
    }
}
