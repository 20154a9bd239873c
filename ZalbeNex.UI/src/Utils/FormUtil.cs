using System.Drawing;
using System.Windows.Forms;

namespace ZalbeNex.UI.Utils
{
    /// <summary>
    /// Helpers for the program's windows.
    /// </summary>
    public static class FormUtil
    {
        /// <summary>
        /// A bitmap copy of an image list's image; a selected one is framed in the highlight colour.
        /// </summary>
        public static Bitmap ToBitmap(Image image, bool isSelected = false)
        {
            var bitmap = new Bitmap(image);
            if (isSelected)
            {
                using (var g = Graphics.FromImage(bitmap))
                using (var pen = new Pen(SystemColors.Highlight))
                {
                    g.DrawRectangle(pen, 0, 0, bitmap.Width - 1, bitmap.Height - 1);
                }
            }
            return bitmap;
        }

        /// <summary>
        /// The caption of a message box that a window shows: the window's own title.
        /// </summary>
        public static string GetFormTitle(Form form)
        {
            return form.Text;
        }
    }
}
