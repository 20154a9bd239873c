/*
 * A label style: font description plus foreground colour, built by LabelDescTable.
 */
using System.Windows.Media;

namespace MapDataDescription.Types
{
    public class LabelDesc
    {
        public FontDesc FontDesc;
        public Color Foreground;
    }
}
