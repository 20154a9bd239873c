/*
 * Holds report parameter objects of mixed types in one untyped list that ReportSettingsFile saves
 * and loads through XmlSerializer. The XmlInclude attributes name each concrete type the
 * serializer may meet, so it can write and read an element for every entry. Add, the indexer and
 * Remove all forward to the list that CollectionBase provides, and the enumerator walks that same
 * list in insertion order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZalbeNex.Reporting.Options.Params
{
    /// <summary>
    /// Every concrete type stored in this untyped list must be listed here, or XmlSerializer fails
    /// when it writes the object.
    /// </summary>
    [XmlInclude(typeof(TemperatureReportParams))]
    [XmlInclude(typeof(ZonesReportParams))]
    [XmlInclude(typeof(VoyagesReportParams))]
    [XmlInclude(typeof(DetailedMovesReportParams))]
    [XmlInclude(typeof(VehicleParkStateReportParams))]
    [XmlInclude(typeof(FuelReportGraphParams))]
    [XmlInclude(typeof(DrivingStyleReportParams))]
    [XmlInclude(typeof(DumpersReportParams))]
    [XmlInclude(typeof(TechObjectsWorkReportParams))]
    [XmlInclude(typeof(Profiles.DumpersVoyagesReportProfiles))]
    [XmlInclude(typeof(SpecialEquipmentGroupReportParams))]
    [XmlInclude(typeof(FieldSquareReportParams))]
    [XmlInclude(typeof(EngineWorkReportParams))]
    [XmlInclude(typeof(MoviesAndStopsReportParams))]
    [XmlInclude(typeof(DetailedClientMessagesReportParams))]
    [XmlInclude(typeof(AgriculturalReportParams))]
    [XmlInclude(typeof(AnalogSensorsReportParams))]
    [XmlInclude(typeof(CleaningEquipmentReportParams))]
    [XmlInclude(typeof(CoverOpeningReportParams))]
    [XmlInclude(typeof(DailyStatisticsReportParams))]
    [XmlInclude(typeof(DiscreteSensorsReportParams))]
    [XmlInclude(typeof(DistanceReportParams))]
    [XmlInclude(typeof(DrivingStyleDetailedReportParams))]
    [XmlInclude(typeof(DumpersVoyagesReportParams))]
    [XmlInclude(typeof(FuelGroupReportParams))]
    [XmlInclude(typeof(FuelReportParams))]
    [XmlInclude(typeof(FuelSpentReportParams))]
    [XmlInclude(typeof(FuelTankerReportParams))]
    [XmlInclude(typeof(FuelTanksReportParams))]
    [XmlInclude(typeof(MovesWithFuelReportParams))]
    [XmlInclude(typeof(ObjectCurrentStateReportParams))]
    [XmlInclude(typeof(ObjectReportParams))]
    [XmlInclude(typeof(PassengersFlowReportParams))]
    [XmlInclude(typeof(RouteControlReportParams))]
    [XmlInclude(typeof(SpecialEquipmentReportParams))]
    [XmlInclude(typeof(SpeedReportParams))]
    [XmlInclude(typeof(UnloadingTruckReportParams))]
    public class ReportParamsCollection : System.Collections.CollectionBase, IEnumerable<object>
    {
        /// <summary>
        /// Add and the indexer must be public so that XmlSerializer can treat this as a collection.
        /// </summary>
        public void Add(object item)
        {
            // Appends at the end, so items keep the order of their Add calls, and that order is
            // what gets written to the XML.
            base.List.Add(item);
        }

        // An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from the inner list.
        public object this[int index]
        {
            get { return base.List[index]; }
            set { base.List[index] = value; }
        }

        public void Remove(object item)
        {
            // Only the first item equal to the argument is removed, so if the same object was
            // added twice, one copy stays.
            base.List.Remove(item);
        }

        /// <summary>
        /// Hides CollectionBase.GetEnumerator so that the generic IEnumerable of object is
        /// satisfied.
        /// </summary>
        public new IEnumerator<object> GetEnumerator()
        {
            // The iterator is lazy, so adding or removing items while a foreach is running makes
            // the inner enumerator throw InvalidOperationException.
            foreach (object item in base.List)
            {
                yield return item;
            }
        }
    }
}
