using System.Windows.Forms;

namespace ZalbeNex.Core.Tools
{
    /// <summary>
    /// The wait cursor while the program works.
    /// </summary>
    public static class GuiHelpers
    {
        public static void SetWaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
            Application.UseWaitCursor = true;
        }

        /// <summary>
        /// The normal cursor again, over the form that waited.
        /// </summary>
        public static void HideWaitCursor(Form form)
        {
            Application.UseWaitCursor = false;
            Cursor.Current = Cursors.Default;
            if (form != null)
            {
                form.Cursor = Cursors.Default;
            }
        }
    }
}
