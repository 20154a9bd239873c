/*
 * A typed list of UpdateFileInfo items on CollectionBase, with each member passing straight to the
 * inherited List.
 */
using System;
using System.Collections;

namespace ZalbeNex
{
	[Serializable]
	public class UpdateFileInfoCollection: CollectionBase
	{
		public UpdateFileInfoCollection()
		{

		}

		public UpdateFileInfo Add(UpdateFileInfo value)
		{
			List.Add(value);
			return value;
		}

		public void AddRange(UpdateFileInfo[] values)
		{
			foreach (UpdateFileInfo val in values)
			{
				// Each element goes through Add, so a null array throws before anything is added.
				Add(val);
			}
		}

		public bool Contains(UpdateFileInfo value)
		{
			return List.Contains(value);
		}

		public int IndexOf(UpdateFileInfo value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, UpdateFileInfo value)
		{
			List.Insert(index, value);
		}

		public void Remove(UpdateFileInfo value)
		{
			List.Remove(value);
		}

		public UpdateFileInfo this[Int32 index]
		{
			get
			{
				// The indexer is read-only, and the as cast gives null instead of throwing for a
				// non-UpdateFileInfo item.
				return List[index] as UpdateFileInfo;
			}
		}
	}
}
