using System;
using System.Windows;

// ReSharper disable once CheckNamespace
namespace Data
{
    /// <summary>
    /// A 2D vector, in map metres (X east, Y north) or in screen pixels.
    /// </summary>
    public struct Vector
    {
        public Vector(double x, double y) : this()
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// The vector from the origin to the point.
        /// </summary>
        public Vector(Point p) : this(p.X, p.Y)
        {
        }

        /// <summary>
        /// The vector from p0 to p1.
        /// </summary>
        public Vector(Point p0, Point p1) : this(p1.X - p0.X, p1.Y - p0.Y)
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Length
        {
            get { return Math.Sqrt(X * X + Y * Y); }
        }

        public static Vector operator +(Vector a, Vector b)
        {
            return new Vector(a.X + b.X, a.Y + b.Y);
        }

        public static Vector operator -(Vector a, Vector b)
        {
            return new Vector(a.X - b.X, a.Y - b.Y);
        }

        public static Vector operator *(Vector v, double k)
        {
            return new Vector(v.X * k, v.Y * k);
        }

        public static Vector operator /(Vector v, double k)
        {
            return new Vector(v.X / k, v.Y / k);
        }

        public static explicit operator Vector(Point p)
        {
            return new Vector(p);
        }

        public static explicit operator Point(Vector v)
        {
            return new Point(v.X, v.Y);
        }
    }
}
