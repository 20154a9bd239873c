using System.Windows.Forms;

namespace ZalbeNex.UI
{
    /// <summary>
    /// Message boxes in front of the active window.
    /// </summary>
    public static class MessageBoxAdv
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(Form.ActiveForm, text);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(Form.ActiveForm, text, caption, buttons);
        }
    }
}
