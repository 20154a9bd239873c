using System;

// ReSharper disable once CheckNamespace
namespace Data
{
    /// <summary>
    /// An axis-aligned box in map metres, from Min (left, bottom) to Max (right, top).
    /// </summary>
    public class BoundingBox
    {
        public BoundingBox(Vector min, Vector max)
        {
            Min = min;
            Max = max;
        }

        public BoundingBox(BoundingBox box) : this(box.Min, box.Max)
        {
        }

        public Vector Min { get; private set; }

        public Vector Max { get; private set; }

        public Vector Center
        {
            get { return new Vector((Min.X + Max.X) / 2, (Min.Y + Max.Y) / 2); }
        }

        public Vector Extent
        {
            get { return Max - Min; }
        }

        /// <summary>
        /// True when the boxes share at least one point; touching edges count.
        /// </summary>
        public bool HasIntercection(BoundingBox box)
        {
            return box.Min.X <= Max.X && Min.X <= box.Max.X && box.Min.Y <= Max.Y && Min.Y <= box.Max.Y;
        }

        /// <summary>
        /// Widens this box to hold the given one too.
        /// </summary>
        public void Merge(BoundingBox box)
        {
            Min = new Vector(Math.Min(Min.X, box.Min.X), Math.Min(Min.Y, box.Min.Y));
            Max = new Vector(Math.Max(Max.X, box.Max.X), Math.Max(Max.Y, box.Max.Y));
        }
    }
}
