/*
 * Holds point-of-interest descriptions keyed by an integer type and returns a built-in default for
 * types the table lacks. The static constructor opens the table, and LoadTable parses [POI SCHEME]
 * ... [END] blocks into PoiDesc objects through tryCreateObject. Only after that does
 * createDefatulPoiDesc build DefaultPoiDesc from the QuestionMark image and the DefLabel label of
 * LabelDescTable. Labels are resolved while loading, so this table sets up LabelDescTable, and
 * through it FontDescTable and ColorDescTable. Unlike the other loaders, LoadTable itself reports
 * a repeated type, giving the type in hexadecimal.
 */
using MapDataDescription.DescriptionTables.Base;
using MapDataDescription.Types;
using MyLib;
using PolishFormat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace MapDataDescription.DescriptionTables
{
    public class PoiDescTable : BaseDescTable
    {
        private static readonly string s_defaultTable = "PoiTable.txt";
        /// <summary>
        /// Keyed by the numeric type that TryParseHex reads from each block; LoadTable refuses a
        /// repeated type before Add.
        /// </summary>
        private static Dictionary<int, PoiDesc> s_namedPoiColleciton = new Dictionary<int, PoiDesc>();

        /// <summary>
        /// Assigned during type initialisation, after the table has loaded.
        /// </summary>
        public static PoiDesc DefaultPoiDesc
        {
            get;
            private set;
        }

        static PoiDescTable()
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

        private static void BitmapImage_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
        }

        private static void createDefatulPoiDesc()
        {
            // The default picture is found through the same inherited createImageUri helper that
            // Image entries use.
            System.Uri uri = createImageUri("QuestionMark");
            // QuestionMark
            BitmapImage bimage = new BitmapImage(uri);
            // GetLabelText throws if DefLabel is missing from the label table, and then the whole
            // class fails to initialise.
            PoiDesc defPoiDesc = new PoiDesc()
            {
                Label = LabelDescTable.GetLabelText("DefLabel"),
                Category = Category.Unknown,
                TypeNameRu = "unknown type",
                BitmapImage = bimage
            };

            DefaultPoiDesc = defPoiDesc;
        }

        /// <summary>
        /// Returns description of a poi by type.
        /// Returns DefaultPoiDesc if the type does not exist.
        /// </summary>
        /// <param name="type">8 bits width</param>
        /// <returns></returns>
        public static PoiDesc GetPoiDesc(Int32 type)
        {
            PoiDesc pd;

            // No error is raised for an unknown type; the caller gets DefaultPoiDesc instead.
            if (!s_namedPoiColleciton.TryGetValue(type, out pd))
            {
                return DefaultPoiDesc;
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
            // Runs after LoadTable, so a table error is reported before the default's image and
            // label are looked up.
            createDefatulPoiDesc();
            stream.Close();
        }

        public static void LoadTable(Stream stream)
        {
            string requiredObjTypeName = "PoiDescriptionObject";

            string attrObjectBegin = "[POI SCHEME]", attrObjectEnd = "[END]";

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
                PoiDesc newPoi;
                Int32 objType;
                
                if (!tryCreateObject(pairParams, out newPoi, out objType))
                {
                    string str = "A " + requiredObjTypeName + " cannot be created: params are invalid:";
                    foreach (KeyValuePair<string, string> p in pairParams)
                    {
                        str += '\n' + p.Key + " = " + p.Value;
                    }

                    throw new AssertException(str);
                }

                // Example: a second block whose type parses to 42 fails with "Type of POI = 0x2A
                // has been already added."
                if(s_namedPoiColleciton.ContainsKey(objType))
                {
                    string typeStr = String.Format("{0:X}", objType);
                    throw new AssertException("Type of POI = 0x" + typeStr + " has been already added.");
                }

                s_namedPoiColleciton.Add(objType, newPoi);
            }
        }

        private static bool tryCreateObject(Dictionary<string, string> pairParams, out PoiDesc obj, out Int32 objType)
        {
            objType = -1;
            obj = new PoiDesc();
            string pType = null;
            string pCategory = null;
            string pTypeNameRu = null;
            string pImage = null;
            string pLabelDesc = null;            

            //Check params
            if (!pairParams.TryGetValue("Type", out pType) ||
                !pairParams.TryGetValue("Category", out pCategory) ||
                !pairParams.TryGetValue("TypeNameRu", out pTypeNameRu))
            {
                return false;
            }

            // Required values must also be non-empty; Image and Label are optional.
            if (pType.Length == 0 || pCategory.Length == 0 || pTypeNameRu.Length == 0)
            {
                return false;
            }

            // A type that TryParseHex cannot read rejects the block.
            if (!TryParseHex(pType, out objType))
			{
                return false;
            }

            // Optional keys stay null when absent, and the matching PoiDesc field is then left
            // unset.
            pairParams.TryGetValue("Image", out pImage);
            pairParams.TryGetValue("Label", out pLabelDesc);

            // parse all params
            try
            {
                // An unknown category, a failing image or an unknown label throws into the catch,
                // and the block becomes invalid.
                obj.Category = getCategory(pCategory);
                obj.TypeNameRu = pTypeNameRu;
                if(pImage != null)
                {                    
                    Uri uri = createImageUri(pImage);
                    obj.BitmapImage = new BitmapImage(uri);
                }

                if(pLabelDesc != null)
                {
                    obj.Label = LabelDescTable.GetLabelText(pLabelDesc);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
