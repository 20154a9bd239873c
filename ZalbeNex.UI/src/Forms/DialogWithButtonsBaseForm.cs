/*
 * Gives the dialog base an OK and a Cancel button in a row docked along the bottom; clicking
 * either runs the base's OK or Cancel handler, which sets the dialog's result and closes it.
 */
using System.Windows.Forms;

namespace ZalbeNex.UI.Forms
{
    /// <summary>
    /// A dialog with its own OK and Cancel buttons along the bottom edge.
    /// </summary>
    public class DialogWithButtonsBaseForm : DialogBaseForm
    {
        public DialogWithButtonsBaseForm()
        {
            var okButton = new Button { Text = "OK" };
            var cancelButton = new Button { Text = Properties.Resources.Cancel };
            okButton.Click += OkButtonClick;
            cancelButton.Click += CancelButtonClick;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            // Right-to-left flow puts the first control added, Cancel, at the right edge, with OK
            // to its left.
            panel.Controls.Add(cancelButton);
            panel.Controls.Add(okButton);
            Controls.Add(panel);
            // Enter presses OK and Esc presses Cancel.
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }
    }
}
