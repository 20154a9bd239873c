/*
 * A plain record of indices, measured values and flag data, with no logic besides Clone.
 */
using System;

namespace ZalbeNex.Reports.Fuel
{
    public class Pozk : ICloneable
    {
        public int Index1 { get; set; }
        public int Index2 { get; set; }
        public double S { get; set; }
        public double Hmax { get; set; }
        public double Hcp { get; set; }
        public double PrPrh { get; set; }
        public double PrPrS { get; set; }

        public double Hmax05 { get; set; }

        public double Hmax09 { get; set; }

        public double Hmax09Koord { get; set; }

        public int Count05 { get; set; }

        public double T { get; set; }

        public double Lmax { get; set; }

        public double PrL { get; set; }

        public double Lsr { get; set; }

        public double Lsrotn { get; set; }

        public double LsrotnAn { get; set; }

        public int Count { get; set; }
        public int Koridor { get; set; }


        public double L { get; set; }


        public double[] Flag { get; set; }

        public double FlagR { get; set; }

        public double LslPseg1NormRkr { get; set; }
        public double LslPseg2NormRkr { get; set; }
        public double LslPseg3NormRkr { get; set; }
        public double LslPseg4NormRkr { get; set; }
        public int[] FlagsKlp2 { get; set; }

        /// <summary>
        /// This is a shallow copy through MemberwiseClone, so the Flag and FlagsKlp2 arrays are
        /// shared with the original. Writing an element through either object changes both.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
