/*
 * Selects the x-axis value kind: Double as 0, DateTime as 1.
 */
using System;

namespace ZalbeNex.Reports.Fuel
{
    public enum XAxisType
    {
        Double = 0,
        DateTime = 1
    }
}
