/*
 * Creates report builders by name and caches them, so each recognized name maps to one shared
 * builder instance. GetBuilder returns the cached builder when there is one; otherwise
 * CreateBuilder instantiates the matching class, gives it the current ReportManager and stores it.
 * ReportManager should be assigned before the first request for a name, because each builder
 * receives whatever manager is set at the moment it is created. GetBuilderList returns only
 * builders that have already been requested, not every name the switch knows.
 */
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Builders
{
    public static class ReportBuilderFactory
    {
        /// <summary>
        /// Keyed by the exact report name with the default case-sensitive comparer; the static
        /// constructor starts it empty, and replacing it through the public setter drops every
        /// cached builder.
        /// </summary>
        public static Dictionary<string, IReportBuilder> ReportBuilders { get; set; }
        public static IReportManager ReportManager { get; set; }
        static ReportBuilderFactory()
        {
            ReportBuilders = new Dictionary<string, IReportBuilder>();
        }

        /// <summary>
        /// A null reportName throws from ContainsKey. An unknown name returns null and caches
        /// nothing, so the switch is tried again on every later call with that name.
        /// </summary>
        public static IReportBuilder GetBuilder(string reportName)
        {
            return ReportBuilders.ContainsKey(reportName) ? ReportBuilders[reportName] : CreateBuilder(reportName);
        }
        public static List<IReportBuilder> GetBuilderList()
        {
            // A new list is built on each call, so a caller can change it without touching the
            // cache; its order follows the dictionary's enumeration.
            return ReportBuilders.Select(view => view.Value).ToList();
        }

        private static IReportBuilder CreateBuilder(string reportName)
        {
            // Stays null when no case below matches, and the null check after the switch relies on
            // that.
            IReportBuilder builder = null;

            // A name is recognized only when it equals one of these labels character for
            // character, so a new builder class needs its own case here before the factory can
            // create it.
            switch (reportName)
            {
            	case "AnalogSensorsReportBuilder": builder = new AnalogSensorsReportBuilder(); break;
  	            case "MoviesAndStopsReportBuilder": builder = new MoviesAndStopsReportBuilder(); break;
                case "SpecialEquipmentReportBuilder": builder = new SpecialEquipmentReportBuilder(); break;
                case "DiscreteSensorsReportBuilder": builder = new DiscreteSensorsReportBuilder(); break;
                case "DistanceReportBuilder": builder = new DistanceReportBuilder(); break;
                case "FuelReportBuilder": builder = new FuelReportBuilder(); break;
                case "FuelSpentReportBuilder": builder = new FuelSpentReportBuilder(); break;
                case "ZonesReportBuilder": builder = new ZonesReportBuilder(); break;
                case "SpeedReportBuilder": builder = new SpeedReportBuilder(); break;
                case "UnloadingConcreteReportBuilder": builder = new UnloadingConcreteReportBuilder(); break;
                case "UnloadingTruckReportBuilder": builder = new UnloadingTruckReportBuilder(); break;
                case "ObjectReportBuilder": builder = new ObjectReportBuilder(); break;
                case "TemperatureReportBuilder": builder = new TemperatureReportBuilder(); break;
                case "PassengersFlowReportBuilder": builder = new PassengersFlowReportBuilder(); break;
                case "EngineWorkReportBuilder": builder = new EngineWorkReportBuilder(); break;
                case "CleaningEquipmentReportBuilder": builder = new CleaningEquipmentReportBuilder(); break;
                case "RouteControlReportBuilder": builder = new RouteControlReportBuilder(); break;
                case "FuelGroupReportBuilder": builder = new FuelGroupReportBuilder(); break;
                case "DetailedMovesReportBuilder": builder = new DetailedMovesReportBuilder(); break;
                case "VehicleParkStateReportBuilder": builder = new VehicleParkStateReportBuilder(); break;
                case "VoyagesReportBuilder": builder = new VoyagesReportBuilder(); break;
                case "AgriculturalReportBuilder": builder = new AgriculturalReportBuilder(); break;
                case "CoverOpeningReportBuilder": builder = new CoverOpeningReportBuilder(); break;
                case "DrivingStyleDetailedReportBuilder": builder = new DrivingStyleDetailedReportBuilder();  break;
                case "DrivingStyleReportBuilder": builder = new DrivingStyleReportBuilder(); break;
                case "DumpersReportBuilder": builder = new DumpersReportBuilder(); break;
                case "DumpersVoyagesReportBuilder": builder = new DumpersVoyagesReportBuilder(); break;
                case "MovesWithFuelReportBuilder": builder = new MovesWithFuelReportBuilder(); break;
                case "ObjectCurrentStateReportBuilder": builder = new ObjectCurrentStateReportBuilder(); break;
                case "FuelTankerReportBuilder": builder = new FuelTankerReportBuilder(); break;
                case "TechObjectsWorkReportBuilder": builder = new TechObjectsWorkReportBuilder(); break;
                case "SpecialEquipmentGroupReportBuilder": builder = new SpecialEquipmentGroupReportBuilder(); break;
                case "FieldSquareReportBuilder": builder = new FieldSquareReportBuilder(); break;
                case "DetailedClientMessagesReportBuilder": builder = new DetailedClientMessagesReportBuilder(); break;
                case "DailyStatisticsReportBuilder": builder = new DailyStatisticsReportBuilder(); break;
                case "FuelTanksReportBuilder": builder = new FuelTanksReportBuilder(); break;
            }

            if (builder != null)
            {
                // The manager is assigned once, at creation; reassigning ReportManager later does
                // not update builders that are already cached.
                builder.ReportManager = ReportManager;
                // Add is used rather than the indexer because GetBuilder only reaches this point
                // for names that are not yet cached.
                ReportBuilders.Add(reportName, builder);
            }

            return builder;
        }
    }
}
