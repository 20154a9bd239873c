/*
 * Maps integer polyline types to pen and real-width descriptions read from a table, with a default
 * for types that are not listed. Initialisation loads [POLYLINE SCHEME] ... [END] blocks through
 * LoadTable, closes the stream and builds DefaultPolylineDesc from PenDescTable's Unknown pen.
 * tryCreateObject needs Type, Category and TypeNameRu. It can also resolve a pen by name and parse
 * a width such as "12m" into whole metres. GetPolylineDesc returns the default for unknown types
 * without any notice.
 */
using MapDataDescription.DescriptionTables.Base;
using MapDataDescription.Types;
using PolishFormat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;

namespace MapDataDescription.DescriptionTables
{
    public class PolylineDescTable : BaseDescTable
    {
        private static readonly string s_defaultTable = "PolylineTable.txt";
        /// <summary>
        /// Keyed by the type read from hex; a repeated type makes Add throw ArgumentException
        /// during loading.
        /// </summary>
        private static Dictionary<int, PolylineDesc> s_namedColleciton = new Dictionary<int, PolylineDesc>();
        /// <summary>
        /// Assigned once, after the table has loaded, and returned for every type the table does
        /// not list.
        /// </summary>
        public static PolylineDesc DefaultPolylineDesc
        {
            get;
            private set;
        }

        static PolylineDescTable()
        {
            try
            {
                initialize();
            }
            catch (Exception e)
            {
                throw new MyLib.AssertException(e.Message);
            }
        }
        private static void createDefaultDesc()
        {
            DefaultPolylineDesc = new PolylineDesc()
            {
                Category = Category.Unknown,
                TypeNameRu = Category.Unknown.ToString(),
                Pen = PenDescTable.GetPenDesc("Unknown")
            };
        }

        /// <summary>
        /// Returns desc of a polyline by type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static PolylineDesc GetPolylineDesc(Int32 type)
        {
            PolylineDesc pd;

            if (!s_namedColleciton.TryGetValue(type, out pd))
            {
                // No notice is raised here, unlike in PolygonDescTable.
                return DefaultPolylineDesc;
            }

            return pd;
        }
        private static void initialize()
        {
            Stream stream = getTableStream(s_defaultTable);

            if (stream == null)
            {
                throw new MyLib.AssertException("Can't open table '" + s_defaultTable + "'");
            }

            LoadTable(stream);
            stream.Close();
            // Needs the Unknown pen; if PenDescTable lacks it, this class fails to initialise.
            createDefaultDesc();
        }

        public static void LoadTable(Stream stream)
        {
            string requiredObjTypeName = "PolylineDescriptionObject";

            string attrObjectBegin = "[POLYLINE SCHEME]", attrObjectEnd = "[END]";
            
            // Create polishReader and specify attr spec:
            PolishReader polishReader = new PolishReader();
            polishReader.AddRequiredObjectSpecifications(requiredObjTypeName, attrObjectBegin, attrObjectEnd);

            polishReader.Read(stream);

            var paramCollection = polishReader.GetParamCollection(requiredObjTypeName);

            if (paramCollection == null)
            {
                throw new MyLib.AssertException("Param collection for '" + requiredObjTypeName + "' was not found!");
            }
            
            foreach (Dictionary<string, string> pairParams in paramCollection)
            {
                PolylineDesc newPoly;
                Int32 objType;
                // The first invalid block aborts the load, with its keys and values listed in the
                // exception message.
                if (!tryCreateObject(pairParams, out newPoly, out objType))
                {
                    string str = "A Polyline cannot be created: params are invalid:";
                    foreach (KeyValuePair<string, string> p in pairParams)
                    {
                        str += '\n' + p.Key + " = " + p.Value;
                    }

                    throw new MyLib.AssertException(str);
                }               

                s_namedColleciton.Add(objType, newPoly);
            }
        }

        private static bool tryCreateObject(Dictionary<string, string> penParams, out PolylineDesc obj, out Int32 objType)
        {
            objType = -1;
            obj = new PolylineDesc();
            string pType = null;
            string pCategory = null;
            string pTypeNameRu = null;
            string pPenName = null;
            string pRealWidth = null;

            //Check params
            if (!penParams.TryGetValue("Type", out pType) ||
                !penParams.TryGetValue("Category", out pCategory) ||
                !penParams.TryGetValue("TypeNameRu", out pTypeNameRu))
            {
                return false;
            }

            // Optional entries stay null when absent, and the matching fields are then left at
            // their defaults.
            penParams.TryGetValue("Pen", out pPenName);
            penParams.TryGetValue("RealWidth", out pRealWidth);

            // Empty required values reject the block, as does a type that TryParseHex cannot read.
            if (pType.Length == 0 || pCategory.Length == 0 || pTypeNameRu.Length == 0)
            {
                return false;
            }

            if (!TryParseHex(pType, out objType))
            {
                return false;
            }
            
            // parse all params
            try
            {
                obj.Category = getCategory(pCategory);
                obj.TypeNameRu = pTypeNameRu;
                // Without a Pen entry, Pen stays null on this description.
                if(pPenName!=null)
                {
                    obj.Pen = PenDescTable.GetPenDesc(pPenName);
                }

                if(pRealWidth != null)
                {
                    // Everything from the first 'm' on is dropped, so "12m" and "12 m" both give
                    // 12, because int.Parse allows trailing spaces.
                    int idx = pRealWidth.IndexOf('m');
                    if(idx != -1)
                    {
                        pRealWidth = pRealWidth.Substring(0, idx);
                    }
                    // Only whole numbers in the current culture parse: "3.5m" leaves "3.5" and "m"
                    // leaves "", and both throw; the int is widened into the double field.
                    obj.RealWidthMetres = int.Parse(pRealWidth);
                }
            }
            catch (Exception)
            {
                // Unknown category or pen names and bad widths all make the block invalid.
                return false;
            }

            return true;
        }
    }
}
