using System.Collections.Generic;
using System.Windows.Forms;

namespace XPTable.Models
{
	public partial class CheckColumnListControl : UserControl
	{
		public CheckedListBox MainList {
			get { return this.columnsCheckedListBox; }
		}

		public CheckColumnListControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Adds a column to the list
		/// </summary>
		/// <param name="column">The column to add</param>
		public void AddColumn(ColumnListItem column)
		{
			columnsCheckedListBox.BeginUpdate();

			columnsCheckedListBox.Items.Add(column);

			// Check if the column is visible
			columnsCheckedListBox.SetItemChecked(
				columnsCheckedListBox.Items.Count - 1, 
				column.Visible
			);

			// Every call moves the selection back to the first entry, replacing whatever the user
			// had selected.
			if (columnsCheckedListBox.Items.Count > 0)
				columnsCheckedListBox.SelectedIndex = 0;

			columnsCheckedListBox.EndUpdate();
		}

		/// <summary>
		/// Adds a List of columns to the list
		/// </summary>
		/// <param name="columns">The List of columns to add</param>
		public void AddColumns(List<ColumnListItem> columns)
		{
			// Repainting is held until EndUpdate, so a long list draws once.
			columnsCheckedListBox.BeginUpdate();

			for (int i = 0; i < columns.Count; i++)
			{
				ColumnListItem columnListItem = columns[i];
				int index = columnsCheckedListBox.Items.Add(columnListItem);

				// Check if the column is visible
				columnsCheckedListBox.SetItemChecked(index, columnListItem.Visible);
			}

			// Skipped only when the list and the input are both empty, so no selection is set.
			if (columnsCheckedListBox.Items.Count > 0)
				columnsCheckedListBox.SelectedIndex = 0;

			columnsCheckedListBox.EndUpdate();
		}
	}
}
