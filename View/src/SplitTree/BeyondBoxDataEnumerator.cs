/*
 * Enumerates a DataSplitter tree breadth-first like its base class, but it follows only the
 * children whose boxes do not intersect the fetch box, or all children when no box is set. Because
 * it re-declares IEnumerator<LinkedList<DataT>>, interface calls such as foreach reach this
 * MoveNext, while calls through a WithinBoxDataEnumerator-typed variable still reach the base one.
 */
using System.Collections.Generic;
using Data;
using SplitTree.Impl;


namespace SplitTree
{
	public class BeyondBoxDataEnumerator<DataT> : WithinBoxDataEnumerator<DataT>, IEnumerator<LinkedList<DataT>> where DataT :IBoxed
	{
		public BeyondBoxDataEnumerator (DataSplitter<DataT> splittedData, BoundingBox fetchBoundingBox) : 
			base (splittedData, fetchBoundingBox) {}
		public new bool MoveNext()
		{
            if (_queue.Count <= 0)
            {
                return false;
            }

            while (true)
            {
                if (_queue.Count <= 0)
                {
                    return false;
                }
                _current = _queue.Dequeue();

                foreach (DataSplitter<DataT> iChild in _current.Children)
                {
                    // A child that does intersect the box is never enqueued, so its whole subtree
                    // is skipped, even descendants lying outside the box.
                    if (_fetchBoundingBox == null || _fetchBoundingBox.HasIntercection(iChild.BoundingBox) == false)
                    {
                        _queue.Enqueue(iChild);
                    }
                }

                // The loop stops at the first node with a non-empty data list, so empty nodes
                // are dequeued and passed over without being yielded.
                if (_current.DataList.Count != 0)
                {
                    break;
                }
            }

			return true;
		}
	}
}
