/*
 * Supplies the six default columns of a zones report grouped by vehicle: enter time, exit time,
 * duration, stage since the previous zone, time since the previous zone and stage inside the zone,
 * each with a Russian caption. CreateDefaults returns a new list on each call.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Options.Columns
{
    public class ZonesGroupedByVehicleReportColumns: ReportBaseColumns
    {
        protected override string ColumnsFileName()
        {
            // The file name says ZonesGroupedByVehicles while the class says
            // ZonesGroupedByVehicle. Changing the string to match the class would point at a
            // different file.
            return "\\reports\\ZonesGroupedByVehiclesReportColumns.xml";
        }

        protected override List<ReportColumn> CreateDefaults()
        {
            return new List<ReportColumn>
            {
                new ReportColumn
                {
                    Name = "EnterTime",
                    Text = "Время входа"
                },
                new ReportColumn
                {
                    Name = "EscapeTime", 
                    Text = "Время выхода"
                },
                new ReportColumn
                {
                    Name = "Duration", 
                    Text = "Длительность"
                },
                new ReportColumn
                {
                    Name = "StageFromPreviousZone", 
                    Text = "Пробег от предыдущей зоны"
                },
                new ReportColumn
                {
                    Name = "TimeFromPreviousVisit", 
                    Text = "Время от предыдущей зоны"
                },
                new ReportColumn
                {
                    Name = "StageInZone",
                    Text = "Пробег в зоне"
                }
            };
        }
    }
}
