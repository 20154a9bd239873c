using System;
using System.Windows.Forms;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Controls.Common
{
    /// <summary>
    /// Choice of a folder: typed in, or picked with the folder browser.
    /// </summary>
    public class DirSelectForm : DialogWithButtonsBaseForm
    {
        private readonly TextBox _directoryTextBox;

        public DirSelectForm(string directory)
        {
            Text = "Выбор папки";
            _directoryTextBox = new TextBox { Dock = DockStyle.Fill, Text = directory, Name = "directoryTextBox" };
            var browseButton = new Button { Dock = DockStyle.Right, Text = "...", Width = 30 };
            browseButton.Click += BrowseButtonClick;
            BaseRadPanel.Controls.Add(_directoryTextBox);
            BaseRadPanel.Controls.Add(browseButton);
            ClientSize = new System.Drawing.Size(420, 90);
        }

        /// <summary>
        /// The folder chosen; null when none is given.
        /// </summary>
        public string SelectedDirectory
        {
            get { return _directoryTextBox.Text.Length > 0 ? _directoryTextBox.Text : null; }
        }

        private void BrowseButtonClick(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = _directoryTextBox.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _directoryTextBox.Text = dialog.SelectedPath;
                }
            }
        }
    }
}
