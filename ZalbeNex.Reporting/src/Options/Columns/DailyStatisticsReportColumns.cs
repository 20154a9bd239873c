/*
 * Defines the columns of a daily statistics report from one static table that maps Columns enum
 * members to captions. CreateDefaults turns that table into ReportColumn entries, using the enum
 * member's name as the column name and the table's text as the caption. ColumnsFileName gives the
 * relative path of the XML file tied to these columns.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Options.Columns
{
    public sealed class DailyStatisticsReportColumns : ReportBaseColumns
    {
        #region protected

        protected override string ColumnsFileName()
        {
            return "\\reports\\DailyStatisticsReportColumns.xml";
        }

        /// <summary>
        /// Holds the list that CreateDefaults last built. The same list object is cleared and
        /// refilled on each call, so a caller that keeps the returned list sees it change on the
        /// next call.
        /// </summary>
        public List<ReportColumn> InnerList { get; set; }

        protected override List<ReportColumn> CreateDefaults()
        {
            if (InnerList == null)
                InnerList = new List<ReportColumn>();

            // Clearing keeps repeated calls from stacking a second copy of every column onto the
            // list.
            InnerList.Clear();
            foreach (var key in ColumnNames)
            {
                // Name comes from the enum's ToString, so Columns.DailyDate becomes the column
                // name DailyDate, and renaming an enum member renames its column.
                InnerList.Add(new ReportColumn()
                {
                    Name = key.Key.ToString(),
                    Text = key.Value
                });
            }
            return InnerList;
        }

        #endregion

        #region public

        /// <summary>
        /// Shared by all instances and publicly writable, so an entry changed here changes the
        /// defaults of every later CreateDefaults call. It holds 32 entries, and a duplicate key
        /// would make the type's static initialization throw.
        /// </summary>
        public static Dictionary<Columns, string> ColumnNames = new Dictionary<Columns, string>()
        {
            {Columns.DailyDate, "Дата"},
            {Columns.ObjectName, "Название объекта"},
            {Columns.GarageNo, "Гаражный номер объекта"},
            {Columns.TerminalId, "Номер терминала"},
            {Columns.TotalFillings, "Объём заправок"},
            {Columns.FillingsCount, "Количество заправок"},
            {Columns.TotalDrains, "Объём сливов"},
            {Columns.DrainsCount, "Количество сливов"},
            {Columns.StartFuelVolume, "Начальный остаток топлива"},
            {Columns.EndFuelVolume, "Конечный остаток топлива"},
            {Columns.FuelSpent, "Расход топлива"},
            {Columns.FuelSpentDuringMoves, "Расход топлива в движении"},
            {Columns.FuelSpentIdle, "Расход топлива на холостом ходу"},
            {Columns.FuelSpentActiveWork, "Расход топлива под нагрузкой"},
            {Columns.FuelSpentInBreak, "Расход топлива в разрыве"},
            {Columns.TotalRoutePath, "Пробег автомобиля"},
            {Columns.MaxSpeed, "Максимальная скорость"},
            {Columns.AverageSpeed, "Средняя скорость"},
            {Columns.TimeOfEngineStart, "Время начала работы двигателя"},
            {Columns.TimeOfEngineStop, "Время окончания работы двигателя"},
            {Columns.TimeOfEngineIdle, "Время работы двигателя на холостом ходу"},
            {Columns.TimeOfEngineActiveWork, "Время работы двигателя под нагрузкой"},
            {Columns.ExtraWorkingTimeInfo, "Время работы доп. потребителя"},
            {Columns.BreaksCount, "Количество разрывов"},
            {Columns.ReservePowerTurnsCount, "Количество переходов на резервное питания"},
            {Columns.SummaryStopTime, "Общее время стоянки"},
            {Columns.SummaryMoveTime, "Общее время в движении"},
            {Columns.FirstMoveTime, "Время начала первого движения"},
            {Columns.LastMoveTime, "Время конца последнего движения"},
            {Columns.SummaryBreakTime, "Общее время разрывов"},
            {Columns.SummeryRezPowerTime, "Время работы на резервном питании"},
            {Columns.Drt, "Расход по ДРТ"}
        };

        #endregion
    }
}
