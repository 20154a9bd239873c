/*
 * Named int codes; every value lies just below int.MaxValue (0x7FFFFFFF), so each stays positive
 * as an int.
 */
namespace ZalbeNex.GIS.Panorama.Core
{
    public enum KIND
    {
        IDSHORT2 = 0x7FFF7FFF,
        IDLONG2 = 0x7FFE7FFE,
        IDFLOAT2 = 0x7FFD7FFD,
        IDDOUBLE2 = 0x7FFC7FFC,
        IDSHORT3 = 0x7FFB7FFB,
        IDLONG3 = 0x7FFA7FFA,
        IDFLOAT3 = 0x7FF97FF9,
        IDDOUBLE3 = 0x7FF87FF8,
        IDBAD = 0x7FF87FF7
    }

}
