using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Objects
{
    /// <summary>
    /// Объект данных для отображения в отчете "Движения и стоянки"
    /// </summary>
    public class MoviesAndStopsReportObject : ReportBaseObject
    {
        /// <summary>
        /// Информация о данных
        /// </summary>
        public List<VehicleReportObject> VehicleReportObjects { get; set; }

        /// <summary>
        /// Выводить ли в отчете информацию о переходах через границу суток
        /// </summary>
        [XmlAttribute]
        public bool ShowDayTotals { get; set; }

        /// <summary>
        /// Показывает, выводить подробные данные об отрезках движения и стоян
        /// </summary>
        public bool IsShowShift { get; set; }

        /// <summary>
        /// The list starts empty so the lookups below return null rather than throw.
        /// </summary>
        public MoviesAndStopsReportObject()
        {
            VehicleReportObjects = new List<VehicleReportObject>();
        }

        /// <summary>
        /// Returns the periods of the first vehicle with this id, or null when no vehicle matches;
        /// callers must check for null.
        /// </summary>
        public RoutePeriodCollection GetRoutePeriods(int vehicleId)
        {
            var vehicleReportObj =
                VehicleReportObjects.Where( o => o.VehicleId == vehicleId )
                                    .FirstOrDefault();

            if ( vehicleReportObj != null )
            {
                return vehicleReportObj.GetRoutePeriods();
            }

            return null;
        }

        /// <summary>
        /// Looks up a period by its through number. Returns null both for an unknown vehicle and
        /// for an unknown number, so the two cases look the same to callers.
        /// </summary>
        public RoutePeriodBase GetRoutePeriod(int vehicleId, int num)
        {
            var vehicleReportObj =
                VehicleReportObjects.Where( o => o.VehicleId == vehicleId )
                                    .FirstOrDefault();

            if (vehicleReportObj != null)
            {
                var periods = vehicleReportObj.GetRoutePeriods();
                // FirstOrDefault keeps only the first period if several share a number.
                return periods.Where( o => o.NumberThrough == num).FirstOrDefault();
            }

            return null;
        }
    }
}
