/*
 * Shows or hides columns of the check points grid according to the task's order and time options.
 * The order checkbox handlers toggle the Position column, and the time checkbox handlers toggle
 * five timing columns together. When the data context changes to a TaskInfoViewModel, the same
 * handlers are called directly, so the columns match the task's ConsiderOrder and ConsiderTime
 * flags before any checkbox is clicked.
 */
using ZalbeNex.ViewModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace ZalbeNex.Wpf.CatalogOptions.Tasks
{
	/// <summary>
	/// Interaction logic for TaskInfoView.xaml
	/// </summary>
	public partial class TaskInfoView : UserControl
	{
		public TaskInfoView()
		{
			this.InitializeComponent();
		}

		public TaskInfoViewModel Model
		{
			// The cast gives null when DataContext is null and throws when it holds any other
			// type.
			get { return (TaskInfoViewModel)this.DataContext; }
			set { this.DataContext = value; }
		}

		private void CheckBoxOrderChecked( object sender, RoutedEventArgs e )
		{
			checkPointsGrid.Columns[ "Position" ].IsVisible = true;
		}

		private void CheckBoxOrderUnchecked( object sender, RoutedEventArgs e )
		{
			checkPointsGrid.Columns[ "Position" ].IsVisible = false;
		}

		private void CheckBoxTimeChecked( object sender, RoutedEventArgs e )
		{
			checkPointsGrid.Columns[ "PlanTime" ].IsVisible = true;
			checkPointsGrid.Columns[ "NormalDelay" ].IsVisible = true;
			checkPointsGrid.Columns[ "MaxDelay" ].IsVisible = true;
			checkPointsGrid.Columns[ "NormalEarlier" ].IsVisible = true;
			checkPointsGrid.Columns[ "MaxEarlier" ].IsVisible = true;
		}

		/// <summary>
		/// Hides exactly the columns the checked handler shows, so both lists must be kept in step.
		/// </summary>
		private void CheckBoxTimeUnchecked( object sender, RoutedEventArgs e )
		{
			checkPointsGrid.Columns[ "PlanTime" ].IsVisible = false;
			checkPointsGrid.Columns[ "NormalDelay" ].IsVisible = false;
			checkPointsGrid.Columns[ "MaxDelay" ].IsVisible = false;
			checkPointsGrid.Columns[ "NormalEarlier" ].IsVisible = false;
			checkPointsGrid.Columns[ "MaxEarlier" ].IsVisible = false;
		}

		private void CheckPointsGridDataContextChanged( object sender, DependencyPropertyChangedEventArgs e )
		{
			// A null or non-model value leaves column visibility unchanged.
			if ( e.NewValue != null && e.NewValue is TaskInfoViewModel )
			{
				TaskInfoViewModel model = (TaskInfoViewModel)e.NewValue;

				if ( model.Task.ConsiderOrder )
				{
					// The handlers ignore their arguments, so a new RoutedEventArgs only fills the
					// signature.
					CheckBoxOrderChecked( sender, new RoutedEventArgs() );
				}
				else
				{
					CheckBoxOrderUnchecked( sender, new RoutedEventArgs() );
				}

				if ( model.Task.ConsiderTime )
				{
					CheckBoxTimeChecked( sender, new RoutedEventArgs() );
				}
				else
				{
					CheckBoxTimeUnchecked( sender, new RoutedEventArgs() );
				}
			}
		}
	}
}
