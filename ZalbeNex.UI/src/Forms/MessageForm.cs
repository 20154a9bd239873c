using System.Windows.Forms;

namespace ZalbeNex.UI.Forms
{
    /// <summary>
    /// The kind of a message: the icon its box shows.
    /// </summary>
    public enum MessageFormType
    {
        Information,
        Warning,
        Error,
        Question
    }

    /// <summary>
    /// The program's message box, in front of the active window, with the icon of its kind.
    /// </summary>
    public static class MessageForm
    {
        public static DialogResult Show(string text, string caption, MessageFormType type)
        {
            var icon = type == MessageFormType.Warning ? MessageBoxIcon.Warning
                       : type == MessageFormType.Error ? MessageBoxIcon.Error
                       : type == MessageFormType.Question ? MessageBoxIcon.Question : MessageBoxIcon.Information;
            return MessageBox.Show(Form.ActiveForm, text, caption,
                                   type == MessageFormType.Question ? MessageBoxButtons.YesNo : MessageBoxButtons.OK, icon);
        }
    }
}
