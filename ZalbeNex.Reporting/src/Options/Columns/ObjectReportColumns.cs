/*
 * Defines the default column layout of an object report. It has seven flat columns for latitude,
 * longitude, speed, altitude, course, satellites and power, followed by two group columns, Analog
 * and Digital, each holding sixteen child columns for inputs 0 to 15. Both groups set IsEnabled to
 * false, and most children set IsVisible to false, so the defaults start with only a few inputs
 * shown. ColumnsFileName gives the relative XML path tied to this layout.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Options.Columns
{
    public class ObjectReportColumns: ReportBaseColumns
    {

        protected override string ColumnsFileName()
        {
            return "\\reports\\ObjectReportColumns.xml";
        }

        /// <summary>
        /// Returns a new tree on each call, with nine top-level columns and 32 children in total,
        /// so changes a caller makes to one result do not carry into later defaults.
        /// </summary>
        protected override List<ReportColumn> CreateDefaults()
        {
            // Of the analog children, only Ai0, Ai1, Ai4 and Ai5 leave IsVisible unset; Ai2, Ai3
            // and Ai6 to Ai15 set it to false. Of the digital children, Di0 to Di3 and Di7 leave
            // it unset, and the other eleven set it to false. The Digital group sets IsVisible to
            // true explicitly, while Analog leaves it at ReportColumn's default.
            return new List<ReportColumn>
            {
                new ReportColumn
                {
                    // Every column below pairs a Latin Name with a Russian Text caption. Inside
                    // the groups the names run from Ai0 to Ai15 and from Di0 to Di15, and each
                    // name's number matches the number in its caption.
                    Name = "Latitude",
                    Text = "Широта"
                },
                new ReportColumn
                {
                    Name = "Longitude", 
                    Text = "Долгота"
                },
                new ReportColumn
                {
                    Name = "Speed", 
                    Text = "Скорость"
                },
                new ReportColumn
                {
                    Name = "Altitude", 
                    Text = "Высота"
                },
                new ReportColumn
                {
                    Name = "Course", 
                    Text = "Курс"
                },
                new ReportColumn
                {
                    Name = "Satellites",
                    Text = "Спутники"
                },
                new ReportColumn
                {
                    Name = "Power", 
                    Text = "Питание"
                },
                new ReportColumn
                {
                    IsEnabled = false,
                    Name = "Analog", 
                    Text = "Аналоговые входы",
                    ChildColumns = new List<ReportColumn>
                    {
                        new ReportColumn{Name = "Ai0", Text = "Аналоговый вход 0"},
                        new ReportColumn{Name = "Ai1", Text = "Аналоговый вход 1"},
                        new ReportColumn{IsVisible = false, Name = "Ai2", Text = "Аналоговый вход 2"},
                        new ReportColumn{IsVisible = false, Name = "Ai3", Text = "Аналоговый вход 3"},
                        new ReportColumn{Name = "Ai4", Text = "Аналоговый вход 4"},
                        new ReportColumn{Name = "Ai5", Text = "Аналоговый вход 5"},
                        new ReportColumn{IsVisible = false, Name = "Ai6", Text = "Аналоговый вход 6"},
                        new ReportColumn{IsVisible = false, Name = "Ai7", Text = "Аналоговый вход 7"},
                        new ReportColumn{IsVisible = false, Name = "Ai8", Text = "Аналоговый вход 8"},
                        new ReportColumn{IsVisible = false, Name = "Ai9", Text = "Аналоговый вход 9"},
                        new ReportColumn{IsVisible = false, Name = "Ai10", Text = "Аналоговый вход 10"},
                        new ReportColumn{IsVisible = false, Name = "Ai11", Text = "Аналоговый вход 11"},
                        new ReportColumn{IsVisible = false, Name = "Ai12", Text = "Аналоговый вход 12"},
                        new ReportColumn{IsVisible = false, Name = "Ai13", Text = "Аналоговый вход 13"},
                        new ReportColumn{IsVisible = false, Name = "Ai14", Text = "Аналоговый вход 14"},
                        new ReportColumn{IsVisible = false, Name = "Ai15", Text = "Аналоговый вход 15"}
                    }
                },
                new ReportColumn
                {
                    IsVisible = true,
                    IsEnabled = false,
                    Name = "Digital", 
                    Text = "Дискретные входы",
                    ChildColumns = new List<ReportColumn>
                    {
                        new ReportColumn {Name = "Di0", Text = "Дискретный вход 0"},
                        new ReportColumn {Name = "Di1", Text = "Дискретный вход 1"},
                        new ReportColumn {Name = "Di2", Text = "Дискретный вход 2"},
                        new ReportColumn {Name = "Di3", Text = "Дискретный вход 3"},
                        new ReportColumn {IsVisible = false,Name = "Di4", Text = "Дискретный вход 4"},
                        new ReportColumn {IsVisible = false, Name = "Di5", Text = "Дискретный вход 5"},
                        new ReportColumn {IsVisible = false, Name = "Di6", Text = "Дискретный вход 6"},
                        new ReportColumn {Name = "Di7", Text = "Дискретный вход 7"},
                        new ReportColumn {IsVisible = false, Name = "Di8", Text = "Дискретный вход 8"},
                        new ReportColumn {IsVisible = false, Name = "Di9", Text = "Дискретный вход 9"},
                        new ReportColumn {IsVisible = false, Name = "Di10", Text = "Дискретный вход 10"},
                        new ReportColumn {IsVisible = false, Name = "Di11", Text = "Дискретный вход 11"},
                        new ReportColumn {IsVisible = false, Name = "Di12", Text = "Дискретный вход 12"},
                        new ReportColumn {IsVisible = false, Name = "Di13", Text = "Дискретный вход 13"},
                        new ReportColumn {IsVisible = false, Name = "Di14", Text = "Дискретный вход 14"},
                        new ReportColumn {IsVisible = false, Name = "Di15", Text = "Дискретный вход 15"}
                    }
                },
            };
        }
    }
}
