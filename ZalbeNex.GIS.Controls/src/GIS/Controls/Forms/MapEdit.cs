using System.Windows.Forms;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.GIS.Controls.Forms
{
    /// <summary>
    /// Ввод имени карты или адресной базы; заголовок окна задаёт вызывающий.
    /// </summary>
    public class MapEdit : DialogWithButtonsBaseForm
    {
        private readonly TextBox _mapNameTextBox;

        public MapEdit()
        {
            _mapNameTextBox = new TextBox { Dock = DockStyle.Top, Name = "mapNameTextBox" };
            BaseRadPanel.Controls.Add(_mapNameTextBox);
            BaseRadPanel.Controls.Add(new Label { Dock = DockStyle.Top, Text = "Имя карты" });
            ClientSize = new System.Drawing.Size(320, 110);
        }

        /// <summary> Имя карты. </summary>
        public string MapName
        {
            get { return _mapNameTextBox.Text; }
            set { _mapNameTextBox.Text = value; }
        }
    }
}
