/*
 * Parameters for the rate method of counting fuel at stops: the idle, under-load and
 * additional-consumer rates, labelled in Russian for the property grid and written as text by
 * StopFuelSpentParamsConverter.
 */
using ZalbeNex.Data.Reports;
using System.ComponentModel;

namespace ZalbeNex.Data.Reports {
    [TypeConverter(typeof(StopFuelSpentParamsConverter))]
    public class StopFuelSpentRateParams : StopFuelSpentParams {
        [DisplayName("Норма расхода на холостом ходу"), Description("Норма расхода на холостом ходу")]
        public double IdleRate { get; set; }
        [DisplayName("Норма расхода под нагрузкой"), Description("Норма расхода под нагрузкой")]
        public double WorkRate { get; set; }
        [DisplayName("Норма расхода дополнительного потребителя"), Description("Норма расхода дополнительного потребителя")]
        public double AdditionalFuel { get; set; }
    }
}
