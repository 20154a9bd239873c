using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeNex.UI
{
    /// <summary>
    /// A small window with a message, shown while the program works on the UI thread and closed after.
    /// </summary>
    public class WaitForm : Form
    {
        public Label messageLabel;

        public WaitForm()
        {
            messageLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(messageLabel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(300, 80);
            UseWaitCursor = true;
        }

        /// <summary>
        /// Paints the message at once, as the work that follows holds the message loop.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                Refresh();
            }
        }
    }
}
