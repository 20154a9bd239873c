/*
 * Loads address data from a file through OsParser and writes it to a database through SqlCeManager
 * as SQL text. MapDataParseOsm reads the buildings and derives the street list, the settlement
 * list and a bounding description from them. WriteToDb then inserts settlements, streets and
 * buildings in that order, because streets find their settlement, and buildings their street, by
 * name among rows already written; it ends with one Description row. Every value is spliced into
 * the SQL as a quoted literal after Escape.
 */
using System.Collections.Generic;
using System.Text;

namespace ZalbeNex.GIS.Controls.MpParser
{
    public class MapData
    {
        private Description _description;

        /// <summary>
        /// Replaces all four stored results. WriteToDb relies on this having run, because the
        /// initial lists are empty and _cities[0] then throws.
        /// </summary>
        public void MapDataParseOsm(string filename)
        {
            _buildings = OsParser.ParseBuildings(filename);
            _streets = OsParser.GetStreetsFromBuldings(_buildings);
            _cities = OsParser.GetSettlementsFromBuldings(_buildings);
            _description = OsParser.ParseDescription(_buildings);
        }

        private List<Settlement> _cities = new List<Settlement>();
        private List<Bulding> _buildings = new List<Bulding>();
        private List<Street> _streets = new List<Street>();

        public MapData()
        {
        }

        /// <summary>
        /// Each count reflects the last MapDataParseOsm call, or is zero before it.
        /// </summary>
        public int CitiesCount
        {
            get { return _cities.Count; }
        }

        public int BuildingsCount
        {
            get { return _buildings.Count; }
        }

        public int StreetsCount
        {
            get { return _streets.Count; }
        }

        /// <summary>
        /// Doubles single quotes so an apostrophe in a value stays inside the quoted SQL literal;
        /// null stays null and concatenates as an empty string.
        /// </summary>
        private static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public void WriteToDb(SqlCeManager sqlCeManager)
        {
            int cnt = 0;
            var str = new StringBuilder();

            // All settlements go into one transaction sent as a single command; before escaping,
            // decimal commas in coordinates are turned into points.
            str.Append("begin transaction;");
            foreach (Settlement settlement in _cities)
            {
                str.Append("insert into [Settlements](Text,Lat1,Lat2,Lon1,Lon2,LatCx,LonCx) values('" + Escape(settlement.Name) +
                           "','" + Escape(settlement.Lat1.Replace(",", ".")) + "','" + Escape(settlement.Lat2.Replace(",", ".")) +
                           "','" +
                           Escape(settlement.Lon1.Replace(",", ".")) + "','" + Escape(settlement.Lon2.Replace(",", ".")) + "','" +
                           Escape(settlement.Latcx.Replace(",", ".")) + "','" + Escape(settlement.Loncx.Replace(",", ".")) +
                           "');");
                cnt++;
            }

            str.Append("COMMIT;");
            sqlCeManager.NonQuery(str.ToString());
            cnt = 0;
            int commitcount = 0;

            #region РАБОТА СО СПИСКОМ УЛИЦ

            var str1 = new StringBuilder();

            // Streets are sent in batches of 1000 inserts, each in its own transaction: 2500
            // streets give commands of 1000, 1000 and 500 inserts, and with exactly 2000 the last
            // command holds no inserts.
            str1.Append("begin transaction;;");
            foreach (Street street in _streets)
            {
                // The settlement id comes from an exact name match, so a street whose City matches
                // no settlement row gets a null id.
                str1.Append("insert into [Streets](Text,SettlmentId) values('" + Escape(street.Name) +
                            "',(select [Settlements].[SettlementId] from [Settlements] where [Settlements].[Text] = '" +
                            Escape(street.City) +
                            "'));");

                cnt++;
                if (cnt == 1000)
                {
                    commitcount++;
                    str1.Append("COMMIT;");
                    sqlCeManager.NonQuery(str1.ToString());
                    str1.Clear();
                    str1.Append("begin transaction;");
                    cnt = 0;
                }
            }

            str1.Append("COMMIT;");
            sqlCeManager.NonQuery(str1.ToString());

            #endregion

            #region - РАБОТА СО СПИСКОМ ЗДАНИЙ -

            cnt = 0;
            commitcount = 0;

            var str2 = new StringBuilder();

            str2.Append("begin transaction;");
            foreach (Bulding building in _buildings)
            {
                // Buildings are batched the same way; the street is matched by its name and by the
                // settlement whose name equals Cityidx.
                str2.Append("insert into [Buildings](Text,StreetId,Lat,Lon) values('" + Escape(building.Housenumber) +
                            "',(select [Streets].[StreetId] from [Streets] where [Streets].[Text] = '" +
                            Escape(building.Streetdesc) +
                            "' and [Streets].[SettlmentId] = (select [Settlements].[SettlementId] from [Settlements] where  [Settlements].[Text] = '" +
                            Escape(building.Cityidx) + "')),'" + Escape(building.Lat.Replace(",", ".")) + "','" +
                            Escape(building.Lon.Replace(",", ".")) + "');");

                cnt++;
                if (cnt == 1000)
                {
                    commitcount++;
                    str2.Append("COMMIT;");
                    sqlCeManager.NonQuery(str2.ToString());
                    str2.Clear();
                    str2.Append("begin transaction;");
                    cnt = 0;
                }
            }

            str2.Append("COMMIT;");
            sqlCeManager.NonQuery(str2.ToString());

            #endregion

            #region - ДОБАВЛЕНИЕ В СПИСОК ОПИСАНИЙ -

            // The description row takes the first settlement's name and widens the box in SQL: 1
            // is subtracted from the first latitude and longitude and added to the second ones.
            string q =
                "insert into [Description](MapName,Lat1,Lon1,Lat2,Lon2,SettlementsFlag) values('" + Escape(_cities[0].Name) +
                "','"
                + Escape(_description.DescLat1.Replace(",", ".")) + "'-1,'" + Escape(_description.DescLon1.Replace(",", ".")) + "'-1,'"
                + Escape(_description.DescLat2.Replace(",", ".")) + "'+1,'" + Escape(_description.DescLon2.Replace(",", ".")) +
                "'+1,'0');";


            sqlCeManager.QueryGetOne(q);

			#endregion

        }

        public void ContextSearch(string searchstring)
        {
            foreach (Settlement sel in _cities)
            {
                sel.Name.ToUpper().Contains(searchstring.ToUpper());
            }

            foreach (Street st in _streets)
            {
                st.Name.ToUpper().Contains(searchstring.ToUpper());
            }

            foreach (Bulding bl in _buildings)
            {
                bl.Housenumber.ToUpper().Contains(searchstring.ToUpper());
            }
        }
    }
}
