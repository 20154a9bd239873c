/*
 * Extension methods that convert a double between degrees and radians; GisHelper.GetPoint uses
 * both directions.
 */
using System;

namespace ZalbeNex.Data
{
    public static class DegreesToRadConverter
    {

        public static double ToRad(this double d)
        {
            return (d * Math.PI / (180.0));
        }

        public static double ToDeg(this double r)
        {
            return (r * 180.0 / Math.PI);
        }
    }


}
