/*
 * Maps integer polygon types to fill and outline descriptions read from a table, with a default
 * for unknown types. The static constructor loads [POLYGON SCHEME] ... [END] blocks through
 * LoadTable, closes the stream and then builds DefaultPolygonDesc, whose pen is PenDescTable's
 * Unknown pen. tryCreateObject requires Type, Category and TypeNameRu. It resolves the optional
 * FillColor and Pen through ColorDescTable and PenDescTable. GetPolygonDesc reports a missing type
 * through the inherited onDescTypeNotExist before it returns the default.
 */
using MapDataDescription.DescriptionTables.Base;
using MapDataDescription.Types;
using MyLib;
using PolishFormat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;

namespace MapDataDescription.DescriptionTables
{
    public class PolygonDescTable : BaseDescTable
    {
        private static readonly string s_defaultTable = "PolygonTable.txt";
        /// <summary>
        /// Keyed by the type read from hex; a repeated type makes Add throw ArgumentException
        /// during loading.
        /// </summary>
        private static Dictionary<int, PolygonDesc> s_namedColleciton = new Dictionary<int, PolygonDesc>();
        
        /// <summary>
        /// Assigned once, after the table has loaded.
        /// </summary>
        public static PolygonDesc DefaultPolygonDesc
        {
            get;
            private set;
        }

        static PolygonDescTable()
        {
            try
            {
                initialize();
            }
            catch (Exception e)
            {
                throw new AssertException(e.Message);
            }
        }

        /// <summary>
        /// Category.Unknown.ToString() gives the enum member's name, which serves as the type name
        /// of the default.
        /// </summary>
        private static void createDefaultDesc()
        {
            DefaultPolygonDesc = new PolygonDesc()
            {
                Category = Category.Unknown,
                TypeNameRu = Category.Unknown.ToString(),
                Pen = PenDescTable.GetPenDesc("Unknown")
            };
        }

        /// <summary>
        /// Returns desc of a polygon by type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static PolygonDesc GetPolygonDesc(Int32 type)
        {
            PolygonDesc pd;

            if (!s_namedColleciton.TryGetValue(type, out pd))
            {
                // The int is concatenated in decimal, so type 66 produces "The POLYGON type = '66'
                // is not found."
                onDescTypeNotExist("The POLYGON type = '" + type + "' is not found.");
                return DefaultPolygonDesc;
            }

            return pd;
        }

        private static void initialize()
        {
            System.IO.Stream stream = getTableStream(s_defaultTable);

            if (stream == null)
            {
                throw new AssertException("Can't open table '" + s_defaultTable + "'");
            }

            LoadTable(stream);
            stream.Close();
            // The default needs the Unknown pen from PenDescTable; if it is missing,
            // initialisation fails.
            createDefaultDesc();
        }

        public static void LoadTable(Stream stream)
        {
            string requiredObjTypeName = "PolygonDescriptionObject";

            string attrObjectBegin = "[POLYGON SCHEME]", attrObjectEnd = "[END]";

            // Create polishReader and specify attr spec:
            PolishReader polishReader = new PolishReader();
            polishReader.AddRequiredObjectSpecifications(requiredObjTypeName, attrObjectBegin, attrObjectEnd);

            polishReader.Read(stream);

            var paramCollection = polishReader.GetParamCollection(requiredObjTypeName);

            if (paramCollection == null)
            {
                throw new AssertException("Param collection for '" + requiredObjTypeName + "' was not found!");
            }

            foreach (Dictionary<string, string> pairParams in paramCollection)
            {
                PolygonDesc newPoly;
                Int32 objType;
                // The first invalid block stops the load, with its keys and values in the message.
                if (!tryCreateObject(pairParams, out newPoly, out objType))
                {
                    string str = "A Polygon cannot be created: params are invalid:";
                    foreach (KeyValuePair<string, string> p in pairParams)
                    {
                        str += '\n' + p.Key + " = " + p.Value;
                    }

                    throw new AssertException(str);
                }

                s_namedColleciton.Add(objType, newPoly);
            }
        }

        private static bool tryCreateObject(Dictionary<string, string> penParams, out PolygonDesc obj, out Int32 objType)
        {
            objType = -1;
            obj = new PolygonDesc();
            string pType = null;
            string pCategory = null;
            string pTypeNameRu = null;
            string pFillColor = null;
            string pPenName = null;

            //Check params
            if (!penParams.TryGetValue("Type", out pType) ||
                !penParams.TryGetValue("Category", out pCategory) ||
                !penParams.TryGetValue("TypeNameRu", out pTypeNameRu))
            {
                return false;
            }

            // Optional entries are read before the emptiness check and stay null when absent.
            penParams.TryGetValue("FillColor", out pFillColor);
            penParams.TryGetValue("Pen", out pPenName);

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
                // FillColor is nullable, so a polygon without a FillColor entry keeps null rather
                // than some default colour.
                if(pFillColor != null)
                {
                    obj.FillColor = ColorDescTable.GetColorDesc(pFillColor);
                }
                // Without a Pen entry, Pen stays null; only the default description is given the
                // Unknown pen.
                if(pPenName != null)
                {
                    obj.Pen = PenDescTable.GetPenDesc(pPenName);
                }
            }
            catch (Exception)
            {
                // Unknown category, colour or pen names all end here as an invalid block.
                return false;
            }
            
            return true;
        }

    }
}
