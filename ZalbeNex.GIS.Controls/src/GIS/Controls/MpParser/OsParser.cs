/*
 * Loads an OSM XML file and turns each node that carries both an addr:housenumber tag and an
 * addr:street tag into a building. It then derives streets, settlements and an overall bounding
 * box from those buildings. ParseBuildings comes first, and the other three methods only read its
 * list. Here Cityidx holds the addr:city text, so settlements are named by that text and have no
 * Idx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.Globalization;

namespace ZalbeNex.GIS.Controls.MpParser
{
    /// <summary>
    /// Helper class to parse OSM files
    /// </summary>
    public class OsParser
    {
        /// <summary>
        /// Parse file for buildings
        /// </summary>
        /// <param name="fileName">Input file name</param>
        /// <returns>List of buildings</returns>
        public static List<Bulding> ParseBuildings(string fileName)  
        {
            var ret = new List<Bulding>();

            XDocument xdoc;
            using (var d = File.OpenRead(fileName))
            using (var r = new StreamReader(d))
            {
                // DTD processing is set to Ignore and the resolver to null, so DTDs and external
                // entities in the file are neither processed nor fetched.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                xdoc = XDocument.Load(XmlReader.Create(r, settings));
            }
            // Selects every tag element anywhere in the document whose k attribute is
            // addr:housenumber.
            var tags = xdoc.Root.Descendants("tag").Where(t => t.Attribute("k").Value =="addr:housenumber");
            
            foreach (var tag in tags) 
            { 
                var b = new Bulding();
                var parent = tag.Parent;
                // Only tags directly under node elements are used; housenumbers on other elements
                // are skipped.
                if (parent.Name == "node")
                {
                    // The OSM lat/lon use '.', which ParseDescription later parses with the
                    // invariant culture.
                    b.Lon = parent.Attribute("lon").Value;
                    b.Lat = parent.Attribute("lat").Value;
                    // Reads the node's first housenumber tag, which always exists because the
                    // current tag is one.
                    var a = parent.Descendants("tag").Where(t => t.Attribute("k").Value == "addr:housenumber").FirstOrDefault();
                    if (a != null)
                    {
                        b.Label = a.Attribute("v").Value;
                        b.Housenumber = a.Attribute("v").Value;
                        var st = parent.Descendants("tag").Where(t => t.Attribute("k").Value == "addr:street" ).FirstOrDefault();
                        // A building is kept only if the node also has addr:street. addr:city is
                        // optional, and when it is missing Cityidx stays "".
                        if (st != null)
                        {
                            b.Streetdesc = st.Attribute("v").Value;
                            var ct = parent.Descendants("tag").Where(t => t.Attribute("k").Value == "addr:city").FirstOrDefault();
                            if (ct != null)
                            {
                                b.Cityidx = ct.Attribute("v").Value;
                            }
                            ret.Add(b);
                        }
                    }
                }
            }
            
            return ret;
        }

        /// <summary>
        /// Get street list from buildings
        /// </summary>
        /// <param name="buildings">Input building</param>
        /// <returns>List of buildings</returns>
        public static List<Street> GetStreetsFromBuldings(List<Bulding> buildings)  // Ret streets list from buildings
        {
            // Same pairing as in MpParser: one street per distinct street text and Cityidx, in
            // first-seen order. An empty Cityidx falls back to Cityname, which ParseBuildings here
            // never sets, so such streets get City "".
            var ret = new List<Street>();

            foreach (var building in buildings)
            {
                var s = ret.Where(street => (street.Name == building.Streetdesc) && (street.City == building.Cityidx));

                if (s.Any()) continue;

                ret.Add(building.Cityidx == string.Empty ? 
                    new Street(building.Streetdesc, building.Cityname) : 
                    new Street(building.Streetdesc, building.Cityidx));
            }

            return ret;
        }

        /// <summary>
        /// Get settlement list from buildings
        /// </summary>
        /// <param name="buildings">Input building</param>
        /// <returns>List of settlements</returns>
        public static List<Settlement> GetSettlementsFromBuldings(List<Bulding> buildings)  // Ret settlements list from buildings
        {
            var ret = new List<Settlement>();

            foreach (var building in buildings)
            {
                // One settlement per distinct Cityidx text, named by it; buildings without
                // addr:city produce a single settlement with an empty name.
                var s = ret.Where(settlement => (settlement.Name == building.Cityidx));

                if (s.Any()) continue;

                ret.Add(new Settlement { Name = building.Cityidx });
            }

            return ret;
        }

        /// <summary>
        /// Parse workwit description for OSM
        /// </summary>
        /// <param name="buildings">Buildings list</param>
        /// <returns>Description</returns>
        public static Description ParseDescription(List<Bulding> buildings)
        {
            // Unlike the MpParser version, the box is returned in a new Description rather than
            // kept in static state. No building is skipped, so each must have a numeric Lat and
            // Lon, as ParseBuildings output does.
            var ret = new Description();

            double lon1 = 0.0;
            double lon2 = 0.0;
            double lat1 = 0.0;
            double lat2 = 0.0;

            if (buildings.Count > 0)
            {
                var lons = new List<double>();
                var lats = new List<double>();

                foreach (var b in buildings)
                {
                    lons.Add(Convert.ToDouble(b.Lon, CultureInfo.InvariantCulture));
                    lats.Add(Convert.ToDouble(b.Lat, CultureInfo.InvariantCulture));
                }
                lons.Sort();
                lats.Sort();
                lon1 = lons.First();
                lon2 = lons.Last();
                lat1 = lats.Last();
                lat2 = lats.First();
            }

            // The assignments match MpParser: DescLat1 gets the smallest latitude and DescLat2 the
            // largest, and an empty list gives "0" for all four.
            ret.DescLat1 = lat2.ToString();
            ret.DescLon1 = lon1.ToString();
            ret.DescLat2 = lat1.ToString();
            ret.DescLon2 = lon2.ToString();

            return ret;
        }
    }
}
