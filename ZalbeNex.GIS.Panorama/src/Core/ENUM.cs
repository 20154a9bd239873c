/*
 * Groups named integer codes by topic: view types, frame codes, map types, point places, object
 * localization, semantic status, comparison modes, semantic value types and seek modes.
 */
namespace ZalbeNex.GIS.Panorama.Core
{
    public enum VTYPE
    {
        VT_SCREEN = 1,
        VT_SCREENCONTOUR = 2,
        VT_PRINT = 3,
        VT_PRINTGLASS = 4,
        VT_PRINTCONTOUR = 5,
        VT_PRINTRST = 6,
        VT_PRINTGLASSRST = 7,
        VT_PRINTCONTOURRST = 8
    }

    public enum FRAMECODE
    {
        SHEETFRAMEINCODE = 15,
        SHEETFRAMEEXCODE = 91000000
    }

    public enum MAPTYPE
    {
        TOPOGRAPHIC = 1,
        /// <summary>
        /// CK_42 shares value 1 with TOPOGRAPHIC, so converting 1 to a name gives only one of them.
        /// </summary>
        CK_42 = 1,
        GEOGRAPHIC = 2,
        GLOBE = 3,
        CITYPLAN = 4,
        LARGESCALE = 5,
        AERONAUTIC = 6,
        SEANAUTIC = 7,
        AVIATION = 8,
        BLANK = 9,
        UTMNAD27 = 10,
        UTMWGS84 = 11,
        UTMTYPE = 12,
        CK_63 = 13,
        CK_95 = 14
    }

    public enum PPLACE
    {
        PP_MAP = 1,
        PP_PICTURE = 2,
        PP_PLANE = 3,
        PP_GEO = 4
    }

    public enum OBJLOCAL
    {
        LOCAL_LINE = 0,
        LOCAL_SQUARE = 1,
        LOCAL_POINT = 2,
        LOCAL_TITLE = 3,
        LOCAL_VECTOR = 4,
        LOCAL_MIXED = 5
    }

    public enum SEMANTIC_STATUS
    {
        SEMANTIC_NONE = 0,
        SEMANTIC_POSSIBLE = 1,
        SEMANTIC_NECESSARY = 2,
        SEMANTIC_IMAGE = 3,
        SEMANTIC_ALL = 4
    }

    public enum SemHow
    {
        CMBAD = 0,
        CMPASS = 0,
        CMLESS = 1,
        CMLESSEQ = 3,
        CMEQUAL = 2,
        CMNOTEQ = 5,
        CMMORE = 4,
        CMMOREEQ = 6,
        CMANY = 7,
        /// <summary>
        /// CMOR and CMAND are single bits above the 0–7 comparison range, so either can be OR-ed
        /// with a comparison, e.g. CMLESS | CMAND = 0x21.
        /// </summary>
        CMOR = 16,
        CMAND = 0x20
    }

    public enum SEMTYPE
    {
        TSTRING = 0,
        TNUMBER,
        TCODE = 0x10
    }

    public enum SEEKTYPE
    {
        /// <summary>
        /// WO_FIRST is 0, so a bitwise test cannot detect it; the other values are distinct single
        /// bits.
        /// </summary>
        WO_FIRST = 0,
        WO_NEXT = 4,
        WO_LAST = 2,
        WO_BACK = 8,
        WO_CANCEL = 0x10,
        WO_INMAP = 0x20,
        WO_VISUAL = 0x40
    }
}
