using System.Diagnostics;
using System.Windows.Forms;

namespace ZalbeNex.Common
{
    /// <summary>
    /// Texts shown to the user, grouped by the screen that shows them.
    /// </summary>
    public static class SR
    {
        public static class About
        {
            public const string LicenseType = "License type";
        }

        public static class Licensing
        {
            /// <summary>{0}: the support e-mail address; {1}: the licence type asked for.</summary>
            public const string ChangeLicenseTypeMessage = "To change your license to a {1}, please write to {0}.";
        }
    }

    /// <summary>
    /// Message boxes.
    /// </summary>
    public static class Msg
    {
        public static DialogResult Warning(IWin32Window owner, string text)
        {
            return MessageBox.Show(owner, text, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    /// <summary>
    /// Opens addresses in the user's default browser or mail program.
    /// </summary>
    public static class Browser
    {
        /// <summary>
        /// An empty address opens nothing.
        /// </summary>
        public static void OpenURL(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                Process.Start(url);
            }
        }
    }
}
