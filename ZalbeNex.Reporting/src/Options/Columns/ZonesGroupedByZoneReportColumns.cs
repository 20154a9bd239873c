/*
 * Supplies the seven default columns of a zones report grouped by zone: row number, visit number,
 * enter and exit time, duration, stage in zone and stage since the last visit, each with a Russian
 * caption. ColumnsFileName names the relative XML file for this layout, and CreateDefaults builds
 * a fresh list on each call.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Options.Columns
{
    public class ZonesGroupedByZoneReportColumns: ReportBaseColumns
    {
        protected override string ColumnsFileName()
        {
            return "\\reports\\ZonesGroupedByZoneReportColumns.xml";
        }

        protected override List<ReportColumn> CreateDefaults()
        {
            return new List<ReportColumn>
            {
                new ReportColumn
                {
                    // Number and VisitNumber are separate columns: the first is captioned as a
                    // plain row number and the second as the object's visit number.
                    Name = "Number",
                    Text = "№"
                },
                new ReportColumn
                {
                    Name = "VisitNumber", 
                    Text = "№ посещения объектом"
                },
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
                    Name = "StageInZone",
                    Text = "Пробег в зоне"
                },
                new ReportColumn
                {
                    Name = "StageFromLastVisit", 
                    Text = "Пробег с момента последнего визита"
                }
            };
        }
    }
}
