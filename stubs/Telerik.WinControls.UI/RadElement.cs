// Stands in for Telerik UI for WinForms (Telerik.WinControls): the element tree behind each control. Its look members
// (theme, shape, alignment, colours) hold their values and change nothing; the plain WinForms control draws.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls
{
    public enum RadAutoSizeMode { Default, WrapAroundChildren, FitToAvailableSize, Auto }

    public enum RadDropDownStyle { DropDown, DropDownList }

    /// <summary>A node of a control's element tree; designer code reaches it through GetChildAt.</summary>
    public class RadElement
    {
        public RadElement(params RadElement[] children)
        {
            Children = new List<RadElement>(children);
        }

        public List<RadElement> Children { get; }
        public RadElement GetChildAt(int index) => Children[index];

        public string Name { get; set; }
        public virtual string Text { get; set; }
        public string ToolTipText { get; set; }
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        public string KeyTip { get; set; }
        public StringCollection StringKeys { get; } = new StringCollection();
        public ContentAlignment Alignment { get; set; }
        public float AngleTransform { get; set; }
        public bool FlipText { get; set; }
        public Orientation TextOrientation { get; set; }
        public Padding Margin { get; set; }
        public Padding Padding { get; set; }
        public Rectangle ControlBounds { get; set; }
        public bool Enabled { get; set; } = true;
        public bool StretchHorizontally { get; set; }
        public bool StretchVertically { get; set; }
        public Size MaxSize { get; set; }
        public Size MinSize { get; set; }
        public RadAutoSizeMode AutoSizeMode { get; set; }
        public bool ApplyShapeToControl { get; set; }
        public bool ShowBorder { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
    }

    public class RadItem : RadElement
    {
        public RadItem(params RadElement[] children) : base(children) { }
    }

    public class RootRadElement : RadElement, System.ComponentModel.ISupportInitialize
    {
        void System.ComponentModel.ISupportInitialize.BeginInit() { } void System.ComponentModel.ISupportInitialize.EndInit() { }
        public RootRadElement(params RadElement[] children) : base(children) { }
    }

    /// <summary>The application's theme name (look only).</summary>
    public static class ThemeResolutionService
    {
        public static string ApplicationThemeName { get; set; }
    }
}

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState { Off, On, Indeterminate }
}

namespace Telerik.WinControls.Primitives
{
    public class FillPrimitive : RadElement
    {
        public Color BackColor2 { get; set; }
        public Color BackColor3 { get; set; }
        public Color BackColor4 { get; set; }
    }

    public class TextPrimitive : RadElement { }

    public class ToggleButtonPrimitive : RadElement
    {
        public ToggleState ToggleState { get; set; }
    }
}

namespace Telerik.WinControls.Data
{
    /// <summary>Only holds the namespace that the forms' using lines name; they use none of its types.</summary>
    internal static class NamespaceHolder { }
}

namespace Telerik.WinControls.Themes
{
    /// <summary>Only holds the namespace that the forms' using lines name; they use none of its types.</summary>
    internal static class NamespaceHolder { }
}
