/*
 * Holds a list of fuel report periods, created empty so callers can add straight away.
 */
using System.Collections.Generic;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public class FuelSpentDetectionInfo
    {

        public List<FuelReportPeriod> Periods { get; set; }

        public FuelSpentDetectionInfo()
        {
            Periods = new List<FuelReportPeriod>();
        }
    }
}
