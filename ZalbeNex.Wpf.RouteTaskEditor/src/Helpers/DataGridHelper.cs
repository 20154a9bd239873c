using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ZalbeNex.Wpf.RouteTaskEditor.Helpers {
	/// <summary>
	/// Helper für die DataGrid
	/// </summary>
	public static class DataGridHelper {

		/// <summary>
		/// Ermittelt das Visual des "Parents"
		/// </summary>
		public static T GetVisualChild<T>(Visual parent) where T : Visual {
			// Depth-first search: returns the first descendant of type T in child order, or null
			// if there is none. The parent itself is not tested.
			T child = default(T);
			var numVisuals = VisualTreeHelper.GetChildrenCount(parent);
			for (var i = 0; i < numVisuals; i++) {
				var v = (Visual)VisualTreeHelper.GetChild(parent, i);
				child = v as T;
				if (child == null) {
					child = GetVisualChild<T>(v);
				}
				if (child != null) {
					break;
				}
			}

			return child;
		}


		/// <summary>
		/// Diese Hilfsmethode holt die Zelle in einem bestimmten grid, zeile, spalte ab.
		/// </summary>
		public static DataGridCell GetCell(this DataGrid grid, DataGridRow row, int column) {
			if (row != null) {
				var presenter = GetVisualChild<DataGridCellsPresenter>(row);

				// try to get the cell but it may possibly be virtualized
				if (presenter == null) {
					// A row whose cells are virtualised has no presenter yet; scrolling that
					// column into view makes the grid generate it. The column index must be valid
					// for grid.Columns.
					grid.ScrollIntoView(row, grid.Columns[column]);
					presenter = GetVisualChild<DataGridCellsPresenter>(row);
				}

				// now try to get the cell again
				var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
				// ContainerFromIndex gives null when that cell has not been generated, so callers
				// must handle a null cell.
				return cell;
			}
			return null;
		}

		/// <summary>
		/// Diese Hilfsmthode holt die Zelle in einem bestimmten grid, zeile, spalte ab.
		/// </summary>
		public static DataGridCell GetCell(this DataGrid grid, int row, int column) {
			var rowContainer = GetRow(grid, row);

			return GetCell(grid, rowContainer, column);
		}

		/// <summary>
		/// Diese Hilfsmethode holt die row im grid an einer bestimmten stelle ab.
		/// </summary>
		public static DataGridRow GetRow(this DataGrid grid, int index) {
			// The index must lie within grid.Items, or the fallback indexer throws. A virtualised
			// row has no container until it is scrolled into view, and null can still come back.
			var row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
			if (row == null) {
				grid.UpdateLayout();
				grid.ScrollIntoView(grid.Items[index]);
				row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
			}
			return row;
		}

		/// <summary>
		/// Dieser Helfer holt die ausgewählte row im grid ab.
		/// </summary>
		public static DataGridRow GetSelectedRow(this DataGrid grid) {
			// Null when the selected item has no generated row.
			return (DataGridRow)grid.ItemContainerGenerator.ContainerFromItem(grid.SelectedItem);
		}
	}
}
