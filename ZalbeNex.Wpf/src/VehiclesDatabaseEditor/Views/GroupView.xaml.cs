/*
 * Keeps the vehicle grid's selection and the data context's CurrentId in step in both directions.
 * Selecting a row writes its id to the context. On the first selection, the view also subscribes
 * to the context's CurrentIndexChanged, so later id changes select the matching row. Sorting on
 * the TerminalSerial column is handed to the context's own Sort, and the grid's sort is cancelled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.Base;
using Telerik.Windows.Controls;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.ViewModels;

namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.Views
{

	/// <summary>
	/// Interaction logic for GroupView.xaml
	/// </summary>
	public partial class GroupView
	{
		/// <summary>
		/// Stays true until the first selection subscribes ListCurrentIndexChanged, so the handler
		/// is attached only once.
		/// </summary>
		bool _indexChangedEventNeedInit;

		public GroupView()
		{
			InitializeComponent();
			_indexChangedEventNeedInit = true;
		}

		void ListCurrentIndexChanged(object sender, EventArgs e)
		{
			var vehiclesGroup = DataContext as IVehiclesList;

			if (vehiclesGroup == null)
				return;
			var vehicleId = vehiclesGroup.CurrentId;
			// Picks the first VehicleViewModel whose CurrentId matches; when none matches, the
			// selection is left as it was.
			foreach (var item in vehiclesList.Items)
			{
				var vvm = item as VehicleViewModel;
				if (vvm == null) continue;
				if (vvm.Identity.CurrentId != vehicleId) continue;

				vehiclesList.SelectedItem = item;
				break;
			}
		}

		void VehiclesListSelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e)
		{
			var vehiclesGroup = DataContext as IVehiclesList;

			if (vehiclesGroup == null)
				return;

			var view = vehiclesList.SelectedItem as VehicleViewModel;
			if (view == null)
				return;

			vehiclesGroup.CurrentId = view.Identity.CurrentId;

			if (!_indexChangedEventNeedInit)
				return;
			vehiclesGroup.CurrentIndexChanged += ListCurrentIndexChanged;
			_indexChangedEventNeedInit = false;
		}

		/// <summary>
		/// Other columns, and a sort cleared to None, fall through to the grid's built-in sorting.
		/// </summary>
		void VehiclesListSorting(object sender, GridViewSortingEventArgs e)
		{
			var fieldName = e.Column.Tag;
			if (fieldName == null || e.NewSortingState == Telerik.Windows.Controls.SortingState.None)
				return;

			if (!fieldName.ToString().Equals("TerminalSerial") ) return;

			var vehiclesGroup = DataContext as IVehiclesList;
			if (vehiclesGroup == null) return;
			vehiclesGroup.Sort(e.NewSortingState == Telerik.Windows.Controls.SortingState.Ascending);
			e.Cancel = true;
		}

		void Grid_Loaded(object sender, RoutedEventArgs e)
		{
			nametxt.Focus();
			// Puts the caret after the existing name text.
			nametxt.CaretIndex = nametxt.Text.Length;
		}
	}
}
