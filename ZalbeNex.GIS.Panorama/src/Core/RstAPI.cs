/*
 * Imports two gssacces functions that set and get a location, selected by map handle and number,
 * through a DOUBLEPOINT passed by reference.
 */
using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Panorama.Core
{
    public class RstAPI
    {
        const string GisLibrary = "gssacces";

        [DllImport (GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapSetRstLocation (int hMap, int number, ref DOUBLEPOINT location);
        [DllImport (GisLibrary, CharSet = CharSet.Ansi)]
        public static extern int mapGetRstLocation (int hMap, int number, ref DOUBLEPOINT location);      
    }
}
