/*
 * Defines zone modes, each tagged with a resource key and the Resources type for its display text.
 */
using ZalbeNex.Reporting.ReportHelpers;

namespace ZalbeNex.Reporting.Objects
{
    //перечисление возможных режимов
    public enum ZoneType
    {
        /// <summary>
        /// Undefined is value 0, so an unset ZoneType reads as Undefined.
        /// </summary>
        [LocalizableDescription("DumpersReport_Undefined",
            typeof (Properties.Resources))]
        Undefined,
        [LocalizableDescription("DumpersReport_Loading",
            typeof (Properties.Resources))]
        Loading,
        [LocalizableDescription("DumpersReport_Unloading", 
            typeof (Properties.Resources))]
        Unloading,
        [LocalizableDescription("DumpersReport_LoadingAndUnloading", 
            typeof (Properties.Resources))]
        LoadingAndUnloading,
    }
}
