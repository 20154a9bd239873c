/*
 * Loads named label styles from a table the first time the class is used and returns them by key.
 * LoadTable reads [LABEL] ... [END] blocks with a PolishReader. For each block, tryCreateObject
 * looks up the font in FontDescTable and the colour in ColorDescTable, so using this table sets
 * those tables up as well, and a bad reference in either rejects the label block. Any load failure
 * is rethrown as AssertException from the static constructor. PoiDescTable reads its labels
 * through GetLabelText.
 */
using MapDataDescription.DescriptionTables.Base;
using MapDataDescription.Types;
using MyLib;
using PolishFormat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace MapDataDescription.DescriptionTables
{
    public class LabelDescTable : BaseDescTable
    {
        private static readonly string s_defaultTable = "LabelTable.txt";
        /// <summary>
        /// Keyed by LabelName and filled only by LoadTable; a repeated name makes Add throw
        /// ArgumentException.
        /// </summary>
        private static Dictionary<string, LabelDesc> s_namedColleciton = new Dictionary<string, LabelDesc>();

        static LabelDescTable()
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

        private static FontStyle getFontStyle(string fontStyleStr)
        {
            switch (fontStyleStr)
            {
                case "Italic": return FontStyles.Italic;
                case "Normal": return FontStyles.Normal;
            }

            throw new AssertException("Unknown font style = '" + fontStyleStr + "'.");
        }

        public static LabelDesc GetLabelText(string keyName)
        {
            LabelDesc ld;

            // An unknown key throws instead of falling back, so PoiDescTable cannot build its
            // default description if its label is missing here.
            if (!s_namedColleciton.TryGetValue(keyName, out ld))
            {
                throw new AssertException("The pen named '" + keyName + "' is not found.");
            }

            return ld;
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
        }

        public static void LoadTable(Stream stream)
        {
            string requiredObjTypeName = "TextLabelObject";

            string attrObjectBegin = "[LABEL]", attrObjectEnd = "[END]";

            // Create polishReader and specify attr spec:
            PolishReader polishReader = new PolishReader();
            polishReader.AddRequiredObjectSpecifications(requiredObjTypeName, attrObjectBegin, attrObjectEnd);

            polishReader.Read(stream);

            var paramCollection = polishReader.GetParamCollection(requiredObjTypeName);

            // A null result from the reader is treated as a broken table rather than an empty one.
            if (paramCollection == null)
            {
                throw new AssertException("Param collection for '" + requiredObjTypeName + "' was not found!");
            }

            foreach (Dictionary<string, string> pairParams in paramCollection)
            {
                LabelDesc newPen;
                string labelName;

                // The first invalid block aborts the load, and its keys and values are listed in
                // the exception message.
                if (!tryCreateObject(pairParams, out newPen, out labelName))
                {
                    string str = "A LableText cannot be created: params are invalid:";
                    foreach (KeyValuePair<string, string> p in pairParams)
                    {
                        str += '\n' + p.Key + " = " + p.Value;
                    }

                    throw new AssertException(str);
                }

                // Labels added before a failing block stay in the dictionary; a repeated LabelName
                // throws ArgumentException here.
                s_namedColleciton.Add(labelName, newPen);
            }
        }

        private static bool tryCreateObject(Dictionary<string, string> penParams, out LabelDesc obj, out string objName)
        {
            objName = null;
            obj = new LabelDesc();
            string paramName = null;
            string paramForegroundColor = null;
            string paramFont = null;

            //Check params
            if (!penParams.TryGetValue("LabelName", out paramName) ||
                !penParams.TryGetValue("Font", out paramFont) ||
                !penParams.TryGetValue("Foreground", out paramForegroundColor))
            {
                // LabelName, Font and Foreground are all required; empty values are not rejected
                // here and fail only if the lookups below reject them.
                return false;
            }

            // parse all params
            try
            {
                // objName is set before the lookups, but the caller uses it only when true is
                // returned.
                objName = paramName;
                // Both lookups throw on unknown names, and the catch turns that into an invalid
                // block.
                obj.FontDesc = FontDescTable.GetFontDesc(paramFont);
                obj.Foreground = ColorDescTable.GetColorDesc(paramForegroundColor);
            }
            catch (Exception)
            {
                return false;
            }

            return true;

        }
    }
}
