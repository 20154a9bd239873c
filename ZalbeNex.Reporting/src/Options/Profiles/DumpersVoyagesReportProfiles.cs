/*
 * Saved list of dumper-voyage report parameter sets, together with the position of the one in use.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Options.Params;

namespace ZalbeNex.Reporting.Options.Profiles
{
    [Serializable]
    public class DumpersVoyagesReportProfiles
    {
        public DumpersVoyagesReportProfiles()
        {
            ReportParams = new List<DumpersVoyagesReportParams>();
        }

        public List<DumpersVoyagesReportParams> ReportParams { get; set; }
    
        public int CurrentProfileId { get; set; }

        /// <summary>
        /// CurrentProfileId is a list position, not a profile key. CurrentProfile reads
        /// ReportParams[CurrentProfileId] and throws ArgumentOutOfRangeException when the list is
        /// empty or the position is out of range.
        /// </summary>
        [XmlIgnore]
        public DumpersVoyagesReportParams CurrentProfile { get { return ReportParams[CurrentProfileId]; } }
    }
}
