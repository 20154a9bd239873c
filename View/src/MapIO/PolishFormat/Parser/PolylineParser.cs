/*
 * Handles one line inside a polyline section. The base parser gets the line first, then RoadID,
 * RouteParamExt, RouteParam and Data lines are tried in turn, and the first match returns.
 * Unmatched lines are ignored.
 */
using System;
using MapData.ObjectData;
using MapData.Objects;

namespace MapIO.PolishFormat.Parser
{
    public class PolylineParser : AObjectParser
    {
        public static void Parse(string line, POLYLINE polyline)
        {
            if (AObjectParser.Parse(line, polyline))
            {
                return;
            }

            string valueStr;
            
            if (GetParamValue(line, "RoadID", out valueStr))
            {
                polyline.RoadID = Int32.Parse(valueStr);
                return;
            }

            // Tested before RouteParam, so a RouteParamExt line is claimed here first.
            if (GetParamValue(line, "RouteParamExt", out valueStr))
            {
                polyline.RouteParamExt = short.Parse(valueStr);
                return;
            }

            if (GetParamValue(line, "RouteParam", out valueStr))
            {
                // The value is a comma-separated list with one byte per item; for example, "3,0,1"
                // gives {3, 0, 1}, and an item above 255 makes Byte.Parse throw.
                string[] vs = valueStr.Split(',');
                polyline.RouteParams = new byte[vs.Length];
                for (int i = 0; i < vs.Length; i++)
                {
                    polyline.RouteParams[i] = Byte.Parse(vs[i]);
                }
                return;
            }
            
            string suffix;
            if (GetParamValueAndSuffix(line, "Data", out valueStr, out suffix))
            {
                int level = Int32.Parse(suffix);
                DataPOLYLINE data = new DataPOLYLINE(toNodes(valueStr), polyline);
                polyline.AddData(level, data);
                return;
            }
        }
    } 
}
