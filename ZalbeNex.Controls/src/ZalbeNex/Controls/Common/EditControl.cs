using System.Windows.Forms;

namespace ZalbeNex.Controls.Common
{
    /// <summary>
    /// A text box for the program's dialogs (the login and password windows).
    /// </summary>
    public class EditControl : TextBox
    {
    }
}
