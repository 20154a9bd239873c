/*
 * Typed wrapper over CollectionBase that keeps Route objects in insertion order; each method
 * forwards to the inner list, so Contains, IndexOf and Remove use that list's equality.
 */
using System.Collections;
using System.Linq;

namespace ZalbeNex.Data.Routes
{
    public class RouteCollection : CollectionBase
    {
        public Route this[int index]
        {
            // The as-cast yields null for an element that is not a Route instead of throwing.
            get { return List[index] as Route; }
        }

        public Route Add(Route value)
        {
            List.Add(value);
            // Returning the argument lets a caller create, add and keep a route in one expression.
            return value;
        }

        public void AddRange(Route[] values)
        {
            foreach (Route route in values)
            {
                Add(route);
            }
        }

        public bool Contains(Route value)
        {
            return List.Contains(value);
        }

        public int IndexOf(Route value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, Route value)
        {
            List.Insert(index, value);
        }

        public void Remove(Route value)
        {
            List.Remove(value);
        }

    }
}
