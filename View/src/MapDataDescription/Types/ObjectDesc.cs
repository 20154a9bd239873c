/*
 * Base description shared by POI, polygon and polyline entries: image, category, label, type and
 * name.
 */
using System.Windows.Media.Imaging;

namespace MapDataDescription.Types
{
    public class ObjectDesc
    {
        public BitmapImage BitmapImage;
        public Category Category;
        public LabelDesc Label;
        public int Type;
        public string TypeNameRu;
    }
}
