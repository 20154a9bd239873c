/*
 * Keeps a report's column tree, built from subclass defaults and replaced by a saved XML list from
 * the application folder when that list has the same total number of columns. The constructor runs
 * the subclass's CreateDefaults and ColumnsFileName first, then either loads the file or, if it is
 * absent, writes the defaults to it. Lookups, the flattened list and the count all walk the tree
 * depth-first through ChildColumns. Callers change the list returned by GetColumns and call Save()
 * to write it back to the same path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using System.Windows.Forms;

namespace ZalbeNex.Reporting.Base
{
    public abstract class ReportBaseColumns
    {
        private readonly List<ReportColumn> _columns;
        private readonly string _columnsFileName;

        protected abstract string ColumnsFileName();
        protected abstract List<ReportColumn> CreateDefaults();

        /// <summary>
        /// Returns the live list, not a copy, so edits made through it are what Save() writes.
        /// </summary>
        public List<ReportColumn> GetColumns()
        {
            return _columns;
        }

        /// <summary>
        /// A name found nowhere in the tree counts as visible; only a found column whose IsVisible
        /// is false hides it.
        /// </summary>
        public bool IsColumnVisible(string columnName)
        {
            var column = GetColumn(_columns, columnName);

            return column == null || column.IsVisible;
        }

        /// <summary>
        /// Depth-first search: each column is tested before its children, so when names repeat the
        /// first one met wins; the comparison is case-sensitive.
        /// </summary>
        private static ReportColumn GetColumn(IEnumerable<ReportColumn> columns, string columnName)
        {
            foreach (var column in columns)
            {
                if(column.Name.Equals(columnName))
                    return column;
                
                if(!column.HasChildren) continue;
                
                var subColumn = GetColumn(column.ChildColumns, columnName);
                if (subColumn != null) return subColumn;
            }

            return null;
        }

        /// <summary>
        /// Both abstract methods run here, inside the base constructor and before any derived
        /// constructor body, so overrides must not rely on state that body sets.
        /// </summary>
        protected ReportBaseColumns()
        {
            _columns = CreateDefaults();

            var xs = new XmlSerializer(typeof (List<ReportColumn>));
            // The name is appended with no separator, so ColumnsFileName must start with one, as a
            // leading backslash.
            _columnsFileName = Application.StartupPath + ColumnsFileName();

            var columnsFile = new FileInfo(_columnsFileName);
            
            if (columnsFile.Exists)
            {
                using (var xmlReader = XmlReader.Create(columnsFile.FullName))
                {
                    var loadedObject = (List<ReportColumn>)xs.Deserialize(xmlReader);
                    
                    // A saved list whose total node count differs from the defaults is ignored and
                    // left on disk unchanged; for example, defaults of 6 columns and a file of 7
                    // keep the defaults.
                    if(CalcChildColumns(loadedObject) == CalcChildColumns(_columns))
                        _columns = loadedObject;
                    
                }
            }
            else
                Save(xs, columnsFile);
        }

        protected virtual void Save(XmlSerializer xs, FileInfo columnsFile)
        {
            // The folder is created first because XmlWriter.Create fails when the directory does
            // not exist.
            if (!columnsFile.Directory.Exists)
                columnsFile.Directory.Create();

            var xmlWriter = XmlWriter.Create(columnsFile.FullName);
            
            if (xmlWriter != null)
            {
                xs.Serialize(xmlWriter, _columns);
                xmlWriter.Close();
            }
        }

        public void Save()
        {
            Save(new XmlSerializer(typeof(List<ReportColumn>)), new FileInfo(_columnsFileName));
        }

        public List<ReportColumn> GetColumnsList()
        {
            var result = new List<ReportColumn>();

            AddColumnsToList(result, _columns);

            return result;
        }

        private void AddColumnsToList(ICollection<ReportColumn> list, IEnumerable<ReportColumn> columns)
        {
            foreach (var column in columns)
            {
                list.Add(column);
                if(column.HasChildren) AddColumnsToList(list, column.ChildColumns);
            }
        }

        public int TotalColumnsCount
        {
            get { return CalcChildColumns(_columns); }
        }

        /// <summary>
        /// Counts every node at any depth: two top-level columns, one of them with three children,
        /// give 5.
        /// </summary>
        private int CalcChildColumns(IEnumerable<ReportColumn> columns)
        {
            var result = 0;
            foreach (var column in columns)
            {
                result++;
                if (column.HasChildren) result += CalcChildColumns(column.ChildColumns);
            }
            return result;
        }

        /// <summary>
        /// Метод для токого, чтобы если формат файла со столбцами отчёта устарел - заменять его на актуальный
        /// </summary>
        /// <returns>Является ли формат файла актуальным?</returns>
        public bool IsValidVersionXml()
        {
            // Needs at least six top-level columns with the sixth holding at least four children;
            // a smaller tree makes this indexing throw.
            return _columns[5].ChildColumns[3].Name != "FuelSpentTotalsAdditional";
        }
    }
}
