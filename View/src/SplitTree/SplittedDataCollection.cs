/*
 * Holds a root DataSplitter, passes added items to it, and enumerates the data lists of its nodes
 * breadth-first. EnumeratorType chooses whether traversal follows children that intersect the map
 * box or children that do not. MapBoundingBoxMetres sets that box for each new enumerator, and
 * null means every child is followed. Items should be added before Split, because a root that
 * actually splits rejects further AddData with an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Data;
using SplitTree.Impl;


namespace SplitTree
{
	public class SplittedDataCollection<DataT> : IEnumerable<LinkedList<DataT>> where DataT : IBoxed
	{
		private EnumeratorType _enumeratorType;
		private bool _isSplitted;
		private Data.BoundingBox _mapBoundingBox;
		public DataSplitter <DataT> _splittedData;
		public int MaxDeepthEnumeration;

		public SplittedDataCollection()
		{
			_splittedData = new DataSplitter<DataT> (0);
		}
		public SplittedDataCollection (ReadOnlyCollection<DataT> dataList) : this()
		{
			AddData (dataList);
		}
		public void AddData (DataT data)
		{
			_splittedData.AddData (data);
		}
		public void AddData(ReadOnlyCollection<DataT> dataList)
		{
			foreach (DataT iData in dataList)
			{
				_splittedData.AddData (iData);
			}
		}
		public IEnumerator<LinkedList<DataT>> GetEnumerator()
		{
			// Any value other than WithinBoundingBox gets the Beyond enumerator.
			if (_enumeratorType == EnumeratorType.WithinBoundingBox)
			{
				return (new WithinBoxDataEnumerator<DataT> (_splittedData, _mapBoundingBox));
			}
			
			return (new BeyondBoxDataEnumerator<DataT> (_splittedData, _mapBoundingBox));
		}
		public void Split()
		{
			_splittedData.Split();
			_isSplitted = true;
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		public EnumeratorType EnumeratorType
		{
			get
			{
				return _enumeratorType;
			}
			set 
			{
				_enumeratorType = value;
			}
		}
		public bool IsSplitted
		{
			get
			{
				return _isSplitted;
			}
		}

		public BoundingBox MapBoundingBoxMetres {set {	_mapBoundingBox = value; }}
	}
}
