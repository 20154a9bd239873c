/*
 * Grid of object rows, each an array of ColumnCount cells, that can be saved to a file or a string
 * as XML with XmlSerializer.
 */
#region

using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Serialization;

#endregion

namespace ZalbeNex.Data.Reports
{
    public class ReportTable
    {
        /// <summary>
        /// XmlSerializer writes public fields but not get-only properties like ColumnCount, so this
        /// field is what carries the column count.
        /// </summary>
        public int columnCount = 0;

        public int ColumnCount
        {
            get { return columnCount; }
        }

        public System.Collections.Generic.List<object[]> Table
        {
            get { return _Table; }
        }
        readonly System.Collections.Generic.List<object[]> _Table = new System.Collections.Generic.List<object[]>();
        public ReportTable()
        {
        }

        public ReportTable(int columnCount)
        {
            this.columnCount = columnCount;
        }

        #region Методы

        public void AddNewRow(object[] args)
        {
            // The new row always has ColumnCount cells; args must hold at least that many values,
            // and extra ones are ignored. With the default constructor ColumnCount is 0 and rows
            // are empty.
            _Table.Add(new object[ColumnCount]);
            for (int i = 0; i < ColumnCount; i++)
            {
                _Table[_Table.Count - 1][i] = args[i];
            }
        }

        public void AddNewRow()
        {
            _Table.Add(new object[ColumnCount]);
        }

        public void Clear()
        {
            _Table.Clear();
        }

        public void RemoveAt(int index)
        {
            _Table.RemoveAt(index);
        }

        public object[] this[int index]
        {
            get { return _Table[index]; }
            set { _Table[index] = value; }
        }

        public object this[int i, int j]
        {
            get { return _Table[i][j]; }
            set { _Table[i][j] = value; }
        }
        #endregion

        #region Сохранение

        public void Save(string path)
        {
            XmlSerializer xs = new XmlSerializer(GetType());
            // StreamWriter writes UTF-8, and an existing file at the path is replaced.
            TextWriter w = new StreamWriter(path);
            xs.Serialize(w, this);
            w.Close();
        }

        private string UTF8ByteArrayToString(byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            string constructedString = encoding.GetString(characters);
            return (constructedString);
        }

        public string SaveToString()
        {
            XmlSerializer xs = new XmlSerializer(GetType());
            StringBuilder sb = new System.Text.StringBuilder();
            // A StringWriter reports UTF-16 as its encoding, so the returned XML declares utf-16
            // even though it is plain .NET text.
            var sw = new StringWriter(sb, System.Globalization.CultureInfo.InvariantCulture);
            xs.Serialize(sw, this);
            return sb.ToString();
        }
        #endregion
    }
}
