// Stand-in for Telerik UI for WPF: the types and members that ZalbeNex.Wpf.RouteTaskEditor uses
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public partial class RadTabControl : System.Windows.Controls.TabControl
    {
    }

    public partial class RadTabItem : System.Windows.Controls.TabItem
    {
    }

    /// <summary>
    /// A grid of the items of its ItemsSource.
    /// </summary>
    public partial class RadGridView : GridViewDataControl
    {
    }

    public partial class SelectionChangeEventArgs : RoutedEventArgs
    {
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewDataControl
    {
        private readonly SortDescriptorCollection _sortDescriptors = new SortDescriptorCollection();

        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public event EventHandler<GridViewSelectedCellsChangedEventArgs> SelectedCellsChanged;

        /// <summary>
        /// The order of the rows, by their items' members.
        /// </summary>
        public SortDescriptorCollection SortDescriptors
        {
            get { return _sortDescriptors; }
        }

        /// <summary>
        /// Puts the current cell into edit mode; the stand-in has no cells, so none is.
        /// </summary>
        public bool BeginEdit()
        {
            return false;
        }
    }

    public partial class GridViewSelectedCellsChangedEventArgs : EventArgs
    {
    }
}

namespace Telerik.Windows.Data
{
    /// <summary>
    /// Orders rows by one member of their items.
    /// </summary>
    public partial class SortDescriptor : DependencyObject
    {
        public string Member { get; set; }

        public ListSortDirection SortDirection { get; set; }
    }

    public partial class SortDescriptorCollection : ObservableCollection<SortDescriptor>
    {
    }
}
