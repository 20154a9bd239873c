using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Data
{
    /// <summary>
    /// The geographic extent of nodes: the lowest and highest latitude and longitude. New borders
    /// are empty until nodes or other borders are included.
    /// </summary>
    public class Borders
    {
        private double _latMin = double.NaN, _latMax = double.NaN, _lonMin = double.NaN, _lonMax = double.NaN;

        public Borders()
        {
        }

        public Borders(List<Node> nodes)
        {
            foreach (var node in nodes)
            {
                include((double)node.Lat, (double)node.Lat, (double)node.Lon, (double)node.Lon);
            }
        }

        private bool IsEmpty
        {
            get { return double.IsNaN(_latMin); }
        }

        public Lat LatMin { get { return new Lat(_latMin); } }

        public Lat LatMax { get { return new Lat(_latMax); } }

        public Lon LonMin { get { return new Lon(_lonMin); } }

        public Lon LonMax { get { return new Lon(_lonMax); } }

        public Node Centre
        {
            get { return new Node(new Lat((_latMin + _latMax) / 2), new Lon((_lonMin + _lonMax) / 2)); }
        }

        /// <summary>
        /// Widens these borders to hold the given ones; empty borders change nothing.
        /// </summary>
        public void Include(Borders borders)
        {
            if (!borders.IsEmpty)
            {
                include(borders._latMin, borders._latMax, borders._lonMin, borders._lonMax);
            }
        }

        private void include(double latMin, double latMax, double lonMin, double lonMax)
        {
            bool empty = IsEmpty;
            _latMin = empty ? latMin : Math.Min(_latMin, latMin);
            _latMax = empty ? latMax : Math.Max(_latMax, latMax);
            _lonMin = empty ? lonMin : Math.Min(_lonMin, lonMin);
            _lonMax = empty ? lonMax : Math.Max(_lonMax, lonMax);
        }
    }
}
