namespace ZalbeNex.Reporting.Objects
{
    using System;
    using System.Collections.Generic;
    using ZalbeNex.Data.MapZones;
    using ZalbeNex.Data.Routes;
    using ZalbeNex.Reporting.Base;
    using ZalbeNex.Reporting.Options.Columns;

    /// <summary>
    /// отчет по зонам
    /// </summary>
    public class ZonesReportObject : ReportBaseObject
    {
        /// <summary>
        /// список объектов с формулярами
        /// </summary>
        public List<VehicleZoneReport> VehicleZoneReports;

        /// <summary>
        /// Gets or sets ZoneGroupFormulars. список формуляров с группировкой по зонам
        /// </summary>
        public List<ZoneGroupFormular> ZoneGroupFormulars { get; set; }

        /// <summary>
        /// объект телеметрии
        /// </summary>
        public VehicleReport VehicleReportObject { get; set; }

        /// <summary>
        /// список объектов - нулевые зоны
        /// </summary>
        public List<TotalZeroZoneFormular> TotalZeroZoneFormularList { get; set; }

        /// <summary>
        /// список объектов визитов
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<ZoneVisit> TotalVisits { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether OnlyResults.
        /// </summary>
        public bool OnlyResults { get; set; }

        /// <summary>
        /// Gets or sets ZonesReportColumns.
        /// </summary>
        public ZonesGroupedByZoneReportColumns ZonesReportColumns { get; set; }

        /// <summary>
        /// Gets or sets VehiclesReportColumns.
        /// </summary>
        public ZonesGroupedByVehicleReportColumns VehiclesReportColumns { get; set; }
    }

    /// <summary>
    /// коллекция отчетов по зонам для ТС
    /// </summary>
    public class VehicleZoneReport
    {
        /// <summary>
        /// список формуляров
        /// </summary>
        public List<ZoneFormular> ZoneFormulars;

        /// <summary>
        /// список обобщенных резултатов
        /// </summary>
        public List<ResultFormular> ResultFormulars;

        /// <summary>
        /// маршрут
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Route Route;

        /// <summary>
        /// коллекция точек маршрута
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<RoutePoint> Points;

        /// <summary>
        /// Gets or sets ObjectName - наименование объекта
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string ObjectName { get; set; }

        /// <summary>
        /// Gets or sets ObjectId - идентифкатор образца
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public int ObjectId { get; set; }

        /// <summary>
        /// Gets or sets TotalAnalysTime - общее время, на протяжении которого велся анализ
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan TotalAnalysTime { get; set; }

        /// <summary>
        /// Gets or sets TotalAnalysTime - общее время, на протяжении которого велся анализ
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("TotalAnalysTime")]
        public string TotalAnalysTimeXml
        {
            // Setter parses the TimeSpan default format such as "02:30:00"; a null or malformed
            // value throws during deserialization.
            set
            {
                this.TotalAnalysTime = TimeSpan.Parse(value);
            }

            get
            {
                return this.TotalAnalysTime.ToString();
            }
        }

        /// <summary>
        /// Gets or sets Stage - общий пробег
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public double Stage { get; set; }

        /// <summary>
        /// Gets or sets StageInZones - пробег, пройденный в зонах
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public double StageInZones { get; set; }

        /// <summary>
        /// Gets or sets StageOutOfZones - пробег, пройденный вне зон
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public double StageOutOfZones { get; set; }

        /// <summary>
        /// Gets or sets TimeInZones - время, проведенное в зонах
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan TimeInZones { get; set; }

        /// <summary>
        /// Gets or sets TimeInZones - время, проведенное в зонах
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("TimeInZones")]
        public string TimeInZonesXml
        {
            // Mirror of TimeInZones for XML; same parse rules as TotalAnalysTimeXml.
            set
            {
                this.TimeInZones = TimeSpan.Parse(value);
            }

            get
            {
                return this.TimeInZones.ToString();
            }
        }

        /// <summary>
        /// Gets or sets TimeOutOfZones - время, проведенное не в зонах
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan TimeOutOfZones { get; set; }

        /// <summary>
        /// Gets or sets TimeOutOfZones - время, проведенное не в зонах
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("TimeOutOfZones")]
        public string TimeOutOfZonesXml
        {
            // Mirror of TimeOutOfZones for XML; same parse rules as TotalAnalysTimeXml.
            set
            {
                this.TimeOutOfZones = TimeSpan.Parse(value);
            }

            get
            {
                return this.TimeOutOfZones.ToString();
            }
        }

        /// <summary>
        /// Gets or sets VisitedZonesCounter - колличество посещенных зон
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public int VisitedZonesCounter { get; set; }

        /// <summary>
        /// Gets or sets VisitedZonesOthersCounter - колличество посещений прочих зон
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public int VisitedZonesOthersCounter { get; set; }

        /// <summary>
        /// Gets or sets BeginDateTime - дата/время начала анализа 
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime BeginDateTime { get; set; }
        
        /// <summary>
        /// Gets or sets EndDateTime - дата/время окончания анализа 
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime EndDateTime { get; set; }
    }
}
