/*
 * Holds one object's fuel figures as XML attributes, while its point lists, route points and graph
 * image are kept out of serialized output.
 */
using System.Xml.Serialization;

namespace ZalbeNex.Reporting.Objects
{
    public class ObjectReport
    {
        //отчет по одной машине
        [XmlAttribute] 
        public string ObjectName { get; set; }

        [XmlAttribute] 
        public double FuelSpent { get; set; }

        [XmlAttribute]
        public double FuelSpentInHour { get; set; }

        [XmlAttribute] 
        public double K { get; set; }

        [XmlAttribute] 
        public double Stage { get; set; }

        [XmlAttribute] 
        public double CalcFuelSpent { get; set; }

        [XmlIgnore] 
        public System.Collections.Generic.List<FuelReportPoint> Points; 

        [XmlIgnore] 
        public System.Drawing.Image GraphImage { get; set; }

        [XmlIgnore]
        public System.Collections.Generic.List<ZalbeNex.Data.Routes.RoutePoint> RoutePoints;
    
        public ObjectReport()
        {
            // Both lists start empty rather than null, so points can be added without a null
            // check.
            Points = new System.Collections.Generic.List<FuelReportPoint>();
            RoutePoints = new System.Collections.Generic.List<ZalbeNex.Data.Routes.RoutePoint>();
        }

        /// <summary>
        /// EngineParams has no XmlIgnore, so it serializes as a child element, and it stays null
        /// until it is assigned.
        /// </summary>
        public EngineParams EngineParams { get; set; }
    }
}
