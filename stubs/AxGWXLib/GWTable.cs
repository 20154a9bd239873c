// Stands in for the tables and string lists of Ingit's GeoWindow control (IGWTable, IGWStringList of GWX5Lib and
// GWX6Lib): rows of values under named columns, read through a cursor.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AxGWXLib
{
    /// <summary>
    /// A table of the control: columns with a type, a name and a description, rows of values (a value may be a
    /// nested table), and a current row that the Move methods set. Move and add methods return the current row's
    /// number, or -1 past the rows.
    /// </summary>
    public class GWTable : ZalbeNex.GIS.Ingit.GWX5.IGWTable, ZalbeNex.GIS.Ingit.GWX6.IGWTable
    {
        private readonly List<string[]> _columns = new List<string[]>();

        private readonly List<object[]> _rows = new List<object[]>();

        private int _current = -1;

        /// <summary>
        /// A table with the given columns, each as "type name".
        /// </summary>
        public GWTable(params string[] columns)
        {
            foreach (var column in columns)
            {
                var parts = column.Split(' ');
                addColumn(parts[0], parts[1], parts[1]);
            }
        }

        /// <summary>
        /// Adds a row with the values in column order.
        /// </summary>
        public void AddRow(params object[] values)
        {
            addNew();
            Array.Copy(values, _rows[_current], values.Length);
        }

        public int addColumn(string colType, string colName, string colDescription)
        {
            _columns.Add(new[] { colType, colName, colDescription });
            for (int i = 0; i < _rows.Count; i++)
            {
                var row = _rows[i];
                Array.Resize(ref row, _columns.Count);
                _rows[i] = row;
            }
            return _columns.Count - 1;
        }

        public int colCount()
        {
            return _columns.Count;
        }

        public string colType(int ColIndex)
        {
            return _columns[ColIndex][0];
        }

        public string colName(int ColIndex)
        {
            return _columns[ColIndex][1];
        }

        public string colDescription(int ColIndex)
        {
            return _columns[ColIndex][2];
        }

        public int IndexOf(string colName)
        {
            return _columns.FindIndex(c => string.Equals(c[1], colName, StringComparison.OrdinalIgnoreCase));
        }

        public int rowCount()
        {
            return _rows.Count;
        }

        public int addNew()
        {
            _rows.Add(new object[_columns.Count]);
            return _current = _rows.Count - 1;
        }

        public void remove()
        {
            if (_current >= 0 && _current < _rows.Count)
            {
                _rows.RemoveAt(_current);
                _current = Math.Min(_current, _rows.Count - 1);
            }
        }

        public int getIndex()
        {
            return _current;
        }

        public int MoveFirst()
        {
            return _current = _rows.Count > 0 ? 0 : -1;
        }

        public int MoveNext()
        {
            return _current = _current >= 0 && _current + 1 < _rows.Count ? _current + 1 : -1;
        }

        public int moveLast()
        {
            return _current = _rows.Count - 1;
        }

        /// <summary>
        /// Moves to the row of the given number (the other two arguments are not used here).
        /// </summary>
        public int move(object first, object second, object third)
        {
            int index = Convert.ToInt32(first);
            return _current = index >= 0 && index < _rows.Count ? index : -1;
        }

        public object getValue(int ColIndex)
        {
            return _rows[_current][ColIndex];
        }

        public string getText(int ColIndex)
        {
            return Convert.ToString(getValue(ColIndex));
        }

        public object getTable(int ColIndex)
        {
            return getValue(ColIndex) as GWTable ?? new GWTable();
        }

        public int setValue(object value, int ColIndex)
        {
            _rows[_current][ColIndex] = value;
            return _current;
        }

        /// <summary>
        /// Sorts the rows by a column, ascending when Asc is not 0; Dist not 0 keeps one row of each value.
        /// </summary>
        public void sort(int ColIndex, int Asc, int Dist)
        {
            var rows = Asc != 0 ? _rows.OrderBy(r => r[ColIndex]).ToList() : _rows.OrderByDescending(r => r[ColIndex]).ToList();
            if (Dist != 0)
            {
                rows = rows.GroupBy(r => r[ColIndex]).Select(g => g.First()).ToList();
            }
            _rows.Clear();
            _rows.AddRange(rows);
            _current = -1;
        }
    }

    /// <summary>
    /// A list of strings read through a cursor, as the control's vehicle types are.
    /// </summary>
    public class GWStringList : ZalbeNex.GIS.Ingit.GWX5.IGWStringList, ZalbeNex.GIS.Ingit.GWX6.IGWStringList
    {
        private readonly IList<string> _items;

        private int _current = -1;

        public GWStringList(IList<string> items)
        {
            _items = items;
        }

        public int MoveFirst()
        {
            _current = _items.Count > 0 ? 0 : -1;
            return _items.Count;
        }

        public int MoveNext()
        {
            _current = _current >= 0 && _current + 1 < _items.Count ? _current + 1 : -1;
            return _current >= 0 ? _items.Count - _current : 0;
        }

        int ZalbeNex.GIS.Ingit.GWX5.IGWStringList.ItemCount()
        {
            return _items.Count;
        }

        string ZalbeNex.GIS.Ingit.GWX5.IGWStringList.Item()
        {
            return _items[_current];
        }

        int ZalbeNex.GIS.Ingit.GWX6.IGWStringList.ItemCount
        {
            get { return _items.Count; }
        }

        string ZalbeNex.GIS.Ingit.GWX6.IGWStringList.Item
        {
            get { return _items[_current]; }
        }
    }
}
