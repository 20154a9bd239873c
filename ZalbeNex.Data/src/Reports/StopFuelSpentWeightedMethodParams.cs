/*
 * The single precision parameter for the weighted method, edited through the same converter as the
 * other parameter classes.
 */
using ZalbeNex.Data.Reports;
using System.ComponentModel;

namespace ZalbeNex.Data.Reports {
    [TypeConverter(typeof(StopFuelSpentParamsConverter))]
    public class StopFuelSpentWeightedMethodParams : StopFuelSpentParams {
        [DisplayName("Точность мгновенных показаний ДУТ"), Description("Точность мгновенных показаний ДУТ")]
        public double Precision { get; set; }
    }
}
