// Stands in for XPTable's Table: a DataGridView in virtual mode that shows its TableModel's rows in its ColumnModel's columns.
using System;
using System.Linq;
using System.Windows.Forms;
using XPTable.Events;

namespace XPTable.Models
{
    public class Table : DataGridView
    {
        private ColumnModel _columnModel;
        private TableModel _tableModel;

        public Table()
        {
            VirtualMode = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        public ColumnModel ColumnModel
        {
            get { return _columnModel; }
            set
            {
                if (_columnModel != null)
                    _columnModel.Columns.Changed -= ColumnsChanged;
                _columnModel = value;
                if (_columnModel != null)
                    _columnModel.Columns.Changed += ColumnsChanged;
                ColumnsChanged(this, EventArgs.Empty);
            }
        }

        public TableModel TableModel
        {
            get { return _tableModel; }
            set
            {
                if (_tableModel != null)
                {
                    _tableModel.Rows.Changed -= RowsChanged;
                    _tableModel.Selections.Table = null;
                }
                _tableModel = value;
                if (_tableModel != null)
                {
                    _tableModel.Rows.Changed += RowsChanged;
                    _tableModel.Selections.Table = this;
                }
                RowsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The indices of the selected rows, in order.
        /// </summary>
        public int[] SelectedIndicies
        {
            get { return SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray(); }
        }

        public Row[] SelectedItems
        {
            get { return SelectedIndicies.Select(i => _tableModel.Rows[i]).ToArray(); }
        }

        public new event SelectionEventHandler SelectionChanged;

        /// <summary>
        /// XPTable's BeginUpdate stops the table from painting until EndUpdate; this stub only
        /// suspends layout, and its EndUpdate repaints.
        /// </summary>
        public void BeginUpdate()
        {
            SuspendLayout();
        }

        public void EndUpdate()
        {
            ResumeLayout();
            Invalidate();
        }

        /// <summary>
        /// The column argument is ignored here, while XPTable's EnsureVisible also scrolls sideways
        /// to bring that column into view.
        /// </summary>
        public void EnsureVisible(int row, int column)
        {
            if (row >= 0 && row < RowCount)
                FirstDisplayedScrollingRowIndex = row;
        }

        internal void SelectCell(int row, int column)
        {
            if (row < 0 || row >= RowCount)
                return;
            ClearSelection();
            Rows[row].Selected = true;
        }

        private void ColumnsChanged(object sender, EventArgs e)
        {
            Columns.Clear();
            if (_columnModel == null)
                return;
            foreach (var column in _columnModel.Columns)
            {
                DataGridViewColumn gridColumn = column is CheckBoxColumn
                    ? (DataGridViewColumn)new DataGridViewCheckBoxColumn()
                    : new DataGridViewTextBoxColumn();
                gridColumn.HeaderText = column.Text;
                gridColumn.Width = Math.Max(column.Width, gridColumn.MinimumWidth);
                gridColumn.Visible = column.Visible;
                // Header clicks never sort in this stub, unlike XPTable, whose Table sorts a
                // sortable column when its header is clicked.
                gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                gridColumn.DefaultCellStyle.Alignment = column.Alignment == ColumnAlignment.Right
                    ? DataGridViewContentAlignment.MiddleRight
                    : column.Alignment == ColumnAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
                Columns.Add(gridColumn);
            }
            // Columns are shown in DisplayIndex order; equal indices keep the model's order.
            var order = _columnModel.Columns.Select((c, i) => new { c.DisplayIndex, i }).OrderBy(a => a.DisplayIndex).ThenBy(a => a.i).ToList();
            for (var place = 0; place < order.Count; ++place)
                Columns[order[place].i].DisplayIndex = place;
            RowsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// A grid of no columns has no rows: they come with its columns.
        /// </summary>
        private void RowsChanged(object sender, EventArgs e)
        {
            if (ColumnCount > 0)
                RowCount = _tableModel == null ? 0 : _tableModel.Rows.Count;
            Invalidate();
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            var cell = GetCell(e.RowIndex, e.ColumnIndex);
            if (cell != null)
                e.Value = _columnModel.Columns[e.ColumnIndex] is CheckBoxColumn ? (object)cell.Checked : cell.Text;
        }

        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValuePushed(e);
            var cell = GetCell(e.RowIndex, e.ColumnIndex);
            if (cell == null)
                return;
            if (e.Value is bool)
                cell.Checked = (bool)e.Value;
            else
                cell.Text = Convert.ToString(e.Value);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            var handler = SelectionChanged;
            if (handler != null)
                handler(this, new SelectionEventArgs(SelectedIndicies));
        }

        private Cell GetCell(int row, int column)
        {
            if (_tableModel == null || row < 0 || row >= _tableModel.Rows.Count)
                return null;
            var cells = _tableModel.Rows[row].Cells;
            return column >= 0 && column < cells.Count ? cells[column] : null;
        }
    }
}
