using System.Globalization;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using XPTable.Models;
using ZalbeNex.Core.CurrentData;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.Core.UI
{
    /// <summary>
    /// Fills a current data table's row with its vehicle's current data, a cell for each of the
    /// table's columns as their settings (TableColumnSettings.Name) say.
    /// </summary>
    public static class Invalidator
    {
        /// <summary>
        /// The vehicle shown, or with none the row's own (its Tag); a row of no vehicle is left as
        /// it is. A column that has no settings shows the vehicle's number.
        /// </summary>
        public static void Invalidate(Vehicle vehicle, Row row, Table table)
        {
            vehicle = vehicle ?? row.Tag as Vehicle;
            if (vehicle == null)
                return;
            row.Cells.Clear();
            foreach (var column in table.ColumnModel.Columns)
            {
                var settings = column.Tag as TableColumnSettings;
                row.Cells.Add(new Cell(settings == null ? vehicle.GosNumber : GetText(vehicle, settings.Name)));
            }
            table.Invalidate();
        }

        private static string GetText(Vehicle vehicle, string column)
        {
            var terminal = vehicle.Terminal;
            var point = terminal == null ? null : terminal.LastPoint;
            var hasPoint = point != null && point.DateTime.Year > 1;
            switch (column)
            {
                case "name":
                    return vehicle.GosNumber;
                case "time":
                    return hasPoint ? point.DateTime.ToString("dd.MM.yyyy HH:mm:ss") : string.Empty;
                case "speed":
                    return hasPoint ? point.Speed.ToString("0", CultureInfo.InvariantCulture) : string.Empty;
                case "gps":
                    return hasPoint ? string.Format(CultureInfo.InvariantCulture, "{0:0.000000}, {1:0.000000}", point.Lat, point.Lon) : string.Empty;
                case "gprs":
                    return terminal != null && terminal.LastDateTime.Year > 1 ? terminal.LastDateTime.ToString("dd.MM.yyyy HH:mm:ss") : string.Empty;
                case "voltage":
                    return hasPoint ? point.PowerStateString : string.Empty;
                case "status":
                    return hasPoint ? (point.Speed > 0 ? "Движется" : "Стоит") : "Нет данных";
                case "place":
                case "address":
                    return hasPoint && IoC.Container.IsRegistered<IGisManager>()
                        ? IoC.Container.Resolve<IGisManager>().GetPointAddress(point.Lat, point.Lon, true)
                        : string.Empty;
                default:
                    return string.Empty;
            }
        }
    }
}
