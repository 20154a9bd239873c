namespace ZalbeNex.Reporting.Builders
{
    using ZalbeNex.Reporting.Objects;

    /// <summary>
    /// Folds the additional tank's results into the main results in place, so the returned object
    /// is the same one passed as current.
    /// </summary>
    internal static class FuelReportResultsAggregator
    {
        internal static FuelReportResults Aggregate(
            this FuelReportResults current, FuelReportResults additionalResults)
        {
            FuelReportResults result = current;

            if (additionalResults != null)
            {
                current.FuelSpent += additionalResults.FuelSpent;
                current.FillingsUpVolume += additionalResults.FillingsUpVolume;
                current.FillingsDownVolume += additionalResults.FillingsDownVolume;

                if (additionalResults.Totals != null)
                {
                    current.Totals.TotalFillings += additionalResults.Totals.TotalFillings;
                    current.Totals.TotalDrainigs += additionalResults.Totals.TotalDrainigs;
                    // The additional tank's work spent is added to the main no-fix spent, or
                    // stands for it when the main report has none. This requires the main
                    // Totals to be non-null.
                    if (current.Totals.NoGpsSpent == null)
                    {
                        current.Totals.NoGpsSpent = additionalResults.Totals.WorkSpent;
                    }
                    else
                    {
                        current.Totals.NoGpsSpent.FactSpent += additionalResults.Totals.WorkSpent.FactSpent;
                    }
                }
            }

            return result;
        }
    }
}
