/*
 * Lets a property grid expand, rebuild and edit the fuel-at-stop parameters as a single line of
 * text. ConvertTo writes each parameter class as labelled numbers or as a fixed no-parameters
 * text, and ConvertFrom reads that text back, choosing the class from the punctuation it finds.
 * CreateInstance rebuilds an object from the edited sub-property values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using ZalbeNex.Data.Reports;

namespace ZalbeNex.Data.Reports {
    public class StopFuelSpentParamsConverter : ExpandableObjectConverter {
        /// <summary>
        /// Returning true makes the grid call CreateInstance to rebuild the object whenever a
        /// sub-property changes.
        /// </summary>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) {
            return true;
        }

        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues) {
            // This switch repeats the mapping in StopFuelSpentParams.GetParamsForType, so the two
            // must stay in step.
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

            foreach (var p in propertyValues.Keys) {
                // Each edited value is set on the public instance property of the same name; a key
                // with no such property makes GetProperty return null, and the SetValue call then
                // throws.
                var pi = @params.GetType().GetProperty((string) p, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                pi.SetValue(@params, propertyValues[p], null);
            }
            return @params;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            return destinationType == typeof(StopFuelSpentParams) ||
                   base.CanConvertTo(context, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
                                         System.Type destinationType)
        {
            if (destinationType == typeof(string) && value is StopFuelSpentParams)
            {
                // Subclasses are tested before the fallback, because every subclass is also a
                // StopFuelSpentParams.
                if (value is StopFuelSpentRateParams)
                {
                    var spentRateParams = (StopFuelSpentRateParams)value;

                    // ConvertFrom splits this text on commas and colons, so the labels must keep
                    // one colon each and no commas of their own, and the numbers are written with
                    // the invariant culture's decimal point.
                    return
                        System.FormattableString.Invariant($"Расход на холостом ходу: {spentRateParams.IdleRate}, Расход под нагрузкой: {spentRateParams.WorkRate}, Дополнительный потребитель: {spentRateParams.AdditionalFuel}");
                }
                else if (value is StopFuelSpentWeightedMethodParams)
                {
                    var spentWeightParams = (StopFuelSpentWeightedMethodParams)value;

                    // One colon and no comma: ConvertFrom relies on the missing comma to pick this
                    // class.
                    return System.FormattableString.Invariant($"Точность измерений ДУТ: {spentWeightParams.Precision}");
                }
                else
                {
                    // Must match the text that ConvertFrom tests first.
                    return "Нет дополнительных параметров";
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // The fixed text for the base class is recognised before any parsing.
                if ((string)value == "Нет дополнительных параметров")
                {
                    return new StopFuelSpentParams();
                }

                try
                {
                    var s = (string)value;
                    // A colon with a comma after it means three rate values, a colon without any
                    // comma means one precision value, and no colon at all skips to the base
                    // converter.
                    int indexBegin = s.IndexOf(':');
                    int indexEnd = s.IndexOf(',');

                    if (indexBegin != -1)
                    {
                        if (indexEnd != -1)
                        {
                            // Worked example with the labels shortened to A, B and C: the text A:
                            // 1.5, B: 3, C: 0.25 gives idle " 1.5" between the first colon and
                            // comma, work " 3" between the next colon and comma, and additional "
                            // 0.25" after the last colon; double.Parse accepts the leading spaces.
                            var idleRate = s.Substring(indexBegin + 1, indexEnd - indexBegin - 1);
                            indexBegin = s.IndexOf(':', indexEnd + 1);
                            indexEnd = s.IndexOf(',', indexEnd + 1);
                            var workRate = s.Substring(indexBegin + 1, indexEnd - indexBegin - 1);
                            indexBegin = s.IndexOf(':', indexEnd + 1);
                            // Everything after the third colon is taken, so any extra text there
                            // makes the parse fail.
                            var additionalFuel = s.Substring(indexBegin + 1);
                            return new StopFuelSpentRateParams
                            {
                                IdleRate = double.Parse(idleRate, CultureInfo.InvariantCulture),
                                WorkRate = double.Parse(workRate, CultureInfo.InvariantCulture),
                                AdditionalFuel = double.Parse(additionalFuel, CultureInfo.InvariantCulture)
                            };
                        }
                        else
                        {
                            // A comma decimal such as 1,5 sends the text down the rate branch
                            // instead, where the missing second colon makes Substring throw and
                            // the ArgumentException below is raised.
                            var s1 = s.Substring(indexBegin + 1);
                            return new StopFuelSpentWeightedMethodParams
                            {
                                Precision = double.Parse(s1, CultureInfo.InvariantCulture)
                            };
                        }
                    }
                }
                catch
                {
                    // Any parsing or substring failure becomes one ArgumentException that carries
                    // the text.
                    throw new System.ArgumentException(
                        $"Can not convert '{(string)value}' to type StopFuelSpentParams");
                }
            }

            // Non-string values, and strings without a colon, go to the base converter.
            return base.ConvertFrom(context, culture, value);
        }
    
    }
    
}
