/*
 * Shows booleans as Да/Нет under ru-RU and as Yes/No under any other culture, and parses those
 * words back.
 */
using System.ComponentModel;
using System;
using System.Globalization;

namespace ZalbeNex.Data.Reports {
    class BooleanTypeConverter : BooleanConverter {

        public override object ConvertTo(ITypeDescriptorContext context,
           CultureInfo culture, object value, Type destType) {
            string res;
            // culture must be non-null, because its Name picks the words.
            if(culture.Name == "ru-RU"){
                res = "Нет";
            }else{
                res = "No";
            }
            if (culture.Name == "ru-RU") {
                if ((bool)value == true)
                    res = "Да";
            } else {
                if ((bool)value == true)
                    res = "Yes";
            }
            return res;
        }
        public override object ConvertFrom(ITypeDescriptorContext context,
           CultureInfo culture, object value) {

            // Yes is accepted under any culture but Да only under ru-RU, so Да with en-US gives
            // false; any other text also gives false.
            return ((culture.Name == "ru-RU" && ((string)value) == "Да" || (string)value == "Yes") ? true : false);
        }
    }

}
