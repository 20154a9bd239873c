// Stand-in for WPF's font description types (PresentationCore), which Mono lacks: the members that the WinForms
// code's static fields build at run time (ZalbeNex.GIS.Controls's GisRenderer keeps a Typeface for its WPF canvas). They hold
// their values and measure or draw nothing.
namespace System.Windows
{
    /// <summary>
    /// A font's style (normal, italic, oblique), by its number.
    /// </summary>
    public struct FontStyle
    {
        internal int Style;
    }

    /// <summary>
    /// A font's weight, 1 to 999.
    /// </summary>
    public struct FontWeight
    {
        internal int Weight;
    }

    /// <summary>
    /// A font's stretch, 1 to 9.
    /// </summary>
    public struct FontStretch
    {
        internal int Stretch;
    }

    /// <summary>
    /// The font styles that the code uses.
    /// </summary>
    public static class FontStyles
    {
        public static FontStyle Normal
        {
            get { return new FontStyle { Style = 0 }; }
        }
    }

    /// <summary>
    /// The font weights that the code uses, with WPF's values.
    /// </summary>
    public static class FontWeights
    {
        public static FontWeight Normal
        {
            get { return new FontWeight { Weight = 400 }; }
        }
    }

    /// <summary>
    /// The font stretches that the code uses, with WPF's values.
    /// </summary>
    public static class FontStretches
    {
        public static FontStretch Normal
        {
            get { return new FontStretch { Stretch = 5 }; }
        }
    }
}

namespace System.Windows.Media
{
    /// <summary>
    /// A font family, by its name.
    /// </summary>
    public class FontFamily
    {
        public FontFamily(string familyName)
        {
            Source = familyName;
        }

        public string Source { get; private set; }
    }

    /// <summary>
    /// A family with its style, weight and stretch.
    /// </summary>
    public class Typeface
    {
        public Typeface(FontFamily fontFamily, FontStyle style, FontWeight weight, FontStretch stretch)
        {
            FontFamily = fontFamily;
            Style = style;
            Weight = weight;
            Stretch = stretch;
        }

        public FontFamily FontFamily { get; private set; }
        public FontStyle Style { get; private set; }
        public FontWeight Weight { get; private set; }
        public FontStretch Stretch { get; private set; }
    }
}
