/*
 * Limits an integer property to a fixed drop-down list of choices in property editors.
 */
using System.ComponentModel;
using System.Collections.Generic;

namespace ZalbeNex.Data.Reports {
    class IntTypeConverter : Int32Converter {
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {
            return true;
        }

        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {
            // Exclusive means the editor offers only the listed values and does not allow free
            // typing.
            return true;
        }

        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
            // Builds 0 followed by the odd numbers 3 to 99, 50 values in all, rebuilt on every
            // call.
            List<int> vals = new List<int>();
            vals.Add(0);
            for (int i = 3; i < 100; i += 2) {
                vals.Add(i);
            }

            return new System.ComponentModel.TypeConverter.StandardValuesCollection(vals);
        }
    }
}
