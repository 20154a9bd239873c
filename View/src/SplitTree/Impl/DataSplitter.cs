/*
 * Builds a binary spatial tree over items that expose a BoundingBox. Items are added to the root,
 * whose box grows by merging each item's box. Split cuts that box in half across its longer side
 * and moves each item to the child whose half has the nearer center, provided the item is no
 * larger than that half. It then recurses into the children that received items. Items that fit
 * neither half stay in the parent, so inner nodes can hold data too. Splitting stops at depth 100,
 * at one item or none, or when a half would be under 10 units on both axes.
 */
using System;
using System.Collections.Generic;
using Data;

using Vector = Data.Vector;


namespace SplitTree.Impl
{	
	public class DataSplitter<DataModelViewT> where DataModelViewT : IBoxed
	{
		private struct ChildData
		{
			public readonly DataSplitter<DataModelViewT> ChildNode;
			public readonly BoundingBox BaseBoundingBox;

			public ChildData (DataSplitter<DataModelViewT> childNode, BoundingBox baseBoundingBox)
			{
				ChildNode = childNode;
				BaseBoundingBox = baseBoundingBox;
			}
		}
		private BoundingBox _boundingBox;
		private LinkedList <DataSplitter<DataModelViewT>> _childrenList;
		private LinkedList <DataModelViewT> _dataList;
		private int _depth;
		private bool _isSplitted;
		/// <summary>
		/// Depth limit for splitting; nodes at this depth keep all their items.
		/// </summary>
		private static readonly int _maxDeep;

		static DataSplitter()
		{
			_maxDeep = 100;
		}
		public DataSplitter (int deepLevel)
		{
			_childrenList = new LinkedList <DataSplitter<DataModelViewT>>();
			_dataList = new LinkedList <DataModelViewT>();

			_depth = deepLevel;
		}
		private void addChildIfNotEmpty (DataSplitter<DataModelViewT> child)
		{
			if (child.containData)
			{
				_childrenList.AddLast (child);
			}
		}
		public void AddData (DataModelViewT dataView)
		{
			if (_isSplitted)
			{
				throw new Exception ("Data cannot be added after the node's splitted!");
			}

			_dataList.AddLast (dataView);

			// The first item seeds the node's box, and later items widen it by merging.
			if (this._boundingBox == null)
			{
				this._boundingBox = new BoundingBox (dataView.BoundingBox);
			}
			else
			{
				this._boundingBox.Merge (dataView.BoundingBox);
			}
		}
		private bool isBoxRightSize (Data.BoundingBox box)
		{
			const int epsilon = 10;
			var vector = box.Extent;

			// A half counts as too small only when both axes are under 10, so a 12 by 4 half still
			// allows splitting.
			if (vector.X < epsilon && box.Extent.Y < epsilon)
			{
				return false;
			}

			return true;
		}
		private bool isLessOrEqual (BoundingBox b1, BoundingBox b2)
		{
			// Compares sizes only, not positions, so an item passes even if it lies outside the
			// half.
			return (b1.Extent.X <= b2.Extent.X) && (b1.Extent.Y <= b2.Extent.Y);
		}
		public void Split()
		{
			if (continueSplitting == false)
			{
				return;
			}

			ChildData childData1;
			ChildData childData2;

			splitBoundingBoxIntoTwoChildBoxes (out childData1, out childData2);

			// If either half is too small, the node keeps all its items and stays unsplit.
			if ((this.isBoxRightSize(childData1.BaseBoundingBox) == false) || (this.isBoxRightSize(childData2.BaseBoundingBox) == false))
			{
				return;
			}

			splitData (childData1, childData2);

			// A half that received no items gets no child node.
			addChildIfNotEmpty (childData1.ChildNode);
			addChildIfNotEmpty (childData2.ChildNode);

			foreach (DataSplitter<DataModelViewT> iChild in Children)
			{
				iChild.Split();
			}

			// Set only after a full split; the early returns leave it false, so such a node still
			// accepts AddData.
			_isSplitted = true;
		}
		private void splitBoundingBoxIntoTwoChildBoxes (out ChildData childData1, out ChildData childData2)
		{
			double baseLength = _boundingBox.Extent.X;
			double ordinantLength = _boundingBox.Extent.Y;
			
			Vector baseVector1 = _boundingBox.Min;
			Vector baseVector2 = _boundingBox.Max;
			
			Vector ordinantVector1 = new Vector();
			Vector ordinantVector2 = new Vector();
			
			// For a box from (0,0) to (40,10), the width 40 exceeds the height 10, so the cut is
			// at x=20, giving halves (0,0)-(20,10) and (20,0)-(40,10); a square box is cut at its
			// center y instead.
			if (baseLength > ordinantLength)
			{
				ordinantVector2.X = _boundingBox.Center.X;
				ordinantVector2.Y = _boundingBox.Max.Y;

				ordinantVector1.X = _boundingBox.Center.X;
				ordinantVector1.Y = _boundingBox.Min.Y;
			}
			else
			{
				ordinantVector2.X = _boundingBox.Max.X;
				ordinantVector2.Y = _boundingBox.Center.Y;

				ordinantVector1.X = _boundingBox.Min.X;
				ordinantVector1.Y = _boundingBox.Center.Y;
			}

			var child1BoundingBox = new BoundingBox (baseVector1, ordinantVector2);
			var child2BoundingBox = new BoundingBox (ordinantVector1, baseVector2);

			var childNode1 = new DataSplitter<DataModelViewT> (_depth + 1);
			var childNode2 = new DataSplitter<DataModelViewT> (_depth + 1);

			childData1 = new ChildData (childNode1, child1BoundingBox);
			childData2 = new ChildData (childNode2, child2BoundingBox);
		}
		private void splitData (ChildData childData1, ChildData childData2)
		{
			var rectangle1 = childData1.BaseBoundingBox;
			var rectangle2 = childData2.BaseBoundingBox;

			var node = _dataList.First;

			while (node != null)
			{
				var view = node.Value;
				// Advances before the current item may be removed, so removal does not break the
				// walk.
				node = node.Next;

				Vector diff1 = rectangle1.Center - view.BoundingBox.Center;
				Vector diff2 = rectangle2.Center - view.BoundingBox.Center;

				double distance1 = Math.Abs (diff1.Length);
				double distance2 = Math.Abs (diff2.Length);

				DataSplitter<DataModelViewT> childNode = null;

				// On equal distances the item goes to the second child.
				if (distance1 < distance2)
				{
					BoundingBox boundingBox = view.BoundingBox;

					if (this.isLessOrEqual (boundingBox, rectangle1))
					{
						childNode = childData1.ChildNode;
					}
				}
				else
				{
					BoundingBox boundingBox = view.BoundingBox;

					if (isLessOrEqual (boundingBox, rectangle2))
					{
						childNode = childData2.ChildNode;
					}
				}

				if (childNode != null)
				{
					// The child's own box is built from the items it receives, not from the
					// half-box used to choose it.
					childNode.AddData (view);
					_dataList.Remove (view);
				}
			}
		}
		public BoundingBox BoundingBox
		{
			get { return _boundingBox; }
			set { _boundingBox = value; }
		}
		public LinkedList<DataSplitter<DataModelViewT>> Children
		{
			get { return _childrenList; }
		}
		private bool containData
		{
			get { return _dataList.Count > 0; }
		}
		private bool continueSplitting
		{
			get { return (_depth < _maxDeep) && (_dataList.Count > 1); }
		}
		public LinkedList<DataModelViewT> DataList
		{
			get { return _dataList; }
		}
		public int Depth
		{
			get { return _depth; }
		}
		public bool IsSplitted
		{
			get
			{
				return _isSplitted;
			}
		}
	}
}
