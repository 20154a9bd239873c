// Stands in for Crownwood DotNetMagic's TabPage: a WinForms TabPage that shows one control filling it.
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
    public class TabPage : System.Windows.Forms.TabPage
    {
        public TabPage()
        {
        }

        public TabPage(string title) : this(title, null, null)
        {
        }

        public TabPage(string title, Control control) : this(title, control, null)
        {
        }

        /// <summary>
        /// The image is dropped in this stub, unlike DotNetMagic, whose tab shows it.
        /// </summary>
        public TabPage(string title, Control control, Image image)
        {
            Title = title;
            Control = control;
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public Control Control
        {
            get { return Controls.Count > 0 ? Controls[0] : null; }
            set
            {
                Controls.Clear();
                if (value == null)
                    return;
                value.Dock = DockStyle.Fill;
                Controls.Add(value);
            }
        }

        /// <summary>
        /// Whether the page is its tab control's selected page.
        /// </summary>
        public bool Selected
        {
            get { return Parent is System.Windows.Forms.TabControl && ((System.Windows.Forms.TabControl)Parent).SelectedTab == this; }
            set
            {
                if (value && Parent is System.Windows.Forms.TabControl)
                    ((System.Windows.Forms.TabControl)Parent).SelectedTab = this;
            }
        }

        /// <summary>
        /// Only stored in this stub, unlike DotNetMagic, where Closable lets the close button close
        /// the page.
        /// </summary>
        public bool Closable { get; set; }

        public bool Hideable { get; set; }

        public string ToolTip
        {
            get { return ToolTipText; }
            set { ToolTipText = value; }
        }
    }
}
