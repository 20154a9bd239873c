/*
 * A struct storing a color's alpha, red, green and blue channels as plain int fields, with
 * conversions to and from System.Drawing.Color.
 */
namespace ZalbeNex.Data.Types
{
    using System.Drawing;

    public struct ColorEx
    {
        #region Fields

        public int A;

        public int R;

        public int G;

        public int B;

        #endregion

        #region Constructors and Destructors

        public ColorEx(Color color)
        {
            this.A = color.A;
            this.R = color.R;
            this.G = color.G;
            this.B = color.B;
        }

        #endregion

        #region Public Methods and Operators

        public static ColorEx FromColor(Color color)
        {
            return new ColorEx(color);
        }

        public Color ToColor()
        {
            // Color.FromArgb throws ArgumentException if any field has been set outside 0 to 255,
            // since nothing checks the fields on assignment.
            return Color.FromArgb(this.A, this.R, this.G, this.B);
        }

        public static ColorEx FromArgb(int a, int r, int g, int b)
        {
            return new ColorEx(Color.FromArgb(a, r, g, b));
        }

        #endregion
    }
}
