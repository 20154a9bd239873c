/*
 * Defines the default columns of a technical objects work report. Its twelve top-level columns run
 * from row number, group, name and zone through begin and end times, time in zone, engine time and
 * distance, to fuel filled, spent and drained. Engine time is a group with three children: total,
 * idle and in motion. Every column sets IsVisible to true explicitly, and CreateDefaults builds a
 * new list on each call.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Options.Columns
{
    public class TechObjectsWorkReportColumns : ReportBaseColumns
    {
        protected override string ColumnsFileName()
        {
            return "\\reports\\TechObjectsWorkReportColumns.xml";
        }

        protected override List<ReportColumn> CreateDefaults()
        {
            // The order here is the order of the returned list: Number comes first, FuelDraining
            // comes last, and the EngineTime group is eighth.
            return new List<ReportColumn>
            {
                new ReportColumn
                {
                    // IsVisible is set on every entry rather than left to ReportColumn's default,
                    // so the defaults show all columns whatever that default is.
                    IsVisible = true,
                    Name = "Number",
                    Text = "№ п.п"
                },
                new ReportColumn
                {
                    IsVisible = true,
                    Name = "Group",
                    Text = "Группа"
                },
                new ReportColumn
                {
                    IsVisible = true,
                    Name = "Name",
                    Text = "Наименование"
                },
                new ReportColumn
                {
                    IsVisible = true,
                    Name = "Zone",
                    Text = "Зона/вне зоны"
                },
                new ReportColumn
                {
                    IsVisible = true,
                    Name = "BeginTime",
                    Text = "Время начала"
                },
                new ReportColumn
                {
                    IsVisible = true,
                    Name = "EndTime",
                    Text = "Время окончания"
                },
                new ReportColumn
                {
                    IsVisible = true,
                    Name = "InZoneTime",
                    Text = "Время нахождения в зоне"
                },
                new ReportColumn
                {
                    IsVisible = true,
                    IsEnabled = false,
                    Name = "EngineTime",
                    Text = "Время работы двигателя",
                    ChildColumns = new List<ReportColumn>
                    {
                        new ReportColumn
                        {
                            // The three children of EngineTime set IsVisible to true while their
                            // parent sets IsEnabled to false. This is the same group pattern as
                            // the analog and digital groups of the object report.
                            IsVisible = true,
                            Name = "SummaryEngineTime",
                            Text = "Всего"
                        },
                        new ReportColumn
                        {
                            IsVisible = true,
                            Name = "IdlingEngineTime",
                            Text = "На х.х."
                        },
                        new ReportColumn
                        {
                            IsVisible = true,
                            Name = "InMoveEngineTime",
                            Text = "В движении"
                        }
                    }
                },
                new ReportColumn
                {
                    IsVisible = true,
                    Name = "Distance",
                    Text = "Пробег"
                },
                new ReportColumn
                {
                    IsVisible = true,
                    Name = "FuelFilling",
                    Text = "Заправлено ГСМ"
                },
                new ReportColumn
                {
                    IsVisible = true,
                    Name = "FuelSpent",
                    Text = "Израсходованно ГСМ"
                },
                new ReportColumn
                {
                    IsVisible = true,
                    Name = "FuelDraining",
                    Text = "Слито ГСМ"
                }
            };
        }
    }
}
