using System.Collections.Generic;
using System.ComponentModel;
using ZalbeNex.Data.Reports;

namespace ZalbeNex.Data.Reports {
    class StopFuelSpentParamsConverter : TypeConverter {
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) {
            return true;
        }

        /// <summary>
        /// Rebuilds the parameters after a grid edit. The class is chosen from the value that
        /// context.PropertyDescriptor reads from context.Instance, which must be a
        /// StopFuelSpentType.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues) {
            StopFuelSpentType type = (StopFuelSpentType) context.PropertyDescriptor.GetValue(context.Instance);
            StopFuelSpentParams @params = null;
            switch (type) {
                case StopFuelSpentType.SpentRate:
                    @params = new StopFuelSpentRateParams();
                    break;
                case StopFuelSpentType.WeightedMethod:
                    @params = new StopFuelSpentWeightedMethodParams();
                    break;
                default:
                    @params = new StopFuelSpentParams();
                    break;
            }

            // Each key must name a public instance property of the chosen class; otherwise pi is
            // null and SetValue throws.
            foreach (var p in propertyValues.Keys) {
                var pi = @params.GetType().GetProperty((string) p, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                pi.SetValue(@params, propertyValues[p], null);
            }
            return @params;
        }
    }
    
}
