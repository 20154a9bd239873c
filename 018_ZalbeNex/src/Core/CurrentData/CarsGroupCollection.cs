namespace ZalbeNex.Core.CurrentData
{
	using NLog;
	using ZalbeNex.Common;
	using ZalbeNex.Data.Interfaces;
	using ZalbeNex.Data.Vehicles;
	using ZalbeNex.Database.DAO;
	using ZalbeNex.GIS.Entities;
	using Scout.Common;
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using System.Xml.Serialization;

	/// <summary>
	/// A named vehicle group with its table column layout and a sort position, saved to XML.
	/// </summary>
	public class CarGroup
	{
		/// <summary>
		/// XmlSerializer skips this field, so vehicle membership is never written to or read from
		/// the file.
		/// </summary>
		[XmlIgnore]
		public VehicleCollection Vehicles;

		private int _sortOrder;

		private string _name;

		private List<TableColumnSettings> _columnSettings;

		private int _firstColumnIndex;

		public string Name
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public List<TableColumnSettings> ColumnSettings
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public int FirstColumnIndex
		{
			get
			{
				return this._firstColumnIndex;
			}
			set
			{
			}
		}

		public int SortOrder
		{
			get
			{
				return this._sortOrder;
			}
			set
			{
			}
		}

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to rebuild groups on load.
		/// </summary>
		public CarGroup()
		{
		}

		public CarGroup(string setName)
		{
		}

		public void SetVisible()
		{
		}

		public void SetWidth()
		{
		}
	}

	/// <summary>
	/// Typed wrapper over CollectionBase. It also implements IEnumerable&lt;CarGroup&gt; so callers
	/// can use LINQ and typed foreach.
	/// </summary>
	public class CarsGroupCollection : CollectionBase, IEnumerable<CarGroup>, IEnumerable
	{
		public CarGroup this[int index]
		{
			get
			{
				return null;
			}
		}

		public CarGroup this[string name]
		{
			get
			{
				return null;
			}
		}

		public CarGroup Add(CarGroup value)
		{
			return null;
		}

		public void AddRange(CarGroup[] values)
		{
		}

		public bool Contains(CarGroup value)
		{
			return default(bool);
		}

		public int IndexOf(CarGroup value)
		{
			return default(int);
		}

		public void Insert(int index, CarGroup value)
		{
		}

		public void Remove(CarGroup value)
		{
		}

		/// <summary>
		/// isNewDb is passed through from LoadFromXml as well.
		/// </summary>
		public void AssignTo(CarsGroupCollection groups, bool isNewDb)
		{
		}

		public void CheckContants(VehicleCollection vehicles, IDatabaseManager databaseManager)
		{
		}

		public int FindGroup(string name)
		{
			return default(int);
		}

		public void ClearDevices()
		{
		}

		public void LoadFromXml(string fileName, bool isNewDb)
		{
		}

		public void SaveToXml(string fileName)
		{
		}

		public void SortByName()
		{
		}

		public void SortByOrder()
		{
		}

		public IEnumerator<CarGroup> GetEnumerator()
		{
			return null;
		}

		private static bool IsGroupVehicle(Vehicle groupVehicle)
		{
			return default(bool);
		}

		/// <summary>
		/// Non-generic comparer, as the ArrayList behind CollectionBase requires for sorting.
		/// </summary>
		private class SortOrderComparer : IComparer
		{
			int IComparer.Compare(object a, object b)
			{
				return default(int);
			}
		}
	}
}
