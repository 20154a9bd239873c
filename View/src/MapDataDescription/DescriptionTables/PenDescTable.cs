/*
 * Loads named pen schemes from a table the first time the class is used and returns them by name.
 * LoadTable registers the [PEN SCHEME] ... [END] markers with a PolishReader and turns each parsed
 * block into a PenDesc through tryCreatePen. That step resolves the colour in ColorDescTable and
 * the dash pattern through Dashes. A block that fails aborts the load with an AssertException
 * listing its contents. PolygonDescTable and PolylineDescTable take their pens from GetPenDesc,
 * including the pen named Unknown for their defaults.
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
    public class PenDescTable : BaseDescTable
    {
        private static readonly string s_defaultTable = "PenTable.txt";
        /// <summary>
        /// Filled only by LoadTable and keyed by PenName; a repeated name makes Add throw
        /// ArgumentException.
        /// </summary>
        private static Dictionary<string, PenDesc> s_namedPenColleciton = new Dictionary<string, PenDesc>();
        
        static PenDescTable()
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

        public static PenDesc GetPenDesc(string penName)
        {
            PenDesc pen;
            // A missing name throws, so a polygon or polyline table whose default asks for a pen
            // named Unknown fails to initialise if that pen is absent.
            if(!s_namedPenColleciton.TryGetValue(penName, out pen)) 
            {
                throw new AssertException("The pen named '" + penName + "' is not found.");
            }

            return pen;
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
            string requiredObjTypeName = "PenObject";

            string attrObjectBegin = "[PEN SCHEME]", attrObjectEnd = "[END]";

            // Create polishReader and specify attr spec:
            PolishReader polishReader = new PolishReader();
            polishReader.AddRequiredObjectSpecifications(requiredObjTypeName, attrObjectBegin, attrObjectEnd);

            polishReader.Read(stream);

            var paramCollection = polishReader.GetParamCollection(requiredObjTypeName);

            if (paramCollection == null)
            {
                throw new AssertException("Pen param collection for '" + requiredObjTypeName + "' was not found!");
            }

            foreach (Dictionary<string, string> pairParams in paramCollection)
            {
                PenDesc newPen;
                string penName;

                // The first invalid block stops the load, and pens added before it remain in the
                // dictionary.
                if (!tryCreatePen(pairParams, out newPen, out penName))
                {
                    string str = "A Pen cannot be created: params are invalid:";
                    foreach (KeyValuePair<string, string> p in pairParams)
                    {
                        str += '\n' + p.Key + " = " + p.Value;
                    }

                    throw new AssertException(str);
                }

                s_namedPenColleciton.Add(penName, newPen);
            }
        }

        private static bool tryCreatePen(Dictionary<string, string> penParams, out PenDesc pen, out string penName)
        {
            penName = null;
            pen = new PenDesc();
            string paramName = null;
            string paramDashType = null;
            string paramThikness = null;
            string paramColor = null;

            //Check params
            if (!penParams.TryGetValue("PenName", out paramName) || 
                !penParams.TryGetValue("DashType", out paramDashType) ||
                !penParams.TryGetValue("StrokeThikness", out paramThikness) ||
                !penParams.TryGetValue("StrokeColor", out paramColor))
            {
                // All four keys are required, spelled exactly as written, including
                // StrokeThikness.
                return false;
            }

            // Empty values are rejected before parsing, so StrokeThikness = "" fails here rather
            // than in double.Parse.
            if (paramName.Length == 0 || paramDashType.Length == 0 ||
                paramColor.Length == 0 || paramThikness.Length == 0)
            {
                return false;
            }

            // parse all params
            try
            {
                penName = paramName;
                // Unknown colour or dash names throw and end in the catch below.
                pen.StrokeColor = ColorDescTable.GetColorDesc(paramColor);
                pen.DashType = Dashes.GetDashType(paramDashType);
                // Thickness is parsed with the invariant culture, so "1.5" reads the same
                // whatever the decimal separator of the current culture.
                pen.StrokeThikness = double.Parse(paramThikness, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // Any lookup or parse error marks the block invalid, and the caller reports it
                // with its keys and values.
                return false;
            }

            return true;

        }
    }
}
