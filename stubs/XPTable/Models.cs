// Stands in for the rest of the XPTable library: the models (columns, rows, cells) that its Table shows.
using System;
using System.Collections.ObjectModel;

namespace XPTable.Models
{
    public enum ColumnAlignment { Left, Center, Right }

    /// <summary>
    /// A collection that tells its owner when it changes.
    /// </summary>
    public class ModelCollection<T> : Collection<T>
    {
        public event EventHandler Changed;

        internal void OnChanged()
        {
            var handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            OnChanged();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnChanged();
        }
    }

    public abstract class Column
    {
        private string _text;
        private int _width = 75;
        private bool _visible = true;
        private int _displayIndex;
        private ColumnAlignment _alignment;

        protected Column()
        {
        }

        protected Column(string text, int width)
        {
            _text = text;
            _width = width;
        }

        /// <summary>
        /// The model that holds the column, told of each change to it.
        /// </summary>
        internal ModelCollection<Column> Owner { get; set; }

        public string Text { get { return _text; } set { _text = value; Changed(); } }

        public int Width { get { return _width; } set { _width = value; Changed(); } }

        public bool Visible { get { return _visible; } set { _visible = value; Changed(); } }

        public int DisplayIndex { get { return _displayIndex; } set { _displayIndex = value; Changed(); } }

        public ColumnAlignment Alignment { get { return _alignment; } set { _alignment = value; Changed(); } }

        public object Tag { get; set; }

        private void Changed()
        {
            if (Owner != null)
                Owner.OnChanged();
        }
    }

    public class TextColumn : Column
    {
        public TextColumn()
        {
        }

        public TextColumn(string text, int width) : base(text, width)
        {
        }
    }

    public class NumberColumn : Column
    {
        public NumberColumn()
        {
            Alignment = ColumnAlignment.Right;
        }
    }

    public class CheckBoxColumn : Column
    {
    }

    public class ColumnCollection : ModelCollection<Column>
    {
        protected override void InsertItem(int index, Column item)
        {
            item.Owner = this;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
        }
    }

    public class ColumnModel
    {
        public ColumnModel()
        {
            Columns = new ColumnCollection();
        }

        public ColumnCollection Columns { get; private set; }

        public bool TooltipsVisible { get; set; }
    }

    public class Cell
    {
        public Cell()
        {
        }

        public Cell(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Setting a cell's Text, Checked or Tag tells no one in this stub, while XPTable's cells
        /// report their changes so the table redraws.
        /// </summary>
        public string Text { get; set; }

        public bool Checked { get; set; }

        public object Tag { get; set; }
    }

    public class Row
    {
        public Row()
        {
            Cells = new ModelCollection<Cell>();
        }

        internal RowCollection Owner { get; set; }

        /// <summary>
        /// The row's place in its table model, -1 when it is in none.
        /// </summary>
        public int Index
        {
            get { return Owner == null ? -1 : Owner.IndexOf(this); }
        }

        public ModelCollection<Cell> Cells { get; private set; }

        public object Tag { get; set; }
    }

    public class RowCollection : ModelCollection<Row>
    {
        protected override void InsertItem(int index, Row item)
        {
            item.Owner = this;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var row in this)
                row.Owner = null;
            base.ClearItems();
        }
    }

    public class TableModel
    {
        public TableModel()
        {
            Rows = new RowCollection();
            Selections = new Selections();
        }

        public RowCollection Rows { get; private set; }

        public Selections Selections { get; private set; }
    }

    /// <summary>
    /// Selects cells in the table that shows the model.
    /// </summary>
    public class Selections
    {
        internal Table Table { get; set; }

        public void SelectCell(int row, int column)
        {
            if (Table != null)
                Table.SelectCell(row, column);
        }
    }

    /// <summary>
    /// A column as CheckColumnListControl lists it: checked when the column is visible.
    /// </summary>
    public class ColumnListItem
    {
        public ColumnListItem(Column column)
        {
            Column = column;
        }

        public Column Column { get; private set; }

        public bool Visible
        {
            get { return Column.Visible; }
        }

        public override string ToString()
        {
            return Column.Text;
        }
    }
}
