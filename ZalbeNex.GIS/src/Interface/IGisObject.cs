/*
 * Describes an object on a map as reached through its control: identity, kind, coordinates,
 * metrics, an attribute table and integer display states.
 */
using System;
using System.Collections;


namespace ZalbeNex.GIS.Interface
{
    /// <summary>
    /// -1 marks an object of unknown kind; the known kinds start at 0.
    /// </summary>
    public enum GIS_ObjectType
    {
        GIS_UnknownObject = -1,
        GIS_GeoObject = 0,
        GIS_DBObject = 1,
        GIS_GraphicObject = 2,
        GIS_DBConObject = 3
    }

    public interface IGisObject
    {
        IMapControl MapControl { get; set; }
        double[] GetMetrics(out object paLen);
        int Id { get; }
        string Acronym { get; }
        double[] Metrics { get; }
        double Lat { get; }
        double Lon { get; }
        GIS_ObjectType Type { get; }
        Hashtable Attributes { get; }
        int Marked { get; set; }
        int Twinkling { get; set; }
        int Visible { get; set; }
        int Contoured { get; set; }
    }
}
