using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.UI.Forms;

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

        /// <summary>
        /// Edits an object (a copy of it, when it can be cloned) in the property editor, but the
        /// properties excepted now; on OK the edited values go to the object, which update saves,
        /// and updated is told.
        /// </summary>
        public static void ExecutePropertyEditorForm(IWin32Window owner, object obj, PropertyEditorForm form, Action<object> update,
                                                     Func<string[]> exceptPropertyNames, Action updated)
        {
            form.ExceptProperties(exceptPropertyNames());
            var cloneable = obj as ICloneable;
            var edited = cloneable != null ? cloneable.Clone() : obj;
            form.EditedObject = edited;
            if (form.ShowDialog(owner) != DialogResult.OK)
                return;
            foreach (var property in form.EditedProperties.Where(p => !p.IsReadOnly))
                property.SetValue(obj, property.GetValue(edited));
            update(obj);
            updated();
        }
    }
}
