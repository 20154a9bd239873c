/*
 * Polygon description: a fill colour that is null when unset, and an optional outline pen.
 */
using System.Windows.Media;

namespace MapDataDescription.Types
{
    public class PolygonDesc : ObjectDesc
    {
        public Color? FillColor;
        public PenDesc Pen;       
    }
}
