/*
 * Plain font settings that FontDescTable fills from one table block.
 */
using System.Windows;
using System.Windows.Media;

namespace MapDataDescription.Types
{
    public class FontDesc
    {
        public FontFamily FontFamily;
        public int FontSize;
        public FontStyle FontStyle;
        public FontWeight FontWeight;
    }
}
