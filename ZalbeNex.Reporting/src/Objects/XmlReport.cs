namespace ZalbeNex.Reporting.Objects
{
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    using ZalbeNex.Reporting.Base;

    /// <summary>
    /// прототип отчета
    /// </summary>
    [XmlInclude(typeof(DistanceReportObject))]
    [XmlInclude(typeof(ZonesReportObject))]
    [XmlInclude(typeof(FuelSpentReportObject))]
    [XmlInclude(typeof(DailyStatisticsReportObject))]
    [XmlInclude(typeof(PassengersFlowReportObject))]
    [XmlInclude(typeof(TechObjectsWorkReportObject))]
    [XmlInclude(typeof(MoviesAndStopsReportObject))]
    [XmlInclude(typeof(DetailedMovesReportObject))]
    [XmlInclude(typeof(UnloadingTruckReportObject))]
    [XmlInclude(typeof(DiscreteSensorsReportObject))]
    [XmlInclude(typeof(MessagesReportObject))]
    [XmlInclude(typeof(SpeedReportObject))]
    [XmlInclude(typeof(AnalogSensorsReportObject))]
    [XmlInclude(typeof(FuelReportObject))]
    [XmlInclude(typeof(RouteControlReportObject))]
    [XmlInclude(typeof(ReportBaseObject))]
    [XmlInclude(typeof(TemperatureReportObject))]
    [XmlInclude(typeof(EngineWorkReportObject))]
    [XmlInclude(typeof(CleaningEquipmentReportObject))]
    [XmlInclude(typeof(FuelGroupReportObject))]
    [XmlInclude(typeof(SpecialEquipmentReportObject))]
    [XmlInclude(typeof(VehicleParkStateReportObject))]
    [XmlInclude(typeof(VoyagesReportObject))]
    [XmlInclude(typeof(AgriculturalReportObject))]
    [XmlInclude(typeof(DrivingStyleReportObject))]
    [XmlInclude(typeof(DrivingStyleDetailedReportObject))]
    public class XmlReport
    {
        /// <summary>
        /// Gets or sets ReportObject. Сам отчет
        /// </summary>
        public object ReportObject { get; set; }
    }
}
