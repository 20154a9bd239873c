// Stands in for Telerik UI for WinForms (Telerik.WinControls.UI): RadPageView on the WinForms TabControl, RadCommandBar on ToolStrip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public enum StripViewAlignment { Top, Bottom, Left, Right }
    public enum StripViewItemAlignment { Near, Center, Far }
    public enum ViewItemSizingMode { None, EqualWidth, EqualHeight, EqualSize }

    [Flags]
    public enum StripViewButtons { None = 0, Scroll = 1, Close = 2, ItemList = 4, All = 7 }

    public class RadPageViewStripElement : RadItem
    {
        public StripViewButtons StripButtons { get; set; }
    }

    public class RadPageViewPage : TabPage
    {
        public SizeF ItemSize { get; set; }
    }

    public class RadPageViewPageCollection : IEnumerable<RadPageViewPage>
    {
        private readonly TabControl.TabPageCollection _pages;
        internal RadPageViewPageCollection(TabControl.TabPageCollection pages) { _pages = pages; }

        public int Count => _pages.Count;
        public RadPageViewPage this[int index] => (RadPageViewPage)_pages[index];
        public void Add(RadPageViewPage page) => _pages.Add(page);
        public void AddRange(params RadPageViewPage[] pages) => _pages.AddRange(pages);
        public void Remove(RadPageViewPage page) => _pages.Remove(page);
        public void Clear() => _pages.Clear();
        public IEnumerator<RadPageViewPage> GetEnumerator() => _pages.Cast<RadPageViewPage>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RadPageView : TabControl, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RadPageView() { Pages = new RadPageViewPageCollection(TabPages); }

        public RootRadElement RootElement { get; } = new RootRadElement(new RadPageViewStripElement());
        /// <summary>
        /// The theme name is only stored here and no theme is applied, unlike Telerik.
        /// </summary>
        public string ThemeName { get; set; }
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);

        public RadPageViewPageCollection Pages { get; }
        public RadPageViewPage SelectedPage { get => (RadPageViewPage)SelectedTab; set => SelectedTab = value; }
        public event EventHandler SelectedPageChanged;

        public StripViewAlignment StripAlignment
        {
            get => (StripViewAlignment)Alignment;
            set => Alignment = (TabAlignment)value;
        }
        /// <summary>
        /// ItemAlignment, ItemSizingMode, ItemSpacing and ItemSize are only stored here, and the
        /// tabs keep the TabControl's layout, while in Telerik they lay out the strip.
        /// </summary>
        public StripViewItemAlignment ItemAlignment { get; set; }
        public ViewItemSizingMode ItemSizingMode { get; set; }
        public int ItemSpacing { get; set; }
        public new SizeF ItemSize { get; set; }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedPageChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RadToolStripItem : RadItem
    {
        public string DisplayName { get; set; }
        public bool DrawText { get; set; }
        public ImageLayout ImageLayout { get; set; }
    }

    /// <summary>A command bar button: shows as a ToolStripButton of its RadCommandBar.</summary>
    public class CommandBarButton : RadToolStripItem
    {
        internal readonly ToolStripButton Button = new ToolStripButton();

        public override string Text { get => Button.Text; set => Button.Text = value; }
        public Image Image { get => Button.Image; set => Button.Image = value; }
        public RadItem DefaultItem { get; set; }
        public event EventHandler Click { add => Button.Click += value; remove => Button.Click -= value; }
    }

    public class CommandBarStripElement : RadItem
    {
        public string DisplayName { get; set; }
        public List<RadItem> Items { get; } = new List<RadItem>();
    }

    public class CommandBarRowElement : RadItem
    {
        public List<CommandBarStripElement> Strips { get; } = new List<CommandBarStripElement>();
    }

    /// <summary>Shows the buttons of its rows' strips, a separator between strips.</summary>
    public class RadCommandBar : ToolStrip, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public List<CommandBarRowElement> Rows { get; } = new List<CommandBarRowElement>();

        /// <summary>
        /// The strips are read once, when the control is created, so later changes to Rows are not
        /// shown, unlike Telerik, which updates the bar.
        /// </summary>
        protected override void OnCreateControl()
        {
            Items.Clear();
            foreach (var strip in Rows.SelectMany(r => r.Strips))
            {
                if (Items.Count > 0) Items.Add(new ToolStripSeparator());
                foreach (var button in strip.Items.OfType<CommandBarButton>()) Items.Add(button.Button);
            }
            base.OnCreateControl();
        }
    }
}
