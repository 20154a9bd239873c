/*
 * Checks that the TypeConverter obtained for StopFuelSpentRateParams turns fractional values into
 * text and back without loss while the current culture writes a comma as its decimal separator. It
 * also checks that the same converter reads text that was saved with a point as the separator.
 */
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using Xunit;
using ZalbeNex.Data.Reports;

namespace Data.Tests
{
    public class StopFuelSpentParamsTests
    {
        [Fact]
        public void FractionalParamsTurnedIntoTextUnderACommaCultureReadBackWhole()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Swapped for a culture whose decimal separator is a comma; the finally block restores
            // the old culture so later tests on this thread are unaffected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            try
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(StopFuelSpentRateParams));

                var rates = (StopFuelSpentRateParams)converter.ConvertFromString(converter.ConvertToString(
                    new StopFuelSpentRateParams { IdleRate = 1.5, WorkRate = 2.25, AdditionalFuel = 0.5 }));
                // The weighted-method params go through the converter that was obtained for the
                // rate params.
                var weighted = (StopFuelSpentWeightedMethodParams)converter.ConvertFromString(converter.ConvertToString(
                    new StopFuelSpentWeightedMethodParams { Precision = 0.5 }));
                // the text as it was written where the decimal separator is a point
                var saved = (StopFuelSpentRateParams)converter.ConvertFromString(
                    "Расход на холостом ходу: 1.5, Расход под нагрузкой: 2.25, Дополнительный потребитель: 0.5");

                Assert.Equal(new[] { 1.5, 2.25, 0.5 }, new[] { rates.IdleRate, rates.WorkRate, rates.AdditionalFuel });
                Assert.Equal(0.5, weighted.Precision);
                Assert.Equal(new[] { 1.5, 2.25, 0.5 }, new[] { saved.IdleRate, saved.WorkRate, saved.AdditionalFuel });
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
