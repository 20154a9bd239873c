/*
 * Loads named font descriptions from a table the first time the class is used, then hands them out
 * by name. The static constructor opens the default table through the inherited getTableStream and
 * passes it to LoadTable. LoadTable has a PolishReader split the text into [FONT] ... [END] blocks
 * of key/value pairs, turns each block into a FontDesc with tryCreateObject, and stores it under
 * its FontName. A failure anywhere in that chain surfaces as an AssertException. After loading,
 * GetFontDesc only reads the shared dictionary, and LabelDescTable resolves its Font entries
 * through it.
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
    public class FontDescTable:BaseDescTable
    {
        private static readonly string s_defaultTable = "FontTable.txt";
        /// <summary>
        /// Shared by every lookup and filled only by LoadTable; keys are FontName values, compared
        /// case-sensitively by the default string comparer.
        /// </summary>
        private static Dictionary<string, FontDesc> s_namedFontColleciton = new Dictionary<string,FontDesc>();

        /// <summary>
        /// Rethrowing as AssertException keeps the message of whatever failed; because it escapes a
        /// static constructor, the runtime wraps it in a TypeInitializationException and every
        /// later use of the class throws again.
        /// </summary>
        static FontDescTable()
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
        /// Returns desc of a font style by name
        /// </summary>
        /// <param name="fontDescName"></param>
        /// <returns></returns>
        public static FontDesc GetFontDesc(string fontDescName)
        {
            FontDesc fd;

            // An unknown name is an error, not a fallback, so a label block that names a missing
            // font is rejected and the label table fails to load.
            if (!s_namedFontColleciton.TryGetValue(fontDescName, out fd))
            {
                throw new AssertException("The object type = '" + fontDescName + "' is not found.");
            }

            return fd;
        }        
        
        private static FontStyle getFontStyle(string fontStyle)
        {
            // Matching is exact and case-sensitive: "italic" or "Oblique" throws, which
            // tryCreateObject turns into a rejected block.
            switch (fontStyle)
            {
                case "Italic": return FontStyles.Italic;
                case "Normal": return FontStyles.Normal;
            }

            throw new AssertException("Unknown font style.");
        }

        private static FontWeight getFontWeight(string fontWeight)
        {
            // Only "Bold" and "Normal" are accepted; anything else throws and makes the block
            // invalid.
            switch (fontWeight)
            {
                case "Bold": return FontWeights.Bold;
                case "Normal": return FontWeights.Normal;
            }

            throw new AssertException("Unknown font style.");
        }

        private static void initialize()
        {
            Stream stream = getTableStream(s_defaultTable);

            if (stream == null)
            {
                throw new AssertException("Can't open table '" + s_defaultTable + "'");
            }

            LoadTable(stream);
            stream.Close();
        }

        public static void LoadTable(Stream stream)
        {
            // The same string registers the block markers below and later fetches the parsed
            // blocks from this reader; it also appears in the error message.
            string requiredObjTypeName = "PoiDescriptionObject";

            string attrObjectBegin = "[FONT]", attrObjectEnd = "[END]";

            // Create polishReader and specify attr spec:
            PolishReader polishReader = new PolishReader();
            polishReader.AddRequiredObjectSpecifications(requiredObjTypeName, attrObjectBegin, attrObjectEnd);

            polishReader.Read(stream);

            var paramCollection = polishReader.GetParamCollection(requiredObjTypeName);

            // A null result is treated as a broken table, not as an empty one.
            if (paramCollection == null)
            {
                throw new AssertException("Param collection for '" + requiredObjTypeName + "' was not found!");
            }

            foreach (Dictionary<string, string> pairParams in paramCollection)
            {
                FontDesc newFont;
                string fontName;

                // One bad block aborts the whole load; the message lists every key and value of
                // that block, e.g. FontSize = 12.5, so the rejected entry can be found.
                if (!tryCreateObject(pairParams, out newFont, out fontName))
                {
                    string str = "A " + requiredObjTypeName +  " cannot be created: params are invalid:";
                    foreach (KeyValuePair<string, string> p in pairParams)
                    {
                        str += '\n' + p.Key + " = " + p.Value;
                    }

                    throw new AssertException(str);
                }

                // Add throws ArgumentException when a FontName repeats, including across repeated
                // LoadTable calls, since nothing here clears the dictionary.
                s_namedFontColleciton.Add(fontName, newFont);
            }
        }

        private static bool tryCreateObject(Dictionary<string, string> pairParams, out FontDesc obj, out string objName)
        {            
            objName = "";
            obj = new FontDesc();
            string fontName = null;
            string fontFamily = null;
            string fontSize = null;
            string fontStyle = null;
            string fontWeight = null;

            //Check params
            if (!pairParams.TryGetValue("FontName", out fontName) || 
                !pairParams.TryGetValue("FontFamily", out fontFamily) ||
                !pairParams.TryGetValue("FontSize", out fontSize) ||
                !pairParams.TryGetValue("FontStyle", out fontStyle) ||
                !pairParams.TryGetValue("FontWeight", out fontWeight))
            {
                // Each of the five keys is required; a missing one rejects the block before any
                // parsing, while empty values still go on to the parsers below.
                return false;
            }

            // parse all params
            try
            {
                obj.FontFamily = new FontFamily(fontFamily);
                // int.Parse uses the current culture and takes only whole numbers, so "12" works
                // and "12.5" throws into the catch below.
                obj.FontSize = int.Parse(fontSize);
                obj.FontStyle = getFontStyle(fontStyle);
                obj.FontWeight = getFontWeight(fontWeight);


            }
            catch (Exception)
            {
                // Any parse error becomes a plain false, and objName stays empty; the caller then
                // reports the block's contents, not the exception.
                return false;
            }
            // The name is handed out only after every field has parsed.
            objName = fontName;
            return true;
        }
    }
}
