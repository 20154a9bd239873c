// Stands in for Crownwood DotNetMagic's TabControl: the WinForms TabControl, whose tabs the user can drag to another place.
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
    public delegate void SelectTabHandler(TabControl sender, TabPage newPage);
    public delegate void TabPageMovedHandler(TabControl sender, TabPage page, int newIndex);

    public enum VisualAppearance { MultiDocument, MultiBox }

    public class TabControl : System.Windows.Forms.TabControl
    {
        public enum HideTabsModes { ShowAlways }

        private TabPageCollection _tabPages;

        public new TabPageCollection TabPages
        {
            get { return _tabPages ?? (_tabPages = new TabPageCollection(this)); }
        }

        public new VisualAppearance Appearance
        {
            get { return base.Appearance == TabAppearance.Normal ? VisualAppearance.MultiDocument : VisualAppearance.MultiBox; }
            set { base.Appearance = value == VisualAppearance.MultiDocument ? TabAppearance.Normal : TabAppearance.FlatButtons; }
        }

        /// <summary>
        /// HideTabsMode, IDEPixelArea, IDEPixelBorder and ShowArrows are only stored in this stub
        /// and change nothing on screen, unlike DotNetMagic, where they set how the tabs, the
        /// border and the scroll arrows are drawn.
        /// </summary>
        public HideTabsModes HideTabsMode { get; set; }

        public bool IDEPixelArea { get; set; }

        public bool IDEPixelBorder { get; set; }

        public bool ShowArrows { get; set; }

        public bool PositionTop
        {
            get { return Alignment == TabAlignment.Top; }
            set { Alignment = value ? TabAlignment.Top : TabAlignment.Bottom; }
        }

        public new event SelectTabHandler SelectionChanged;

        public event TabPageMovedHandler TabPageMoved;

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var handler = SelectionChanged;
            if (handler != null)
                handler(this, SelectedTab as TabPage);
        }

        /// <summary>
        /// Dragging the selected tab over another tab moves it to that place.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var page = SelectedTab as TabPage;
            if (e.Button != MouseButtons.Left || page == null)
                return;
            for (var index = 0; index < base.TabPages.Count; ++index)
            {
                if (index == SelectedIndex || !GetTabRect(index).Contains(e.Location))
                    continue;
                base.TabPages.Remove(page);
                base.TabPages.Insert(index, page);
                SelectedTab = page;
                var handler = TabPageMoved;
                if (handler != null)
                    handler(this, page, index);
                return;
            }
        }
    }

    public class TabPageCollection : System.Windows.Forms.TabControl.TabPageCollection
    {
        public TabPageCollection(TabControl owner) : base(owner)
        {
        }
    }
}
