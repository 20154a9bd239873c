/*
 * Holds a set of numeric values together with a list of ViasIntervalFormular records; the
 * properties have no logic or initializers, so ViasIntervals starts out null.
 */
using System.Collections.Generic;

namespace ZalbeNex.Reports.Fuel
{
    public class ViasFormular
    {
        public double N1 { get; set; }
        public double N2 { get; set; }
        public double K1 { get; set; }
        public double K2 { get; set; }
        public int I1 { get; set; }
        public int I2 { get; set; }
        public int L { get; set; }
        public double Dt { get; set; }
        public List<ViasIntervalFormular> ViasIntervals { get; set; }
        public int CountStop { get; set; }
        public int CountDrive { get; set; }
    }
}
