/*
 * Holds one detected fuel event, a filling or a draining, with its volume, timing and measured
 * values; the Type string is a two-way label over EnumType.
 */
using System;

namespace ZalbeNex.Reports.Fuel
{
    ///<summary>
    ///Слив-Заправка
    ///</summary>
    public class Avozk
    {
        public DateTime BeginDateTime { get; set; }
        public bool IsValidByStopTimeLimit { get; set; }

        /// <summary>
        /// Public field that starts true on each new instance.
        /// </summary>
        public bool IsInInterval = true;

        public double Vtopliva { get; set; }
        public string Name { get; set; }

        public AvozkType EnumType { get; set; }

        public string Type
        {
            // Any EnumType other than Filling reads back as the draining label.
            get { return EnumType == AvozkType.Filling ? "Заправка" : "Слив"; }
            // Only the two exact Russian labels change EnumType; any other string, including null,
            // leaves it unchanged.
            set
            {
                if (value == "Заправка")
                {
                    EnumType = AvozkType.Filling;
                }
                if (value == "Слив")
                {
                    EnumType = AvozkType.Draining;
                }
            }
        }


        public double T { get; set; }
        public DateTime Dt { get; set; }
        public double Max { get; set; }
        public double Min { get; set; }
        public double Index1Otn { get; set; }
        public double Index1Abs { get; set; }

        public override string ToString()
        {
            return string.Format("{2}: begin == {0}, date == {1}", BeginDateTime, Dt, Type);
        }
    }
}
