/*
 * Keeps plan zones in a list and also chains them through Prev/Next as they are added, so
 * neighbour lookups can walk the chain without using indexes.
 */
using System.Collections;

namespace ZalbeNex.Data.Routes
{
    public class RoutePlanZoneCollection : CollectionBase
    {       

        #region Properties

        public RoutePlanZone this[int index]
        {
            get { return List[index] as RoutePlanZone; }
            set { List[index] = value; }
        }

        #endregion

        #region Methods

        public void Add(RoutePlanZone point)
		{
			// Links the new node after the current last one. Only Add maintains these links, so
			// the indexer setter leaves them unchanged, and point must not be null once the
			// collection is non-empty.
			if (Count > 0)
			{
				point.Prev = this[Count - 1];
				this[Count - 1].Next = point;
			}
			List.Add(point);
		}

		/// <summary>
		/// Walks backwards, skipping nodes without a MapZone, and returns null when none is found
		/// before the start of the chain. GetNextZone does the same forwards.
		/// </summary>
		public RoutePlanZone GetPrevZone(RoutePlanZone point)
		{
			RoutePlanZone curPoint = point.Prev;
			while (curPoint != null && curPoint.MapZone == null)
			    curPoint = curPoint.Prev;

			if (curPoint != null && curPoint.MapZone == null)
				curPoint = null;
			return curPoint;
		}

		public RoutePlanZone GetNextZone(RoutePlanZone point)
		{
			RoutePlanZone curPoint = point.Next;
			while (curPoint != null && curPoint.MapZone == null)
			    curPoint = curPoint.Next;

			if (curPoint != null && curPoint.MapZone == null)
				curPoint = null;
			return curPoint;
		}

		#endregion
    }
}
