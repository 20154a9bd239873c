/*
 * Lets a property grid show a StopFuelSpent as one line of text and edit it back. ConvertTo writes
 * the minimum stop time after a fixed label. ConvertFrom reads the number after the first colon;
 * it updates the object the property currently holds when there is one and otherwise creates a new
 * StopFuelSpent.
 */
#region Using directives

using System.ComponentModel;
using System.Globalization;

#endregion

namespace ZalbeNex.Data.Reports
{
    public class StopFuelSpentConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            return destinationType == typeof(StopFuelSpent) ||
                   base.CanConvertTo(context, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
                                         System.Type destinationType)
        {
            if (destinationType == typeof(string) && value is StopFuelSpent)
            {
                var stopFuel = (StopFuelSpent)value;

                return $"Мин. время стоянки: {stopFuel.MinStopTime}";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    var s = (string)value;
                    // Everything after the first colon is parsed as the minimum stop time, and
                    // int.Parse accepts the space after the colon, so the text ConvertTo produces
                    // for 15 reads back as 15. Text without a colon falls through to the base
                    // converter.
                    int begin = s.IndexOf(':');
                    int end = s.Length;
                    if (begin != -1 && end != -1)
                    {
                        var min = s.Substring(begin + 1, end - begin - 1);
                        // MinStopTime is changed on the existing instance, which is returned
                        // instead of a replacement.
                        var current = context?.Instance != null
                                          ? context.PropertyDescriptor?.GetValue(context.Instance)
                                          : null;
                        if (current is StopFuelSpent)
                        {
                            var stopFuel = (StopFuelSpent)current;
                            stopFuel.MinStopTime = int.Parse(min);
                            return stopFuel;
                        }
                        return new StopFuelSpent { MinStopTime = int.Parse(min) };
                    }
                }
                catch
                {
                    // A non-numeric or out-of-range number after the colon surfaces as an
                    // ArgumentException naming the input text.
                    throw new System.ArgumentException(
                        $"Can not convert '{(string)value}' to type StopFuelSpent");
                }
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
