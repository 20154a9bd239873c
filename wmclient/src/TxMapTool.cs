/*
 * Tool codes 0 to 17 plus two aliases; these are single choices, not flags, and an unset value
 * reads as mtZoomInTool.
 */
namespace wmclient
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("5B878F0A-5CF0-44F6-AC3A-01BD2DE9F244")]
    public enum TxMapTool
    {
        mtZoomInTool = 0,
        mtZoomOutTool = 1,
        mtPanTool = 2,
        mtSearchAtPoint = 3,
        mtSelectTool = 4,
        mtRuler = 5,
        mtCustomTool = 6,
        mtDrawPoly = 7,
        mtDrawPLine = 8,
        mtDrawSymbol = 9,
        mtDrawRect = 10,
        mtDrawCircle = 11,
        mtDrawLine = 12,
        mtSelectByPolyTool = 13,
        mtSelectByCircleTool = 14,
        mtSelectByRectTool = 15,
        mtDrawEllipse = 16,
        mtDrawText = 17,

        // The map plug-in's names: scrolling the map, and a rectangle drawn by the user
        mtScroll = mtPanTool,
        /// <summary>
        /// Because each alias shares its target's value, the two can't both be case labels in one
        /// switch, and ToString on 2 or 15 may return either name.
        /// </summary>
        mtUserRect = mtSelectByRectTool
    }
}
