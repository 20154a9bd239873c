// Stands in for Crownwood DotNetMagic's TitleBar: a label that shows the title (no buttons).
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
    public class TitleBar : Label
    {
        public TitleBar()
        {
            AutoSize = false;
            TextAlign = ContentAlignment.MiddleLeft;
            Buttons = new TitleBarButtons();
        }

        public TitleBarButtons Buttons { get; private set; }

        public bool ShowMinimizeButton { get; set; }

        public bool AllowFloating { get; set; }
    }

    /// <summary>
    /// Which buttons the title bar would show.
    /// </summary>
    public class TitleBarButtons
    {
        public bool CloseButton { get; set; }

        public bool CollapseButton { get; set; }

        public bool ContextButton { get; set; }

        public bool MaximizeButton { get; set; }
    }
}
