/*
 * A pair of numbers naming a trip within a route track. RouteTripOrderCollection.Contains matches
 * both numbers together.
 */
namespace ZalbeNex.Routes
{
	public class RouteTripOrder
	{
        private int routeTrackNumber;
		private int routeTripNumber;

        /// <summary>
        /// Leaves both numbers at zero.
        /// </summary>
        public RouteTripOrder()
        {
        }

        public RouteTripOrder(int set_trackNumber, int set_tripNumber)
        {
            routeTrackNumber = set_trackNumber;
            routeTripNumber = set_tripNumber;
        }

        public int RouteTrackNumber
        {
            get
            {
                return routeTrackNumber;
            }
            set
            {
                routeTrackNumber = value;
            }
        }
		public int RouteTripNumber
        {
            get
            {
                return routeTripNumber;
            }
            set
            {
                routeTripNumber = value;
            }
        }
	}
}
