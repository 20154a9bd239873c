/*
 * Supplies the built-in column layout for the current-data table as a list of TableColumnSettings,
 * one per column, each with its key, header text, width, visibility, type name and display index.
 */
using System.Collections.Generic;
using XPTable.Models;

namespace ZalbeNex.Core.CurrentData
{
    public class TableSettings
    {
        /// <summary>
        /// Each read builds a fresh list, so a caller may change or reorder the entries without
        /// altering the defaults seen by later reads.
        /// </summary>
        public static List<TableColumnSettings> DefaultColumns
        {
            get
            {
                // List order is not display order: DisplayIndex values run from 0 to 22 with gaps,
                // and 4 and 5 each occur twice, so sorting by them alone leaves ties. Only name
                // and address start hidden.
                return new List<TableColumnSettings>
                           {
                               new TableColumnSettings("name", "Объект", 110, false, "IconTextColumn", 5),
                               new TableColumnSettings("time", "На месте ", 110, true, "TextColumn", 0),
                               new TableColumnSettings("speed", "Скоростной режим", 70, true, "NumberColumn", 2),
                               new TableColumnSettings("gps", "Последний CAN GPS", 120, true, "TextColumn", 3),
                               new TableColumnSettings("gprs", "Последний CAN", 120, true, "TextColumn", 4),
                               new TableColumnSettings("dist", "Проезд за сутки", 100, true, "NumberColumn", 4),
                               new TableColumnSettings("voltage", "Напряжение", 80, true, "NumberColumn", 11),
                               new TableColumnSettings("temp", "Температура", 80, true, "NumberColumn", 12),
                               new TableColumnSettings("status", "Состояние", 120, true, "TextColumn", 15),
                               new TableColumnSettings("place", "Ближайший объект", 210, true, "TextColumn", 6),
                               new TableColumnSettings("kinterval", "Интервал опроса, сек", 40, true, "TextColumn", 20),
                               new TableColumnSettings("kmGis", "Пробег по GIS", 40, true, "TextColumn", 21),
                               new TableColumnSettings("msgNumber", "Количество сообщений", 50, true, "TextColumn", 22),
                               new TableColumnSettings("address", "Адрес", 300, false, "TextColumn", 5),
                           };
            }
        }
    }

}
