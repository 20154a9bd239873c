/*
 * Bundles a GPS speed, a GPS stage value and a time span with a PointType. The parameterless
 * constructor leaves the type at its enum default, and ToString prints all four values.
 */
using System;

namespace ZalbeNex.Data.Routes
{
    public class PointFormular
    {
        public double GpsSpeed { get; set; }

        public double GpsStage { get; set; }

        public TimeSpan Span { get; set; }

        public PointType PointType;

        public PointFormular() 
        { }

        public PointFormular(PointType type) 
        {
            PointType = type;
        }

        public override string ToString()
        {
            return String.Format("PointType: {0}, GpsSpeed: {1}, GpsStage: {2}, Span: {3}",
                                 PointType, GpsSpeed, GpsStage, Span);
        }
    }
}
