/*
 * Keeps Shedule items in CollectionBase's inner list; Add appends at the end and the indexer casts
 * items back.
 */
using System.Collections;

namespace ZalbeNex.RouteControl
{
    public class SheduleCollection : CollectionBase
    {
        public void Add(Shedule item)
        {
            List.Add(item);
        }

        public Shedule this[int index]
        {
            get { return (Shedule)List[index]; }
            set { List[index] = value; }
        }
    }
}
