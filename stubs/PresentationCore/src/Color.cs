// Stand-in for WPF's System.Windows.Media.Color and Colors (PresentationCore), which Mono lacks: the members that
// the WinForms and library code calls at run time. The projects compile against net48's PresentationCore.
namespace System.Windows.Media
{
    /// <summary>
    /// An sRGB colour, one byte per channel. Two colours are equal when their channels are.
    /// </summary>
    public struct Color
    {
        private byte _a;
        private byte _r;
        private byte _g;
        private byte _b;

        public byte A
        {
            get { return _a; }
        }

        public byte R
        {
            get { return _r; }
        }

        public byte G
        {
            get { return _g; }
        }

        public byte B
        {
            get { return _b; }
        }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color {_a = a, _r = r, _g = g, _b = b};
        }
    }

    /// <summary>
    /// The named colours that the code uses, with WPF's values.
    /// </summary>
    public sealed class Colors
    {
        private Colors()
        {
        }

        /// <summary>
        /// #FF90EE90.
        /// </summary>
        public static Color LightGreen
        {
            get { return Color.FromArgb(0xFF, 0x90, 0xEE, 0x90); }
        }
    }
}
