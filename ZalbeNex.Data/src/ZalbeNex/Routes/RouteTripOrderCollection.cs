/*
 * A typed list of trip orders built on CollectionBase. Items are added, removed and indexed as
 * RouteTripOrder.
 */
using System.Collections;

namespace ZalbeNex.Routes
{
	public class RouteTripOrderCollection : CollectionBase
	{
        public RouteTripOrderCollection()
        {
        }

        public void Add(RouteTripOrder value)
        {
            base.List.Add(value);
        }

        /// <summary>
        /// Linear scan that stops at the first order matching both the track and trip numbers. An
        /// empty collection gives false.
        /// </summary>
        public bool Contains(int routeNumber, int tripNumber)
        {
            bool ret = false;

            for (int i = 0; i < Count; i++)
            {
                if (this[i].RouteTrackNumber == routeNumber && this[i].RouteTripNumber == tripNumber)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// RouteTripOrder does not override Equals, so only the same instance matches.
        /// </summary>
        public void Remove(RouteTripOrder order)
        {
            base.List.Remove(order);
        }

        public RouteTripOrder this[int index]
        {
            // get
            get
            {
                return (base.List[index] as RouteTripOrder);
            }

            // set
            set
            {
                base.List[index] = value;
            }
        }
	}
}
