/*
 * Polyline description: an optional pen and a real width in metres.
 */
using System.Windows.Media;

namespace MapDataDescription.Types
{
    public class PolylineDesc : ObjectDesc
    {
        public PenDesc Pen;
        public double RealWidthMetres;
    }
}
