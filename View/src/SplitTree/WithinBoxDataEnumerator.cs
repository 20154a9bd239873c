/*
 * Walks a DataSplitter tree breadth-first with a queue that starts with the root. Each MoveNext
 * dequeues one node, makes it current, and enqueues the children whose boxes intersect the fetch
 * box, or all children when that box is null. Current is the node's data list, which can be empty
 * for nodes that pass their items down. The fields are protected so BeyondBoxDataEnumerator can
 * reuse this queue with another child filter.
 */
using System.Collections;
using System.Collections.Generic;
using Data;
using SplitTree.Impl;


namespace SplitTree
{
  	public class WithinBoxDataEnumerator<DataT> : IEnumerator<LinkedList<DataT>> where DataT : IBoxed
	{
		protected DataSplitter<DataT> _current = null;
		protected BoundingBox _fetchBoundingBox = null;
		protected Queue<DataSplitter<DataT>> _queue = null;
		protected DataSplitter<DataT> _root = null;

		public WithinBoxDataEnumerator (DataSplitter<DataT> splittedData, BoundingBox fetchBoundingBox)
		{
			_root = splittedData;
			_fetchBoundingBox = fetchBoundingBox;
			Reset();
		}
		/// <summary>
		/// After Dispose the queue is null, so a later MoveNext throws.
		/// </summary>
		public void Dispose()
		{
			_current = null;
			_root = null;
			_fetchBoundingBox = null;
			_queue = null;
		}
		public bool MoveNext()
		{
            if (_queue.Count <= 0)
            {
                return false;
            }
			_current = _queue.Dequeue();

            foreach (DataSplitter<DataT> iChild in _current.Children)
            {
                if (_fetchBoundingBox == null || _fetchBoundingBox.HasIntercection(iChild.BoundingBox))
                {
                    _queue.Enqueue(iChild);
                }
            }

			return true;
		}
		public void Reset()
		{
			_queue = new Queue <DataSplitter<DataT>>();

			setCurrent (_root);
		}
		private void setCurrent (DataSplitter<DataT> current)
		{
			_current = null;
			// The root is always the starting node, whatever argument is passed.
			_queue.Enqueue (_root);
		}
		public LinkedList<DataT> Current
		{
			get
			{
				// Reading Current before the first successful MoveNext throws
				// NullReferenceException because _current is null.
				return _current.DataList;
			}
		}
		object IEnumerator.Current
		{
			get
			{
				return Current;
			}
		}
	}
}
