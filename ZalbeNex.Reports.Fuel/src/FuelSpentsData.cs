/*
 * Accumulates fuel spending by DataType and derives statistics from the totals. AddData and
 * AddNormsData add a sample to the first FuelSpentDataInfo entry of the matching type and do
 * nothing if no entry matches. AddData may also reject negative FactSpent corrections. CalcStats
 * turns the accumulated Duration and FactSpent, together with a preset AvgNormSpent, into rates.
 * MoveFuelSpentData computes those rates per 100 units of Stage instead of per unit of Duration.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZalbeNex.Reports.Fuel
{
    public static class FuelSpentInfoExtensions
    {
        /// <summary>
        /// Duration is always added. A negative FactSpent is applied only if the new total is not
        /// negative and the old total is under 1.5 times the new one. From 10, adding -2 gives 8
        /// (ratio 1.25, applied), while adding -4 gives 6 (ratio 1.67, skipped). A drop to exactly
        /// 0 is skipped because the ratio is infinite.
        /// </summary>
        public static void AddData(this List<FuelSpentDataInfo> info, FuelSpentBase spentData, DataType type)
        {
            foreach (var spentDataInfo in info)
            {
                if (spentDataInfo.DataType == type)
                {
                    spentDataInfo.Data.Duration += spentData.Duration;
                    bool shouldAdd = true;
                    var newFactSpent = spentDataInfo.Data.FactSpent + spentData.FactSpent;
                    if (spentData.FactSpent < 0)
                        shouldAdd = newFactSpent >= 0 && spentDataInfo.Data.FactSpent / newFactSpent < 1.5;
                    if (shouldAdd)
                        spentDataInfo.Data.FactSpent = newFactSpent;

                    return;
                }
            }
        }

        /// <summary>
        /// Unlike AddData, this adds FactSpent unconditionally, negative values included.
        /// </summary>
        public static void AddNormsData(this List<FuelSpentDataInfo> info, FuelSpentBase spentData, DataType type)
        {
            foreach (var spentDataInfo in info)
            {
                if (spentDataInfo.DataType == type)
                {
                    spentDataInfo.Data.Duration += spentData.Duration;
                    spentDataInfo.Data.FactSpent += spentData.FactSpent;
                    return;
                }
            }
        }

        /// <summary>
        /// With more than five values, this averages the four at indices Count-1 down to Count-4;
        /// seven values average indices 6, 5, 4 and 3. Otherwise it returns the last value, or 0
        /// for an empty list.
        /// </summary>
        public static double LastNorm(this List<double> fuelValues)
        {
            if (fuelValues.Count > 5)
            {
                var list = new List<double>();
                for (int i = fuelValues.Count - 1; i > fuelValues.Count - 5; i--)
                {
                    list.Add(fuelValues[i]);
                }
                return list.Average();
            }
            return fuelValues.LastOrDefault();
        }

        /// <summary>
        /// Same rule from the front: the average of the first four values when there are more than
        /// five, otherwise the first value or 0.
        /// </summary>
        public static double FirstNorm(this List<double> fuelValues)
        {
            if (fuelValues.Count > 5)
            {
                var list = new List<double>();
                for (int i = 0; i < 4; i++)
                {
                    list.Add(fuelValues[i]);
                }
                return list.Average();
            }
            return fuelValues.FirstOrDefault();
        }
    }

    public class FuelSpentBase
    {
        public double Duration { get; set; }

        public double FactSpent { get; set; }

        /// <summary>
        /// Each operator returns a new plain FuelSpentBase in which only FactSpent changes and
        /// Duration is copied; the operand itself is not modified.
        /// </summary>
        public static FuelSpentBase operator +(FuelSpentBase f, double d)
        {
            return new FuelSpentBase { FactSpent = f.FactSpent + d, Duration = f.Duration };
        }

        public static FuelSpentBase operator +(double d, FuelSpentBase f)
        {
            return new FuelSpentBase { FactSpent = f.FactSpent + d, Duration = f.Duration };
        }

        public static FuelSpentBase operator *(double d, FuelSpentBase f)
        {
            return new FuelSpentBase { FactSpent = f.FactSpent * d, Duration = f.Duration };
        }

        public static FuelSpentBase operator *(FuelSpentBase f, double d)
        {
            return new FuelSpentBase { FactSpent = f.FactSpent * d, Duration = f.Duration };
        }
    }


    public class FuelSpentData : FuelSpentBase
    {
        public double DurationPercent { get; set; }

        public double NormSpent { get; set; }
        public double AvgFactSpent { get; set; }

        public double AvgNormSpent { get; set; }

        public FuelSpentData()
        {
            Duration = 0;
        }

        public virtual void CalcStats(double totalDurationHours)
        {
            CalcStats(totalDurationHours, true);
        }

        /// <summary>
        /// AvgNormSpent must be set before this call. NormSpent is AvgNormSpent times Duration, and
        /// AvgFactSpent is FactSpent per unit of Duration. DurationPercent is a fraction, not a
        /// percentage: Duration 2 out of 8 gives 0.25. A zero divisor yields 0.
        /// </summary>
        protected void CalcStats(double totalDurationHours, bool calcAvgSpent)
        {
            var avgNormSpent = AvgNormSpent;
            if (calcAvgSpent)
            {
                NormSpent = avgNormSpent * Duration;
                AvgFactSpent = Duration == 0 ? 0 : FactSpent / Duration;
            }
            DurationPercent = totalDurationHours == 0 ? 0 : Duration / totalDurationHours;
        }
    }

    public class MoveFuelSpentData : FuelSpentData
    {
        public double Stage { get; set; }

        /// <summary>
        /// Uses Stage instead of Duration for the rates. FactSpent 30 over Stage 200 gives an
        /// AvgFactSpent of 15 per 100, and NormSpent is AvgNormSpent scaled by Stage/100.
        /// </summary>
        public override void CalcStats(double totalDurationHours)
        {
            CalcStats(totalDurationHours, false);
            AvgFactSpent = Stage == 0 ? 0 : 100 * FactSpent / Stage;
            NormSpent = Stage * AvgNormSpent / 100;
        }
    }

    public class FuelSpentDataInfo
    {
        public DataType DataType { get; set; }

        public FuelSpentData Data { get; set; }
    }
}
