/*
 * Keeps column widths and visibility for XPTable tables, one entry per table name, in a collection
 * that is read from and written to an XML file in the data layout folder. GetSettings pushes a
 * stored entry onto a table's columns, creating an all-default entry when none fits; SetSettings
 * copies a table's current columns back into the collection. Only SaveToXML writes the file, so
 * SetSettings changes last only until the program ends unless a save follows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using System.Linq;

namespace ZalbeNex.Helpers
{
    using System.Xml.Serialization;
    using Common;

    [Serializable]
	public class XPTableSettings
	{
		private string _tableName;
		private int[] _columnsWidth;
		private bool[] _columnsVisible;

		public string TableName
		{
			get { return _tableName; }
			set { _tableName = value; }
		}

		public int[] ColumnsWidth
		{
			get { return _columnsWidth; }
			set { _columnsWidth = value; }
		}

		public bool[] ColumnsVisible
		{
			get { return _columnsVisible; }
			set { _columnsVisible = value; }
		}

		/// <summary>
		/// XmlSerializer needs this public parameterless constructor to rebuild entries when
		/// loading.
		/// </summary>
		public XPTableSettings()
		{ }

		public XPTableSettings(string name, int[] width, bool[] visible)
		{ 
			TableName = name;
			ColumnsWidth = width;
			ColumnsVisible = visible;
		}
	}

	public class XPTableSettingsCollection : System.Collections.CollectionBase
	{
		public static XPTableSettingsCollection instance = null;

		/// <summary>
		/// Width given to every column of a newly created default entry; it is a mutable static, so
		/// changing it affects entries created afterwards.
		/// </summary>
		public static int COLUMN_DEFAULT_WIDTH = 100;

		public XPTableSettingsCollection()
		{
		}

		public XPTableSettings Add(XPTableSettings value)
		{
			List.Add(value);

			return value;
		}

		public void AddRange(XPTableSettings[] values)
		{
			foreach(XPTableSettings val in values)
				List.Add(val);
		}

		public bool Contains(XPTableSettings value)
		{
			return(List.Contains(value));
		}

		public int IndexOf(XPTableSettings value)
		{
			return(List.IndexOf(value));
		}

		public void Insert(int index, XPTableSettings value)
		{
			List.Insert(index, value);
		}

		public void Remove(XPTableSettings value)
		{ 
			List.Remove(value);
		}

		public XPTableSettings this[int index]
		{
			get
			{
				// An out-of-range index such as -1 or Count returns null instead of throwing.
				if(index < 0 || index >= Count)
					return null;
				return (XPTableSettings) List[index];
			}
		}      

		public void SaveToXML(string FileName)
		{
            if (!DataFolder.DataFolderExists) return;

			// An empty collection writes nothing, so an existing file keeps its last saved
			// contents.
			if(this.Count <= 0) return;
            
            var FilePath = Path.Combine(ZalbeNex.Common.DataFolder.DataLayoutFolder, FileName);

			Stream isTableSettings = null;
			// Truncating an existing file first stops a shorter new document from leaving old
			// bytes at its end.
			if(File.Exists(FilePath))
				isTableSettings = File.Open(FilePath, FileMode.Truncate, FileAccess.Write);
			else
				isTableSettings = File.Open(FilePath, FileMode.Create, FileAccess.Write);

			System.Xml.Serialization.XmlSerializer tablesettings = new System.Xml.Serialization.XmlSerializer(typeof(XPTableSettings[]));
        
			XPTableSettings[] settings = this.List.OfType<XPTableSettings>().ToArray();
        
			tablesettings.Serialize(isTableSettings, settings);
			isTableSettings.Close(); 
		}

		public void LoadFromXML(string FileName)
		{
            if(!DataFolder.DataFolderExists) return;

            var FilePath  = Path.Combine(ZalbeNex.Common.DataFolder.DataLayoutFolder, FileName);
			// With no data folder or no file, the collection is left as it was.
			if(!File.Exists(FilePath)) return;

			Stream isTableSettings = File.Open(FilePath, FileMode.Open);
			XmlSerializer tablesettings = new XmlSerializer(typeof(XPTableSettings[]));

			object obj = tablesettings.Deserialize(isTableSettings);
			isTableSettings.Close();

            XPTableSettings[] settings = obj as XPTableSettings[];
            // On a successful read the whole collection is replaced by the file's entries.
            if(settings == null) return;

            this.List.Clear();
            this.AddRange(settings);
		}

		public void GetSettings(XPTable.Models.Table table)
		{
			// Names are matched with ordinal string equality, and if several entries share a name
			// the first one wins.
			XPTableSettings val = this.List.OfType<XPTableSettings>().Where(t => t.TableName == table.Name).FirstOrDefault();
						
			// An entry whose width count differs from the table's column count is not applied:
			// with 5 stored widths and 6 columns, all 6 columns get width 100 and become visible.
			if(val == null || val.ColumnsWidth.Length != table.ColumnModel.Columns.Count)
			{
				val = new XPTableSettings(table.Name, CreateDefaultWidths(table.ColumnModel.Columns.Count), CreateDefaultVisibles(table.ColumnModel.Columns.Count));
				this.Add(val);
			}

			for(int i=0; i<table.ColumnModel.Columns.Count; i++)
			{
				table.ColumnModel.Columns[i].Width = val.ColumnsWidth[i];
				table.ColumnModel.Columns[i].Visible = val.ColumnsVisible[i];
			}
		}

		public void SetSettings(XPTable.Models.Table table)
		{
			// A table without a column model leaves the collection untouched.
			if(table.ColumnModel == null) return; 

			int[] widths = new int[table.ColumnModel.Columns.Count];
			bool[] visibs = new bool[table.ColumnModel.Columns.Count];

			// A null column keeps width 0 and visible false in the stored arrays.
			for(int i=0; i<table.ColumnModel.Columns.Count; i++)
				if(table.ColumnModel.Columns[i] != null)
				{
					widths[i] = table.ColumnModel.Columns[i].Width;
					visibs[i] = table.ColumnModel.Columns[i].Visible;
				}

			XPTableSettings val = new XPTableSettings(table.Name, widths, visibs);

			// ToList takes a snapshot first, since removing from List while enumerating it would
			// throw; removing every match leaves exactly one entry for this name.
			foreach(XPTableSettings old in this.List.OfType<XPTableSettings>().Where(t => t.TableName == table.Name).ToList())
				this.Remove(old);
			this.Add(val);
		}

		private int[] CreateDefaultWidths(int count)
		{
			int[] val = new int[count];

			for(int i=0; i<count; i++)
				val[i] = COLUMN_DEFAULT_WIDTH;;

			return val;
		}

		private bool[] CreateDefaultVisibles(int count)
		{
			bool[] val = new bool[count];

			for(int i=0; i<count; i++)
				val[i] = true;

			return val;
		}
	}
}
