/*
 * Holds a list of route points alongside bool and double lists, plus group, index, count and time
 * fields. The constructor starts every list empty rather than null. Clone is shallow through
 * MemberwiseClone, so a clone shares its list instances with the original. Adding to a list
 * through one object shows in both, while assigning a new list to one does not.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Reports.Fuel
{
    public class Formular : ICloneable
    {
        public Formular()
        {
            Points = new List<RoutePoint>();
            EngineArray = new List<bool>();
            Fuel = new List<double>();
            EngineFlag = new List<bool>();
        }


        public List<RoutePoint> Points { get; set; }
        public List<bool> EngineArray { get; set; }
        /// <summary>
        /// The point count, exposed as a double.
        /// </summary>
        public double Count { get { return Points.Count; } }
        public List<double> Fuel { get; set; }
        public List<bool> EngineFlag { get; set; }

        public double AvgFuel { get; set; }

        public double Tsr { get; set; }

        public int Group { get; set; }
        public int GroupCount { get; set; }

        public int IndF1 { get; set; }
        public int IndF2 { get; set; }

        public bool Zag2 { get; set; }

        public DateTime LeftTime
        {
            get;
            set;
        }

        public DateTime RightTime
        {
            get;
            set;
        }

        public int Zcount { get; set; }

        public int Zcount1 { get; set; }

        public int Propusk { get; set; }

        public int Index1 { get; set; }

        public int Index2 { get; set; }


        #region ICloneable Members

        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
