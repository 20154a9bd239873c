/*
 * Reads text made of bracketed sections, turning [Cities] entries into settlements and
 * [RGN…]/[PO…] sections into buildings, then derives streets, attaches buildings to settlements
 * and computes bounding boxes, with all coordinates kept as strings. The methods depend on call
 * order. ParseCity runs first, so that ParseBuldings can resolve CityIdx values against settlement
 * Idx values. PutBuildingToSettlement then matches each building's Cityidx, which holds a resolved
 * settlement name, against settlement names and calls CalcBounds. ParseCityPoi only fills boxes
 * that CalcBounds left as all "0", so it has to run after that step. ParseDescription writes an
 * overall box into the static Desc properties, which every caller shares.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZalbeNex.GIS.Controls.MpParser
{
    /// <summary>
    /// Helper class to parse mp files
    /// </summary>
    internal static class MpParser
    {
        /// <summary>
        /// Desc bound lat 1
        /// </summary>
        public static String DescLat1 { get; private set; }

        /// <summary>
        /// Desc bound lat 2
        /// </summary>
        public static String DescLat2 { get; private set; }

        /// <summary>
        /// Desc bound lon 1
        /// </summary>
        public static String DescLon1 { get; private set; }

        /// <summary>
        /// Desc bound lon 2
        /// </summary>
        public static String DescLon2 { get; private set; }

        /// <summary>
        /// Parse city sectionm from input string
        /// </summary>
        /// <param name="text">Input string</param>
        /// <returns>List of settlements</returns>
        public static List<Settlement> ParseCity(string text)
        {
            var ret = new List<Settlement>();

            // Each match runs from a [Cities] tag to the next [END-Cities] with no ']' in between,
            // so a file with several such blocks yields several matches whose entries are appended
            // in file order.
            MatchCollection matches = Regex.Matches(text, @"\[Cities\][^\]]*\[END-Cities\]");
            foreach (Match match in matches)
            {
                var substr = match.ToString();
                // Splitting on '\n' and then stripping '\r' handles both Unix and Windows line
                // ends.
                var lines = substr.Split('\n');

                // Every line with a '=' whose key contains "City" becomes a settlement: for
                // "City3=Northfield" the key without "City" gives Idx "3" and the Name is
                // "Northfield". Only the text between the first and any second '=' is kept as the
                // name.
                var data = lines.Select(line => line.Replace("\r", "")) // Replace windows returns
                            .Where(temp => temp.Contains("=")) // Skip lines without value
                            .Select(temp => temp.Split('=')) // Split line parts
                            .Where(parts => parts[0].Contains("City")) // Search desired parameter
                            .Select(parts => new Settlement { Name = parts[1], Idx = parts[0].Replace("City","") });// Create new settlemant and init it
                ret.AddRange(data);
            }

            // Settlements returned here have empty bound strings until CalcBounds or ParseCityPoi
            // writes them.
            return ret;
        }

        /// <summary>
        /// Parse buildings
        /// </summary>
        /// <param name="text">Source string</param>
        /// <param name="settlements">Reference to list of settlements</param>
        /// <returns>List of buildings</returns>
        public static List<Bulding> ParseBuldings(string text, ref List<Settlement> settlements)
        {
            var ret = new List<Bulding>();

            // A match starts at a tag beginning [RGN or [PO and continues through a body
            // containing no '[' that mentions HouseNumber or Label. It ends at a tag beginning
            // [EN, so sections with neither key are never read.
            MatchCollection matches = Regex.Matches(text, @"\[(RGN|PO).*\][^\]][^\[]*(HouseNumber|Label)[^\[]*\[EN.*\]");
            foreach (Match match in matches)
            {
                var substr = match.ToString();
                var lines = substr.Split('\n');

                // A fresh building per section: its fields start as "", so keys absent from the
                // section leave them empty rather than null.
                var bulding = new Bulding();

                // Each line is split on every '=', so parts[0] is the key and parts[1] the text up
                // to any second '='. Later lines overwrite earlier ones for the same field, so key
                // order within a section decides the result.
                foreach (var parts in lines.Select(line => line.Replace("\r", "")).Select(newline => newline.Split('=')))
                {
                    if (parts[0] == "HouseNumber")
                    {
                        if (parts.Length > 1)
                        {
                            // Goes through the Housenumber setter, so "Main St,12" stores "12" as
                            // the number and "Main St" as Streetdesc.
                            bulding.Housenumber = parts[1];
                        }
                    }
                    else if (parts[0] == "Label")
                    {
                        if (parts.Length > 1)
                        {
                            // Label feeds both fields. Through the setter's comma split, a label
                            // "Oak Lane,7" also sets Streetdesc to "Oak Lane", which a later
                            // StreetDesc line would overwrite.
                            bulding.Label = parts[1];
                            bulding.Housenumber = parts[1];
                        }
                    }
                    else if (parts[0] == "StreetDesc")
                    {
                        if (parts.Length > 1)
                        {
                            bulding.Streetdesc = parts[1];
                        }
                    }
                    else if (parts[0] == "CityIdx")
                    {
                        // CityIdx is resolved to a name rather than kept as an index. The
                        // settlement with the same Idx supplies its Name, the last one winning
                        // when several share it, and an unknown index leaves Cityidx as "".
                        // PutBuildingToSettlement relies on this by comparing Cityidx with
                        // settlement names.
                        var ii = settlements.Where(settlement => settlement.Idx == parts[1]);
                        var t = "";
                        if (ii.Count() != 0)
                        {
                            t = ii.Last().Name;
                        }
                        bulding.Cityidx = t;
                    }
                    else if (parts[0] == "Data0")
                    {
                        // Coordinates arrive as "(lat,lon)": "(52.10,104.30)" becomes Lat "52.10"
                        // and Lon "104.30". Only the first pair is read, since any later pairs
                        // land in cor[2] onward.
                        var s = parts[1];
                        var cor = s.Split(',');
                        bulding.Lat = cor[0].Replace("(", "").Replace(")", "");
                        bulding.Lon = cor[1].Replace("(", "").Replace(")", "");
                    }
                    else if (parts[0] == "Origin0")
                    {
                        // Origin0 fills the same fields as Data0, so whichever of the two comes
                        // later in the section wins.
                        var s = parts[1];
                        var cor = s.Split(',');
                        bulding.Lat = cor[0].Replace("(", "").Replace(")", "");
                        bulding.Lon = cor[1].Replace("(", "").Replace(")", "");
                    }
                    else if (parts[0] == "CityName")
                    {
                        // A city given only by name is added to the caller's list as a settlement
                        // with an empty Idx when no settlement has that name yet. The list is
                        // changed in place, so it grows as buildings are read.
                        var temp = parts[1];
                        bulding.Cityname = temp;
                        var city = settlements.Where(settlement => settlement.Name == temp);
                        if (city.Count() == 0)
                        {
                            var ss = new Settlement {Name = temp};
                            settlements.Add(ss);
                        } 
                    }
                }

                // Buildings with an empty number, or whose number is "-", are dropped; any other
                // is kept even without coordinates or a street.
                if (bulding.Housenumber != string.Empty && bulding.Housenumber != "-")
                {
                    ret.Add(bulding);
                }
            }
            return ret;
        }

        /// <summary>
        /// Parse buildings for ulan-ude
        /// </summary>
        /// <param name="text">Source string</param>
        /// <param name="settlements">Reference to list of settlements</param>
        /// <returns>List of buildings</returns>
        public static List<Bulding> ParseBuldingsUlan(string text, ref List<Settlement> settlements)
        {
            // Differs from ParseBuldings in three ways: matched sections must contain Label, each
            // known key takes parts[1] directly, and every matched section is returned with no
            // filter on the house number.
            var ret = new List<Bulding>();

            // This variant requires Label.
            MatchCollection matches = Regex.Matches(text, @"\[(RGN|PO).*\][^\]][^\[]*Label[^\[]*\[EN.*\]");
            foreach (Match match in matches)
            {
                var substr = match.ToString();
                var lines = substr.Split('\n');

                var bulding = new Bulding();

                foreach (var parts in lines.Select(line => line.Replace("\r", "")).Select(newline => newline.Split('=')))
                {
                    if (parts[0] == "HouseNumber")
                    {
                        bulding.Housenumber = parts[1];
                    }
                    else if (parts[0] == "Label")
                    {
                        bulding.Label = parts[1];
                        bulding.Housenumber = parts[1];
                        // A long number is cut: a 150-character label leaves its first 99
                        // characters. The check sees the value after the setter's comma split, so
                        // only the number part is measured.
                        if (bulding.Housenumber.Length > 100)
                        {
                            bulding.Housenumber = bulding.Housenumber.Substring(0, 99);
                        }
                    }
                    else if (parts[0] == "StreetDesc")
                    {
                        bulding.Streetdesc = parts[1];
                    }
                    else if (parts[0] == "CityIdx")
                    {
                        var ii = settlements.Where(settlement => settlement.Idx == parts[1]);
                        var t = "";
                        if (ii.Count() != 0)
                        {
                            t = ii.Last().Name;
                        }
                        bulding.Cityidx = t;
                    }
                    else if (parts[0] == "Data0")
                    {
                        var s = parts[1];
                        var cor = s.Split(',');
                        bulding.Lat = cor[0].Replace("(", "").Replace(")", "");
                        bulding.Lon = cor[1].Replace("(", "").Replace(")", "");
                    }
                    else if (parts[0] == "Origin0")
                    {
                        var s = parts[1];
                        var cor = s.Split(',');
                        bulding.Lat = cor[0].Replace("(", "").Replace(")", "");
                        bulding.Lon = cor[1].Replace("(", "").Replace(")", "");
                    }
                    else if (parts[0] == "CityName")
                    {
                        var temp = parts[1];
                        bulding.Cityname = temp;
                        var city = settlements.Where(settlement => settlement.Name == temp);
                        if (city.Count() == 0)
                        {
                            var ss = new Settlement {Name = temp};
                            settlements.Add(ss);
                        } 
                    }
                }

                ret.Add(bulding);
            }
            return ret;
        }

        /// <summary>
        /// Get streets from settlements
        /// </summary>
        /// <param name="buildings">Input string for parse</param>
        /// <returns>List of streets</returns>
        public static List<Street> GetStreetsFromBuldings(List<Bulding> buildings)
        {
            var ret = new List<Street>();

            foreach (var building in buildings)
            {
                // Streets are deduplicated by the pair of street text and Cityidx, using a linear
                // scan of the list built so far. The first building for each pair fixes the order,
                // and the cost grows with the square of the building count.
                var s = ret.Where(street => (street.Name == building.Streetdesc) && (street.City == building.Cityidx));

                if (s.Any()) continue;

                // When the building has no resolved city index, its CityName text becomes the
                // street's City instead.
                ret.Add(building.Cityidx == string.Empty ? 
                    new Street(building.Streetdesc, building.Cityname) : 
                    new Street(building.Streetdesc, building.Cityidx));
            }

            return ret;
        }

        /// <summary>
        /// Drop bad symbols from string
        /// </summary>
        /// <param name="text">Input string</param>
        /// <returns>Input string with replaces</returns>
        public static string DropBadSymbols(string text)
        {
            // The pattern starts at "~[", needs an 'x' and a later ']' on the same line, and runs
            // to that line's '\n', since '.' does not cross newlines. The whole rest of the line,
            // including any '\r' and the break, becomes one "\r\n"; a final line without '\n' is
            // not matched.
            var regex = new Regex(@"~\[.*x.*].*\n");
            return regex.Replace(text, "\r\n");
        }

        /// <summary>
        /// Put building to settlement
        /// </summary>
        /// <param name="settlements">List of settlements</param>
        /// <param name="buildings">List of buildings</param>
        public static void PutBuildingToSettlement(List<Settlement> settlements,List<Bulding> buildings)
        {
            foreach (var settlement in settlements)
            {
                // Buildings are matched by their Cityidx against the settlement's Name, which
                // works because ParseBuldings stores resolved names there. A building matching no
                // name is attached nowhere, and buildings are appended without clearing the list
                // first.
                var b = buildings.Where(building => building.Cityidx == settlement.Name);
                foreach (var bulding in b)
                {
                    settlement.Buildings.Add(bulding);
                }
                // Bounds are recomputed for every settlement. One with no coordinates among its
                // buildings ends up with all six bound strings set to "0".
                settlement.CalcBounds();
            }
        }

        /// <summary>
        /// Parse mp workfile description
        /// </summary>
        /// <param name="buildings">List of buildings</param>
        public static void ParseDescription(List<Bulding> buildings)
        {
            // Nothing is returned: the box goes to the static Desc properties, so each call
            // replaces what the previous one stored.
            double lon1 = 0.0;
            double lon2 = 0.0;
            double lat1 = 0.0;
            double lat2 = 0.0;

            // Only buildings with both coordinates count; if none has them, all four Desc values
            // stay "0".
            if (buildings.Any(x => x.Lat != string.Empty && x.Lon != string.Empty))
            {
                var lons = new List<double>();
                var lats = new List<double>();

                foreach (var b in buildings)
                {
                    if (b.Lat == string.Empty || b.Lon == string.Empty) continue;
                    lons.Add(Convert.ToDouble(b.Lon, CultureInfo.InvariantCulture));
                    lats.Add(Convert.ToDouble(b.Lat, CultureInfo.InvariantCulture));
                }
                // After sorting, First is the minimum and Last the maximum, so lat1 takes the
                // largest latitude and lat2 the smallest.
                lons.Sort();
                lats.Sort();
                lon1 = lons.First();
                lon2 = lons.Last();
                lat1 = lats.Last();
                lat2 = lats.First();
            }

            // DescLat1 receives the smallest latitude and DescLat2 the largest, while DescLon1 and
            // DescLon2 get the smallest and largest longitude. For buildings at latitudes 51.7 and
            // 51.9, DescLat1 is "51.7". ToString formats with the current culture, unlike the
            // invariant parsing above.
            DescLat1 = lat2.ToString();
            DescLon1 = lon1.ToString();
            DescLat2 = lat1.ToString();
            DescLon2 = lon2.ToString();
        }

        /// <summary>
        /// Parse poi's by city flag
        /// </summary>
        /// <param name="settlements">List of settlements</param>
        /// <param name="text">Input string</param>
        public static void ParseCityPoi(ref List<Settlement> settlements, string text)
        {
            // Only POI sections that contain City=Y and end at [END] are read. Each supplies one
            // CityIdx and one Data0 point, the last line of each kind winning.
            MatchCollection matches = Regex.Matches(text, @"\[POI\][^\]][^\[]*City=Y[^\[]*\[END\]");
            foreach (var match in matches)
            {
                // Reset for each section, so a POI never inherits values from the previous one.
                var lat = "";
                var lng = "";
                var poiIdx = "";

                var substr = match.ToString();
                var lines = substr.Split('\n');

                foreach (var parts in lines.Select(line => line.Replace("\r", "")).Select(newline => newline.Split('=')))
                {
                    if (parts[0] == "CityIdx")
                    {
                        poiIdx = parts[1];
                    }
                    else if (parts[0] == "Data0")
                    {
                        var s = parts[1];
                        var cor = s.Split(',');
                        lat = cor[0].Replace("(", "").Replace(")", "");
                        lng = cor[1].Replace("(", "").Replace(")", "");
                    }
                }

                // An empty poiIdx, from a POI without CityIdx, matches settlements with an empty
                // Idx, such as those ParseBuldings adds from CityName.
                var set = settlements.Where(settlement => settlement.Idx == poiIdx);
                if (set.Count() > 0)
                {
                    set.Last();

                    // A box is written only when all six bound strings are exactly "0", the value
                    // CalcBounds leaves for settlements without coordinates. A settlement never
                    // passed through CalcBounds still holds "" and is skipped, so this step needs
                    // PutBuildingToSettlement first.
                    if ((set.Last().Lat1 == "0")
                        && (set.Last().Lat2 == "0")
                        && (set.Last().Lon1 == "0")
                        && (set.Last().Lon2 == "0")
                        && (set.Last().Latcx == "0")
                        && (set.Last().Loncx == "0")
                        && (lat != string.Empty) && (lng != string.Empty))
                    {
                        // The box spans 0.05 degrees on each side of the POI: latitude 51.80 gives
                        // Lat1 "51.85" and Lat2 "51.75". This matches CalcBounds, where Lat1 is
                        // the larger latitude and Lon1 the smaller longitude.
                        set.Last().Lat1 = (Convert.ToDouble(lat, CultureInfo.InvariantCulture) + 0.05).ToString();
                        set.Last().Lat2 = (Convert.ToDouble(lat, CultureInfo.InvariantCulture) - 0.05).ToString();
                        set.Last().Lon1 = (Convert.ToDouble(lng, CultureInfo.InvariantCulture) - 0.05).ToString();
                        set.Last().Lon2 = (Convert.ToDouble(lng, CultureInfo.InvariantCulture) + 0.05).ToString();
                        // The center keeps the POI's original strings rather than reformatted
                        // numbers.
                        set.Last().Loncx = lng;
                        set.Last().Latcx = lat;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Buildings list
    /// </summary>
    public class Bulding
    {
        /// <summary>
        /// All fields start as "", so the empty-string checks in both parsers work for keys a
        /// section never set.
        /// </summary>
        private string _label = "";
        private string _housenumber = "";
        private string _streetdesc = "";
        private string _cityidx = "";
        private string _cityname = "";
        private string _lat = "";
        private string _lon = "";

        /// <summary>
        /// Label 
        /// </summary>
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }

        /// <summary>
        /// House number
        /// </summary>
        public string Housenumber
        {
            get
            {
                return _housenumber;
            }
            set
            {
                // A comma splits the value into street and number: "Main St,5" sets Streetdesc
                // "Main St" and Housenumber "5", replacing any street set before. Text after a
                // second comma is dropped.
                if (value.Contains(','))
                {
                    var parts = value.Split(',');
                    _housenumber = parts[1];
                    _streetdesc = parts[0];
                }
                else
                {
                    _housenumber = value;
                }
            }
        }

        /// <summary>
        /// Street desc
        /// </summary>
        public string Streetdesc
        {
            get
            {
                return _streetdesc;
            }
            set
            {
                _streetdesc = value;
            }
        }

        /// <summary>
        /// City index
        /// </summary>
        public string Cityidx
        {
            get
            {
                return _cityidx;
            }
            set
            {
                _cityidx = value;
            }
        }

        /// <summary>
        /// Latitude
        /// </summary>
        public string Lat
        {
            get
            {
                return _lat;
            }
            set
            {
                _lat = value;
            }
        }

        /// <summary>
        /// Longitude
        /// </summary>
        public string Lon
        {
            get
            {
                return _lon;
            }
            set
            {
                _lon = value;
            }
        }

        /// <summary>
        /// City name
        /// </summary>
        public string Cityname
        {
            get
            {
                return _cityname;
            }
            set
            {
                _cityname = value;
            }
        }

        /// <summary>
        /// Print string to console
        /// </summary>
        public void Print()
        {
            Console.WriteLine(Housenumber + " " + Streetdesc + " " + Cityidx);
        }
    }

    /// <summary>
    /// Street list
    /// </summary>
    public class Street
    {
        private string _name = "";
        private string _city = "";
        private string _cityname = "";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Street name</param>
        /// <param name="city">City </param>
        public Street(string name, string city)
        {
            _name = name;
            _city = city;
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// City 
        /// </summary>
        public string City
        {
            get 
            { 
                return _city; 
            }
            set
            {
                _city = value;
            }
        }

        /// <summary>
        /// City name
        /// </summary>
        public string Cityname
        {
            get
            {
                return _cityname;
            }
            set
            {
                _cityname = value;
            }
        }

        /// <summary>
        /// Print to console
        /// </summary>
        public void Print()
        {
            Console.WriteLine(Name);
        }
    }

    /// <summary>
    /// Settlement list
    /// </summary>
    public class Settlement
    {
        /// <summary>
        /// Bound and center fields stay "" until CalcBounds or ParseCityPoi writes them;
        /// ParseCityPoi tells the states apart by comparing with "0".
        /// </summary>
        private string _name = "";
        private string _idx = "";
        private string _lat1 = "";
        private string _lat2 = "";
        private string _lon1 = "";
        private string _lon2 = "";
        private string _latcx = "";
        private string _loncx = "";
        /// <summary>
        /// Each settlement has its own list, which PutBuildingToSettlement appends to and
        /// CalcBounds reads.
        /// </summary>
        private List<Bulding> _buildings = new List<Bulding>();

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Index
        /// </summary>
        public string Idx
        {
            get
            {
                return _idx;
            }
            set
            {
                _idx = value;
            }
        }

        /// <summary>
        /// List of buildings
        /// </summary>
        public List<Bulding> Buildings
        {
            get
            {
                return _buildings;
            }
            set
            {
                _buildings = value;
            }
        }

        /// <summary>
        /// Settlement bound lat 1
        /// </summary>
        public string Lat1 
        { 
            get 
            { 
                return _lat1; 
            } 
            set 
            { 
                _lat1 = value; 
            } 
        }

        /// <summary>
        /// Settlement bound lat 2
        /// </summary>
        public string Lat2 
        { 
            get 
            { 
                return _lat2; 
            } 
            set
            {
                _lat2 = value; 
            } 
        }

        /// <summary>
        /// Settlement bound lon 1
        /// </summary>
        public string Lon1 
        { 
            get 
            { 
                return _lon1; 
            } 
            set
            {
                _lon1 = value; 
            } 
        }

        /// <summary>
        /// Settlement bound lon 2
        /// </summary>
        public string Lon2 
        { 
            get 
            { 
                return _lon2; 
            } 
            set 
            { 
                _lon2 = value; 
            } 
        }

        /// <summary>
        /// Settlement bound lat center
        /// </summary>
        public string Latcx
        {
            get
            {
                return _latcx;
            }
            set
            {
                _latcx = value;
            }
        }

        /// <summary>
        /// Settlement bound lon center
        /// </summary>
        public string Loncx
        {
            get 
            { 
                return _loncx; 
            }
            set
            {
                _loncx = value; 
            }
        }

        /// <summary>
        /// Print to console
        /// </summary>
        public void Print()
        {
            Console.WriteLine(Name + " " + Idx);
        }

        /// <summary>
        /// Calc bounds
        /// </summary>
        public void CalcBounds()
        {
            double lon1 = 0.0;
            double lon2 = 0.0;
            double lat1 = 0.0;
            double lat2 = 0.0;

            // Buildings with an empty Lat or Lon are ignored; with none left, every bound and
            // center becomes "0".
            if (Buildings.Any(x => x.Lat != string.Empty && x.Lon != string.Empty))
            {
                var lons = new List<double>();
                var lats = new List<double>();

                foreach (var b in Buildings)
                {
                    if (b.Lat == string.Empty || b.Lon == string.Empty) continue;
                    lons.Add(Convert.ToDouble(b.Lon, CultureInfo.InvariantCulture));
                    lats.Add(Convert.ToDouble(b.Lat, CultureInfo.InvariantCulture));
                }
                // After sorting, Lat1 ends as the largest latitude and Lat2 the smallest, Lon1 the
                // smallest longitude and Lon2 the largest.
                lons.Sort();
                lats.Sort();
                lon1 = lons.First();
                lon2 = lons.Last();
                lat1 = lats.Last();
                lat2 = lats.First();
            }
            
            Lat1 = lat1.ToString();
            Lon1 = lon1.ToString();
            Lat2 = lat2.ToString();
            Lon2 = lon2.ToString();
            // Centers are midpoints: latitudes 52.0 and 52.2 give Latcx 52.1. ToString uses the
            // current culture, so a culture with ',' as the decimal separator writes "52,1".
            Latcx = (lat1 + (lat2 - lat1)/2).ToString();
            Loncx = (lon1 + (lon2 - lon1)/2).ToString();
        }
    }
}
