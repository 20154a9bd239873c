/*
 * Converts dash type names from the pen table into DashType values, and DashType values into WPF
 * dash arrays. PenDescTable uses GetDashType while loading. CreateDashArray builds a new
 * DoubleCollection on each call, or returns null for SOLID, meaning no dash pattern.
 */
using System;
using System.Windows.Media;

namespace MapDataDescription.Types
{
    public class Dashes
    {
        public static DoubleCollection CreateDashArray(DashType type)
        {
            switch(type)
            {
                case DashType.SOLID: return solid;
                case DashType.DASH: return dash;
                case DashType.DOT: return dot;
                case DashType.DASHDOT: return dashdot;
                case DashType.DASHDOTDOT: return dashdotdot;
            }
            // Reached only for a DashType value outside the five cases, such as an integer cast to
            // the enum.
            throw new Exception("Unknonw DashType!");
        }

        public static DashType GetDashType(string dashTypeName)
        {
            // Matching is case-sensitive: "dash" throws, and PenDescTable then rejects the pen
            // block.
            switch(dashTypeName)
            {
                case "SOLID": return DashType.SOLID;
                case "DASH": return DashType.DASH;
                case "DOT": return DashType.DOT;
                case "DASHDOT": return DashType.DASHDOT;
                case "DASHDOTDOT": return DashType.DASHDOTDOT;
            }
            throw new Exception("Unknonw name of DashType!");
        }

        private static DoubleCollection dash
        {
            get
            {
                // WPF measures dash entries in stroke thicknesses, so {4, 4} at thickness 2 draws
                // 8-unit dashes with 8-unit gaps.
                return new DoubleCollection { 4, 4 };
            }
        }

        private static DoubleCollection dashdot
        {
            get
            {
                return new DoubleCollection { 4, 2, 2, 2 };
            }
        }

        private static DoubleCollection dashdotdot
        {
            get
            {
                return new DoubleCollection { 4, 2, 2, 2, 2, 2 };
            }
        }

        private static DoubleCollection dot
        {
            get
            {
                return new DoubleCollection { 2, 4 };
            }
        }

        private static DoubleCollection solid
        {
            get
            {
                return null;
            }
        }
    }
}
