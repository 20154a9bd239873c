/*
 * Hands out drawing colors, first from a fixed palette and then from random colors. The
 * constructor fills the palette with seven known colors at the given alpha, and each GetQueueColor
 * call removes the palette's head and returns it, so an instance yields the palette once, in
 * order. The static helpers draw random RGB bytes from a cryptographic generator and never read or
 * change an instance palette.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography;
using System.Linq;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public class PaintKit
    {
        /// <summary>
        /// Consumed from the front by GetQueueColor; it only shrinks and is never refilled.
        /// </summary>
        private List<Color> _palette;
        private int _alpha;

        public PaintKit(int alpha)
        {
            _alpha = alpha;
            InitPalette(alpha);
        }
        private void InitPalette(int alpha)
        {
            _palette = new List<Color>
            {
                Color.FromArgb(alpha, Color.FromKnownColor(KnownColor.Green)), 
                Color.FromArgb(alpha, Color.FromKnownColor(KnownColor.Yellow)), 
                Color.FromArgb(alpha, Color.FromKnownColor(KnownColor.Red)),
                Color.FromArgb(alpha, Color.FromKnownColor(KnownColor.Blue)),
                Color.FromArgb(alpha, Color.FromKnownColor(KnownColor.Brown)),
                Color.FromArgb(alpha, Color.FromKnownColor(KnownColor.DarkOrange)),
                Color.FromArgb(alpha, Color.FromKnownColor(KnownColor.Purple)),
                
            };
        }
        
        /// <summary>
        /// The returned Pen is IDisposable and belongs to the caller.
        /// </summary>
        public Pen GetQueuePen()
        {
            return new Pen(GetQueueColor());
        }

        /// <summary>
        /// Example: the first seven calls return Green, Yellow, Red, Blue, Brown, DarkOrange and
        /// Purple in that order; the eighth and later calls return random colors with the stored
        /// alpha.
        /// </summary>
        public Color GetQueueColor()
        {
            Color color;
            if (_palette.Count != 0)
            {
                color = _palette.First();
                _palette.RemoveAt(0);
            }
            else
            {
                color = GetRandomTransparentColor(_alpha);
            }
            return color;
        }

        public static Pen GetRandomColorPen(int alpha)
        {
            return new Pen(GetRandomTransparentColor(alpha));
        }

        /// <summary>
        /// The three random bytes become red, green and blue; alpha must lie between 0 and 255, or
        /// Color.FromArgb throws.
        /// </summary>
        public static Color GetRandomTransparentColor(int alpha)
        {
            var bytes = GenerateRandomByteArray();
            return Color.FromArgb(alpha, bytes[0], bytes[1], bytes[2]);
        }

        private static byte[] GenerateRandomByteArray()
        {
            var provide = RandomNumberGenerator.Create();
            var bytes = new byte[3];
            provide.GetBytes(bytes);
            return bytes;
        }

        /// <summary>
        /// The three-argument FromArgb overload gives a fully opaque color.
        /// </summary>
        public static Color GetRandomColor()
        {
            var bytes = GenerateRandomByteArray();
            return Color.FromArgb(bytes[0], bytes[1], bytes[2]);
        }
    }
}
