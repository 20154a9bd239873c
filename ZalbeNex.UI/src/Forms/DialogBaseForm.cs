using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace ZalbeNex.UI.Forms
{
    /// <summary>
    /// Base of the program's dialogs: a header line on top, a panel for the dialog's content (shown once
    /// it holds a control, so controls put straight on the form stay uncovered), an image list for the
    /// dialog's buttons, and the handlers that end the dialog with OK or Cancel.
    /// </summary>
    public class DialogBaseForm : BaseForm
    {
        protected Label Title;
        protected ImageList uiImageList;
        protected RadPanel BaseRadPanel;

        public DialogBaseForm()
        {
            Title = new Label
                {
                    Dock = DockStyle.Top,
                    Height = 31,
                    Font = new Font(Font, FontStyle.Bold),
                    TextAlign = ContentAlignment.MiddleLeft,
                    Visible = false
                };
            // the buttons' images, OK's then Cancel's (blank placeholders)
            uiImageList = new ImageList();
            uiImageList.Images.Add(new Bitmap(16, 16));
            uiImageList.Images.Add(new Bitmap(16, 16));
            BaseRadPanel = new RadPanel { Dock = DockStyle.Fill, Visible = false };
            BaseRadPanel.ControlAdded += (s, e) => BaseRadPanel.Visible = true;
            Controls.Add(BaseRadPanel);
            Controls.Add(Title);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// The header line's text; the line is shown once it has one.
        /// </summary>
        public string Header
        {
            get { return Title.Text; }
            set
            {
                Title.Text = value;
                Title.Visible = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// Called by a dialog once all its texts are set: lays the dialog out again for them.
        /// </summary>
        protected void AllControlsLocalized()
        {
            PerformLayout();
        }

        protected virtual void OkButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        protected virtual void CancelButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                uiImageList.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
