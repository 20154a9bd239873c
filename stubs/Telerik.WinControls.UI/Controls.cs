// Stands in for Telerik UI for WinForms (Telerik.WinControls.UI): each control is the plain WinForms control that matches it,
// with the Telerik members that the project's forms use. RootElement, ThemeName and the element tree hold values only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Telerik-named members here read and write the inherited WinForms ones: ToggleState maps to
    /// CheckState or Checked, SelectedValue to the selected item, and TextAlignment to TextAlign.
    /// The Telerik events are raised from the WinForms change overrides. GetChildAt passes its
    /// index to RootElement, whose elements are built in each control's constructor or initializer,
    /// and the BeginInit and EndInit that designer code calls do nothing.
    /// </summary>
    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(ToggleState toggleState) { ToggleState = toggleState; }
        public ToggleState ToggleState { get; }
    }

    public class RadForm : Form, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
    }

    public class RadButtonElement : RadItem
    {
        public RadButtonElement() : base(new FillPrimitive(), new TextPrimitive()) { }
    }

    public class RadCheckBoxElement : RadButtonElement
    {
        public RadCheckBoxElement() { Children[0] = new ToggleButtonPrimitive(); }
    }

    public class RadButton : Button, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RadButton() { RootElement = new RootRadElement(ButtonElement); }
        public RootRadElement RootElement { get; }
        public string ThemeName { get; set; }
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public RadButtonElement ButtonElement { get; } = new RadButtonElement();
        public string ToolTipText { get; set; }
    }

    public class RadCheckBox : CheckBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RootRadElement RootElement { get; } = new RootRadElement(new RadCheckBoxElement());
        public string ThemeName { get; set; }
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);

        public event StateChangedEventHandler ToggleStateChanged;
        public bool IsChecked { get => Checked; set => Checked = value; }
        public ToggleState ToggleState { get => (ToggleState)CheckState; set => CheckState = (CheckState)value; }

        private ToggleState _raised;

        // Mono and .NET raise CheckedChanged and CheckStateChanged in different cases: each change is told once.
        protected override void OnCheckStateChanged(EventArgs e) { base.OnCheckStateChanged(e); RaiseToggleStateChanged(); }
        protected override void OnCheckedChanged(EventArgs e) { base.OnCheckedChanged(e); RaiseToggleStateChanged(); }

        private void RaiseToggleStateChanged()
        {
            if (_raised == ToggleState) return;
            _raised = ToggleState;
            ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(ToggleState));
        }
    }

    public class RadRadioButton : RadioButton, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RootRadElement RootElement { get; } = new RootRadElement(new RadCheckBoxElement());
        public string ThemeName { get; set; }

        public event StateChangedEventHandler ToggleStateChanged;
        public bool IsChecked { get => Checked; set => Checked = value; }
        public ToggleState ToggleState { get => Checked ? ToggleState.On : ToggleState.Off; set => Checked = value == ToggleState.On; }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(ToggleState));
        }
    }

    public class RadTextBox : TextBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public HorizontalAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }
    }

    public class RadLabel : Label, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RootRadElement RootElement { get; } = new RootRadElement(new TextPrimitive());
        public string ThemeName { get; set; }
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public ContentAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }
    }

    public class RadLabelElement : RadItem
    {
        internal readonly ToolStripStatusLabel Label = new ToolStripStatusLabel();
        public override string Text { get => Label.Text; set => Label.Text = value; }
        public bool TextWrap { get; set; }
    }

    public class RadPanelElement : RadItem
    {
        public RadPanelElement() : base(new FillPrimitive()) { }
    }

    public class RadPanel : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RadPanel() { RootElement = new RootRadElement(PanelElement); }
        public RootRadElement RootElement { get; }
        public string ThemeName { get; set; }
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public RadPanelElement PanelElement { get; } = new RadPanelElement();
    }

    public enum RadGroupBoxStyle { Standard, Office }
    public enum GroupBoxStyle { Standard, Office, ThemeAware }
    public enum HeaderAlignment { Near, Center, Far }

    public class GroupBoxItemContainer : RadItem
    {
        public GroupBoxItemContainer(params RadElement[] children) : base(children) { }
    }

    public class RadGroupBoxElement : RadItem
    {
        public RadGroupBoxElement()
            : base(new GroupBoxItemContainer(), new GroupBoxItemContainer(new GroupBoxItemContainer()), new GroupBoxItemContainer()) { }
        public GroupBoxStyle GroupBoxStyle { get; set; }
        public HeaderAlignment HeaderAlignment { get; set; }
        public HorizontalAlignment HeaderTextAlignment { get; set; }
        public HorizontalAlignment FooterTextAlignment { get; set; }
    }

    public class RadGroupBox : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RootRadElement RootElement { get; } = new RootRadElement(new RadGroupBoxElement());
        public string ThemeName { get; set; }
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public string HeaderText { get => Text; set => Text = value; }
        /// <summary>
        /// The style, header alignment, margin, image and footer settings are only kept, and the
        /// header is drawn as a plain GroupBox caption in its usual place, whereas Telerik draws
        /// the header and footer in the chosen style and alignment.
        /// </summary>
        public RadGroupBoxStyle GroupBoxStyle { get; set; }
        public HeaderAlignment HeaderAlignment { get; set; }
        public Padding HeaderMargin { get; set; }
        // The forms set these to a HorizontalAlignment or (older designer code) a ContentAlignment.
        public Enum HeaderTextAlignment { get; set; }
        public Enum FooterTextAlignment { get; set; }
        public int HeaderImageIndex { get; set; }
        public string HeaderImageKey { get; set; }
        public int FooterImageIndex { get; set; }
        public string FooterImageKey { get; set; }
    }

    public class RadDateTimePicker : DateTimePicker, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        public DateTime NullDate { get; set; }
        public int LeftMargin { get; set; }

        /// <summary>The designers write the text in their own culture before the Value: a text this culture does not read leaves the value.</summary>
        public override string Text
        {
            get => base.Text;
            set { try { base.Text = value; } catch (FormatException) { } }
        }
    }

    public class RadSpinEditor : NumericUpDown
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public bool ShowBorder { get; set; }
        public bool InterceptMouseWheel { get; set; } = true;
        public bool ShowValueLabel { get; set; }
        public ContentAlignment SpinAlignment { get; set; }
    }

    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public new RadDropDownStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown;
            set => base.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }
        /// <summary>
        /// FilterExpression is only kept, so every item stays in the list, unlike Telerik's
        /// drop-down list, which shows only the items the expression matches.
        /// </summary>
        public string FilterExpression { get; set; }
        public new event PositionChangedEventHandler SelectedIndexChanged;

        /// <summary>With no ValueMember, the value is the item itself; a value that no item holds leaves the selection</summary>
        public new object SelectedValue
        {
            get => string.IsNullOrEmpty(ValueMember) ? SelectedItem : base.SelectedValue;
            set
            {
                if (!string.IsNullOrEmpty(ValueMember)) base.SelectedValue = value;
                else if (Items.IndexOf(value) >= 0) SelectedIndex = Items.IndexOf(value);
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(SelectedIndex));
        }
    }

    public class RadComboBox : ComboBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public new RadDropDownStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown;
            set => base.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }
    }

    public class RadListControl : ListBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public bool CaseSensitiveSort { get; set; }

        /// <summary>
        /// A List is bound as an array of its item type, whose members every item has (Mono reads a list's items
        /// through the first item's class, which fails on items of other classes)
        /// </summary>
        public new object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                var list = value as IList;
                var type = value?.GetType();
                if (list != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var items = Array.CreateInstance(type.GetGenericArguments()[0], list.Count);
                    list.CopyTo(items, 0);
                    value = items;
                }
                base.DataSource = value;
            }
        }
        private object _dataSource;
    }

    public class RadWaitingBar : ProgressBar, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public int WaitingSpeed { get => MarqueeAnimationSpeed; set => MarqueeAnimationSpeed = value; }
        public void StartWaiting() => Style = ProgressBarStyle.Marquee;
        public void StopWaiting() => Style = ProgressBarStyle.Blocks;
    }

    public class SplitPanelSizeInfo
    {
        public SizeF AutoSizeScale { get; set; }
        public Size SplitterCorrection { get; set; }
    }

    public class SplitPanel : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public SplitPanelSizeInfo SizeInfo { get; } = new SplitPanelSizeInfo();
    }

    /// <summary>Lays its split panels side by side, each of equal width plus its SizeInfo correction.</summary>
    public class RadSplitContainer : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public int SplitterWidth { get; set; } = 4;

        /// <summary>
        /// Panels go left to right only and the splitter gaps cannot be dragged, unlike Telerik's
        /// container, which can also stack panels vertically and lets the user move its splitters;
        /// AutoSizeScale is ignored. Example: a width of 300, two panels and a splitter of 4 give
        /// (300 - 4) / 2 = 148 for each panel, with the second at x 152.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int n = Controls.Count, x = 0;
            if (n == 0) return;
            int width = (ClientSize.Width - SplitterWidth * (n - 1)) / n;
            foreach (Control c in Controls)
            {
                int w = width + ((c as SplitPanel)?.SizeInfo.SplitterCorrection.Width ?? 0);
                c.SetBounds(x, 0, Math.Max(0, w), ClientSize.Height);
                x += w + SplitterWidth;
            }
        }
    }

    public enum RadStatusBarLayoutStyle { Stack, Overflow }

    /// <summary>Items of a status strip: each label element shows as a status label.</summary>
    public class RadItemCollection : Collection<RadItem>
    {
        private readonly ToolStrip _owner;
        internal RadItemCollection(ToolStrip owner) { _owner = owner; }
        public void AddRange(params RadItem[] items) { foreach (var item in items) Add(item); }

        /// <summary>
        /// Only label elements reach the strip. Other items are kept in the collection but never
        /// shown, and removing or replacing an item leaves the strip unchanged, whereas Telerik's
        /// status strip shows and updates every item it holds.
        /// </summary>
        protected override void InsertItem(int index, RadItem item)
        {
            base.InsertItem(index, item);
            if (item is RadLabelElement label) _owner.Items.Add(label.Label);
        }
    }

    public class RadStatusStrip : StatusStrip, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public RadStatusStrip() { Items = new RadItemCollection(this); }
        public new RadItemCollection Items { get; }
        public RadStatusBarLayoutStyle LayoutStyle { get; set; }
        public void SetSpring(RadItem item, bool spring) { if (item is RadLabelElement label) label.Label.Spring = spring; }
    }
}

namespace Telerik.WinControls.UI.Data
{
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int position) { Position = position; }
        public int Position { get; }
    }
}
