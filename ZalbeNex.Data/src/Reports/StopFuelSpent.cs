/*
 * Settings for fuel spent at stops: the shortest stop counted, the calculation method and the
 * method's own parameters, with a factory that builds the parameter object for a given method.
 */
using ZalbeNex.Data.Reports;
using System;
using System.ComponentModel;

namespace ZalbeNex.Data.Reports {
    [TypeConverter(typeof(StopFuelSpentConverter))]
    public class StopFuelSpent {
        [DisplayName("Наименьшая длина стоянки"), Description("Наименьшая длина стоянки")]
        public int MinStopTime { get; set; }

        [DisplayName("Способ расчета расхода на стоянках"), Description("Способ расчета расхода на стоянках")]
        public StopFuelSpentType Type { get; set; }

        /// <summary>
        /// Nothing here keeps Params matched to Type; setting Type leaves Params as it was.
        /// </summary>
        [DisplayName("Параметры расчета расхода на стоянках"), Description("Параметры расчета расхода на стоянках")]
        public StopFuelSpentParams Params { get; set; }

        public override string ToString() {
            // Gives e.g. Test: 5 for MinStopTime 5.
            return String.Format("Test: {0}", MinStopTime);
        }
    }

    [TypeConverter(typeof(StopFuelSpentParamsConverter))]
    public class StopFuelSpentParams {
        /// <summary>
        /// Methods other than SpentRate and WeightedMethod get the base class, which has no
        /// parameters of its own.
        /// </summary>
        public static StopFuelSpentParams GetParamsForType(StopFuelSpentType type) {
            switch (type) {
                case StopFuelSpentType.SpentRate:
                    return new StopFuelSpentRateParams();
                case StopFuelSpentType.WeightedMethod:
                    return new StopFuelSpentWeightedMethodParams();
                default:
                    return new StopFuelSpentParams();
            }
        }
    }
}
