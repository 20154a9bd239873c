/*
 * Holds route periods in insertion order and answers time queries over them: which period covers
 * an instant, and which periods, cut to a window, cover an interval. Elements are added untyped
 * but read back as RoutePeriodBase, so the LINQ queries in GetInterval run over the typed
 * enumerator.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace ZalbeNex.Data.Routes
{
    public class RoutePeriodCollection : CollectionBase, IEnumerable<RoutePeriodBase>
    {
    	/// <summary>
    	/// Any object is accepted. The indexer returns null for an element that is not a period,
    	/// while the enumerator's direct cast throws on it.
    	/// </summary>
    	public void Add(object value)
    	{
    		List.Add(value);
    	}

    	public RoutePeriodBase this[int index]
         {
            get { return List[index] as RoutePeriodBase; }
            set { List[index] = value; }
         }

    	public void AddRange(IEnumerable<RoutePeriodBase> list)
         {
			foreach (RoutePeriodBase o in list)
			{
				List.Add(o);
			}
         }

		public RoutePeriodBase GetCurrentPeriod(DateTime currentTime)
		{
			foreach (var o in List)
			{
				// Begin is exclusive and End is inclusive, so at a boundary instant the period
				// ending there is chosen; the first match in list order wins.
				if (((RoutePeriodBase)o).BeginDateTime < currentTime && ((RoutePeriodBase)o).EndDateTime >= currentTime)
				{
					return ((RoutePeriodBase)o);
				}
			}
			return null;
		}

		public IEnumerator<RoutePeriodBase> GetEnumerator()
		{
			foreach (var list in List)
			{
				yield return (RoutePeriodBase)list;
			}
		}

    	public void Remove(RoutePeriodBase routePeriodBase)
    	{
    		List.Remove(routePeriodBase);
    	}

        /// <summary>
        /// Возвращает список периодов покрывающих interval
        /// </summary>
        public List<RoutePeriodBase> GetInterval(DateTime beginDateTime, DateTime endDateTime)
        {
            List<RoutePeriodBase> periods = new List<RoutePeriodBase>();

            // Picks the period that contains the interval start (Begin <= start < End) and
            // truncates it to the window.
            RoutePeriodBase period = this.Where(p => p.BeginDateTime <= beginDateTime && p.EndDateTime > beginDateTime).Select(p => p.Truncate(beginDateTime, endDateTime)).FirstOrDefault();
            if (period != null)
            {
                periods.Add(period);
            }

            // Periods strictly inside the interval are added uncut.
            periods.AddRange(this.Where(p => p.BeginDateTime > beginDateTime && p.EndDateTime < endDateTime));

            // Period that contains the interval end, unless it already contains the interval start.
            period = this.Where(p => p.BeginDateTime > beginDateTime && p.BeginDateTime < endDateTime && p.EndDateTime >= endDateTime).Select(p => p.Truncate(beginDateTime, endDateTime)).FirstOrDefault();
            if (period != null)
            {
                periods.Add(period);
            }

            periods = periods.Distinct().ToList();
            // Result order is the start period, then inner periods in collection order, then the
            // end period.
            return periods;
        }

    }
}
