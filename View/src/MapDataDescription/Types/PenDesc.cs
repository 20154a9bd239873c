/*
 * Outline settings built by PenDescTable: dash pattern, colour and stroke thickness.
 */
using System.Windows.Media;

namespace MapDataDescription.Types
{
    public class PenDesc
    {
        public DashType DashType;
        public Color StrokeColor;
        public double StrokeThikness;
    }
}
