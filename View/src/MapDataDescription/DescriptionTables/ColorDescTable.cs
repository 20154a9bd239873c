/*
 * Loads the named colours once, in the static constructor, from the Settings table through
 * PolishReader, and afterwards serves them by exact name from a static dictionary. Any failure
 * while loading is rethrown as AssertException with only the original message. Because it is
 * thrown from a static constructor, the runtime wraps it in a TypeInitializationException, and
 * every later use of the type fails the same way.
 */
using MapDataDescription.DescriptionTables.Base;
using MyLib;
using PolishFormat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;

namespace MapDataDescription.DescriptionTables
{
    /// <summary>
    /// Keeps a name-keyed table of colours from ColorTable.txt, which the pen, label and polygon
    /// tables refer to by name.
    /// </summary>
    public class ColorDescTable : BaseDescTable
    {
        private static readonly string s_defaultTable = "ColorTable.txt";
        /// <summary>
        /// Filled by LoadTable, which is public, so a second table can be added to the same
        /// dictionary; keys use the default case-sensitive comparer, so "Red" and "red" are
        /// different names.
        /// </summary>
        private static Dictionary<string, Color> s_namedColorColleciton = new Dictionary<string, Color>();

        static ColorDescTable()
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
        /// Returns a colour by name; an unknown name throws.
        /// </summary>
        public static Color GetColorDesc(string colorName)
        {
            Color color;

            // TryGetValue keeps a missing name from throwing KeyNotFoundException and reports the
            // name in an AssertException instead.
            if (!s_namedColorColleciton.TryGetValue(colorName, out color))
            {
                throw new AssertException("The color named '" + colorName + "' is not found.");
            }

            return color;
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

        /// <summary>
        /// Reads every [COLOR]...[END] block: ColorName and Color, written as #RRGGBB or #AARRGGBB.
        /// </summary>
        public static void LoadTable(Stream stream)
        {
            string requiredObjTypeName = "ColorObject";

            PolishReader polishReader = new PolishReader();
            // Only the lines between a [COLOR] and its [END] are gathered, each block as one
            // dictionary of key/value pairs under the name "ColorObject".
            polishReader.AddRequiredObjectSpecifications(requiredObjTypeName, "[COLOR]", "[END]");

            polishReader.Read(stream);

            foreach (Dictionary<string, string> pairParams in polishReader.GetParamCollection(requiredObjTypeName))
            {
                string colorName;
                string colorValue;

                // A block missing either key stops the whole load, so colours from blocks already
                // read stay in the dictionary while the rest are never read.
                if (!pairParams.TryGetValue("ColorName", out colorName) || !pairParams.TryGetValue("Color", out colorValue))
                {
                    throw new AssertException("A Color cannot be created: ColorName and Color are required.");
                }

                // A name already in the dictionary makes Add throw, so every ColorName must be
                // unique across all loaded tables; a value that ColorConverter cannot parse also
                // throws.
                s_namedColorColleciton.Add(colorName, (Color)ColorConverter.ConvertFromString(colorValue));
            }
        }
    }
}
