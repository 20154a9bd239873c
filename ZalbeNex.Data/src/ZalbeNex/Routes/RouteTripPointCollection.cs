using System;
using System.Collections;

namespace ZalbeNex.Routes
{
    /// <summary>
    /// Add accepts any object; the indexer returns null for an item that is not a RouteTripPoint.
    /// </summary>
    public class RouteTripPointCollection : CollectionBase, ICloneable
    {
        public RouteTripPointCollection()
        {
        }

        public void Add(object value)
        {
            base.List.Add(value);
        }

        public RouteTripPoint this[int index]
        {
            // get
            get
            {
                return (base.List[index] as RouteTripPoint);
            }

            // set
            set
            {
                base.List[index] = value;
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Shallow copy: the clone has its own list holding the same point objects as the
        /// original.
        /// </summary>
        public object Clone()
        {
            RouteTripPointCollection clone = new RouteTripPointCollection();
            foreach (object point in base.List)
            {
                clone.Add(point);
            }
            return clone;
        }

        #endregion
    }
}
