/*
 * A property bag with no logic. Many values have a companion whose name adds an F prefix, such as
 * Sozk and Fozk, Lsrotn and FLsrotn, PrPrh and FPrPrh, PrL and FprL, and Nh05 and FNh05. These
 * companions are int, while those of the four LslPseg NormRkr values are strings.
 */
using System;

namespace ZalbeNex.Reports.Fuel
{
    public class OzkFormular
    {
        public string Aozk { get; set; }

        public int F { get; set; }

        public int Totn { get; set; }

        public DateTime DateTime { get; set; }

        public string StopSelection { get; set; }

        public bool IsSelected { get; set; }

        public double Vt { get; set; }

        public double DeltaVt { get; set; }

        public int Itn { get; set; }

        public int Itk { get; set; }

        public double Sozk { get; set; }

        public int Fozk { get; set; }

        public double LsrotnAn { get; set; }

        public int FLsrotnAn { get; set; }

        public double Lsrotn { get; set; }

        public int FLsrotn { get; set; }

        public double PrPrh { get; set; }

        public int FPrPrh { get; set; }

        public double PrL { get; set; }

        public int FprL { get; set; }

        public int Nh05 { get; set; }

        public int FNh05 { get; set; }

        public double LslPseg1NormRkr { get; set; }

        public double LslPseg2NormRkr { get; set; }

        /// <summary>
        /// Unlike the int companions above, these F companions are strings.
        /// </summary>
        public string FLslPseg1NormRkr { get; set; }

        public string FLslPseg2NormRkr { get; set; }

        public double LslPseg3NormRkr { get; set; }

        public string FLslPseg3NormRkr { get; set; }

        public double LslPseg4NormRkr { get; set; }

        public string FLslPseg4NormRkr { get; set; }

        public string FprL2 { get; set; }

    }
}
