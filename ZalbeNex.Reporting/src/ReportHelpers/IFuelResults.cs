/*
 * Declares a settable fuel summary: a list of filling records, plus double volumes covering start
 * and end, extremes, filling totals and fuel spent.
 */
using System;
using System.Collections.Generic;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public interface IFuelResults
    {
        List<Objects.FuelFillingFormular> FuelFillings { get; set; }

        Double BeginVolume { get; set; }

        Double EndVolume { get; set; }

        Double MinVolume { get; set; }

        Double MaxVolume { get; set; }

        Double FillingsUpVolume { get; set; }

        Double FillingsDownVolume { get; set; }

        Double FuelSpent { get; set; }
    }
}
