/*
 * Handles one line inside a polygon section. The base parser gets the line first; if it does not
 * claim it, a Data line becomes nodes stored under the level given by its suffix. Other lines are
 * ignored.
 */
using System;
using MapData.ObjectData;
using MapData.Objects;

namespace MapIO.PolishFormat.Parser
{
    public class PolygonParser : AObjectParser
    {
        public static void Parse(string line, POLYGON polygon)
        {
            if (AObjectParser.Parse(line, polygon))
            {
                return;
            }

            string valueStr;
            string suffix;
            if (GetParamValueAndSuffix(line, "Data", out valueStr, out suffix))
            {
                int level   = Int32.Parse(suffix);
                DataPOLYGON data = new DataPOLYGON(toNodes(valueStr), polygon);
                polygon.AddData(level, data);
                return;
            }
        }
    }
}
