/*
 * Clips a line segment to the rectangle from (0,0) to a given size using Cohen–Sutherland
 * outcodes.
 */
using System.Windows;

namespace MyLib.Alg
{
    public class CSRectCut
    {
		/// <summary>
		/// Outcode bits are 1 for left of 0, 2 for right of Width, 4 for above 0 and 8 for below
		/// Height; returning early on 4 skips the 8 test.
		/// </summary>
		private static int CSCode(Point p, Size scSize)
		{
			int code = 0;

			if(p.X < 0)
				code += 1;
			else if(p.X > scSize.Width)
				code += 2;

			if (p.Y < 0)
				return code + 4;

			if (p.Y > scSize.Height)
				code += 8;

			return code;
		}

		// Cohen-Sutherland algorithm
		public static bool V_CSClip(ref Point p0, ref Point p1, Size scSize)
        {
			const double xmin = 0;
			double xmax = scSize.Width;		
			const double ymin = 0;
			double ymax = scSize.Height;
			double x0 = p0.X;
			double x = p1.X;
			double y0 = p0.Y;
			double y = p1.Y;

			bool visible = false;
			double dydx = 0, dxdy = 0;

			int code1 = CSCode(p1, scSize);
			int code0 = CSCode(p0, scSize);

			double dx = x - x0;
			double dy = y - y0;

			// A zero-length segment is rejected outright, even when it lies inside.
			if (dx != 0)
				dydx = dy / dx;
			else if (dy == 0)
				return false;

			if (dy != 0)
				dxdy = dx / dy;

			// At most five passes are made, and a segment still undecided after them counts as
			// invisible. On a 100x100 area, (-50,50)-(50,50) moves p0 to (0,50) and is accepted on
			// the next pass.
			for (int attempt = 4; attempt >= 0; attempt--)
			{
				if ((code0 & code1) != 0)
					break;
				else if (code0 == 0 && code1 == 0)
				{
					visible = true;
					break;
				}
				// The outside point is always the one moved, so p0 and p1 can come back swapped
				// relative to the input.
				if (code0 == 0)
				{
					int tmp = code0;
					code0 = code1;
					code1 = tmp;

					double temp = x0;
					x0 = x;
					x = temp;

					temp = y0;
					y0 = y;
					y = temp;
				}

				if ((code0 & 0x1) != 0)
				{
					y0 += dydx * (xmin - x0);
					x0 = xmin;
				}
				else if ((code0 & 0x2) != 0)
				{
					y0 += dydx * (xmax - x0);
					x0 = xmax;
				}
				else if ((code0 & 0x4) != 0)
				{
					x0 += dxdy * (ymin - y0);
					y0 = ymin;
				}
				else if ((code0 & 0x8) != 0)
				{
					x0 += dxdy * (ymax - y0);
					y0 = ymax;
				}

				code0 = CSCode(new Point(x0, y0), scSize);
			}

			if (visible)
			{
				p0 = new Point(x0, y0);
				p1 = new Point(x, y);
			}

			return visible;
		}
    }
}
