namespace ZalbeNex.Core.CurrentData
{
	using NLog;
	using ZalbeNex.Common;
	using ZalbeNex.Data.Interfaces;
	using ZalbeNex.Data.Vehicles;
	using ZalbeNex.Database.DAO;
	using Scout.Common;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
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
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}

		public List<TableColumnSettings> ColumnSettings
		{
			get
			{
				return this._columnSettings;
			}
			set
			{
				this._columnSettings = value;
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
				this._firstColumnIndex = value;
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
				this._sortOrder = value;
			}
		}

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to rebuild groups on load.
		/// </summary>
		public CarGroup()
		{
			this._columnSettings = new List<TableColumnSettings>();
			this.Vehicles = new VehicleCollection();
		}

		public CarGroup(string setName) : this()
		{
			this._name = setName;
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
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		public CarsGroupCollection()
		{
		}

		/// <summary>
		/// The groups saved in the file (in the settings' folder), none when there is no file yet.
		/// </summary>
		public CarsGroupCollection(string fileName)
		{
			LoadFromXml(fileName, true);
		}

		public CarGroup this[int index]
		{
			get
			{
				return (CarGroup)List[index];
			}
		}

		public CarGroup this[string name]
		{
			get
			{
				int index = FindGroup(name);
				return index < 0 ? null : this[index];
			}
		}

		public CarGroup Add(CarGroup value)
		{
			List.Add(value);
			return value;
		}

		public void AddRange(CarGroup[] values)
		{
			foreach (var value in values)
				Add(value);
		}

		public bool Contains(CarGroup value)
		{
			return List.Contains(value);
		}

		public int IndexOf(CarGroup value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, CarGroup value)
		{
			List.Insert(index, value);
		}

		public void Remove(CarGroup value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Saves the groups (their tab order and columns) to the file in the settings' folder.
		/// </summary>
		public static void Save(CarsGroupCollection groups, string fileName)
		{
			groups.SaveToXml(fileName);
		}

		/// <summary>
		/// A file name without a folder is taken in the settings' folder.
		/// </summary>
		private static string GetPath(string fileName)
		{
			return Path.IsPathRooted(fileName) ? fileName : Path.Combine(Path.GetDirectoryName(Config.FileName), fileName);
		}

		/// <summary>
		/// isNewDb is passed through from LoadFromXml as well.
		/// </summary>
		public void AssignTo(CarsGroupCollection groups, bool isNewDb)
		{
			// A new database takes these groups as they are; otherwise a group that is there keeps
			// its vehicles and takes the saved order and columns.
			if (isNewDb)
				groups.Clear();
			foreach (var group in this)
			{
				var target = groups[group.Name];
				if (target == null)
				{
					groups.Add(group);
					continue;
				}
				target.ColumnSettings = group.ColumnSettings;
				target.FirstColumnIndex = group.FirstColumnIndex;
				target.SortOrder = group.SortOrder;
			}
		}

		/// <summary>
		/// One group for each of the database's groups (new ones after the saved ones), and in each
		/// group its vehicles; groups that the database no longer has are dropped.
		/// </summary>
		public void CheckContants(VehicleCollection vehicles, IDatabaseManager databaseManager)
		{
			var names = databaseManager.Groups.Select(g => g.Name).ToList();
			foreach (var group in this.Where(g => !names.Contains(g.Name)).ToList())
				Remove(group);
			foreach (var name in names.Where(n => FindGroup(n) < 0))
				Add(new CarGroup(name) { SortOrder = Count });
			ClearDevices();
			foreach (var vehicle in vehicles.Where(IsGroupVehicle))
				this[vehicle.GroupName].Vehicles.Add(vehicle);
		}

		public int FindGroup(string name)
		{
			for (int i = 0; i < Count; i++)
			{
				if (this[i].Name == name)
					return i;
			}
			return -1;
		}

		public void ClearDevices()
		{
			foreach (var group in this)
				group.Vehicles = new VehicleCollection();
		}

		public void LoadFromXml(string fileName, bool isNewDb)
		{
			var path = GetPath(fileName);
			if (!File.Exists(path))
				return;
			try
			{
				using (var stream = File.OpenRead(path))
					((CarsGroupCollection)new XmlSerializer(typeof(CarsGroupCollection)).Deserialize(stream)).AssignTo(this, isNewDb);
			}
			catch (System.Exception ex)
			{
				Logger.Error(ex, "Cannot read the vehicle groups from {0}", path);
			}
		}

		public void SaveToXml(string fileName)
		{
			using (var stream = File.Create(GetPath(fileName)))
				new XmlSerializer(typeof(CarsGroupCollection)).Serialize(stream, this);
		}

		public void SortByName()
		{
		}

		public void SortByOrder()
		{
			InnerList.Sort(new SortOrderComparer());
		}

		public IEnumerator<CarGroup> GetEnumerator()
		{
			foreach (CarGroup group in List)
				yield return group;
		}

		/// <summary>
		/// A vehicle of one of the database's groups, not of the undefined one.
		/// </summary>
		private bool IsGroupVehicle(Vehicle groupVehicle)
		{
			return FindGroup(groupVehicle.GroupName) >= 0;
		}

		/// <summary>
		/// Non-generic comparer, as the ArrayList behind CollectionBase requires for sorting.
		/// </summary>
		private class SortOrderComparer : IComparer
		{
			int IComparer.Compare(object a, object b)
			{
				return ((CarGroup)a).SortOrder.CompareTo(((CarGroup)b).SortOrder);
			}
		}
	}
}
