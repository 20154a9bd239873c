using System.Windows.Forms;

namespace ZalbeNex.UI.Forms
{
    /// <summary>
    /// A dialog that asks for one line of text.
    /// </summary>
    public class InputBoxForm : DialogWithButtonsBaseForm
    {
        private readonly TextBox _valueTextBox;

        public InputBoxForm(string caption, string prompt, string value)
        {
            Text = caption;
            _valueTextBox = new TextBox { Dock = DockStyle.Top, Text = value, Name = "valueTextBox" };
            BaseRadPanel.Controls.Add(_valueTextBox);
            BaseRadPanel.Controls.Add(new Label { Dock = DockStyle.Top, Text = prompt });
            ClientSize = new System.Drawing.Size(320, 110);
        }

        /// <summary>
        /// The text entered, or an empty string when the dialog is cancelled.
        /// </summary>
        public static string InputBoxShow(string caption, string prompt, string value)
        {
            using (var form = new InputBoxForm(caption, prompt, value))
            {
                return form.ShowDialog() == DialogResult.OK ? form._valueTextBox.Text : string.Empty;
            }
        }
    }
}
