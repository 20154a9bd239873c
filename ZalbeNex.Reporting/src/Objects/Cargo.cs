/*
 * Cargo kinds for dumper reports; each member carries a resource key whose localized text serves
 * as its description, and Undefined is zero.
 */
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.Reporting.Properties;

namespace ZalbeNex.Reporting.Objects
{
    public enum Cargo
    {
        [LocalizableDescription("DumpersReport_Undefined", typeof(Resources))] Undefined,
        [LocalizableDescription("DumpersReport_Ballast", typeof(Resources))] Ballast,
        [LocalizableDescription("DumpersReport_Ore", typeof(Resources))] Ore,
        [LocalizableDescription("DumpersReport_Capping", typeof(Resources))] Capping
    }
}
