/*
 * Holds a shape of a given type as a list of tunnel points; the constructor starts the list empty
 * rather than null.
 */
using System;
using System.Collections.Generic;
using Scout.SystemTables.BusinessLogic.TunnelZoneBussinessObjects;

namespace ZalbeNex.GIS.Common.TunnelZoneKit
{
    public class Shape
    {
        public ShapeType Type { get; set; }

        public List<TunnelPoint> Points { get; set; }

        public Shape()
        {
            Points = new List<TunnelPoint>();
        }
    }
}
