// Stand-in for Telerik UI for WPF: the types and members that part 041 uses
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeListView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public partial class RadTabControl : System.Windows.Controls.TabControl
    {
    }

    public partial class RadTabItem : System.Windows.Controls.TabItem
    {
    }

    public partial class DataControl : System.Windows.Controls.Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(DataControl));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
    }

    public partial class RadGridView : GridViewDataControl
    {
    }

    public partial class RadTreeListView : GridViewDataControl
    {
        private readonly ObservableCollection<TreeListViewTableDefinition> _childTableDefinitions = new ObservableCollection<TreeListViewTableDefinition>();

        public ObservableCollection<TreeListViewTableDefinition> ChildTableDefinitions
        {
            get { return _childTableDefinitions; }
        }
    }

    public partial class GridViewColumn : FrameworkContentElement
    {
        public object Header { get; set; }
    }

    public partial class GridViewBoundColumnBase : GridViewColumn
    {
        public Binding DataMemberBinding { get; set; }
    }

    public partial class GridViewDataColumn : GridViewBoundColumnBase
    {
    }

    public partial class SelectionChangeEventArgs : RoutedEventArgs
    {
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewDataControl : DataControl
    {
        private readonly ObservableCollection<Telerik.Windows.Controls.GridViewColumn> _columns = new ObservableCollection<Telerik.Windows.Controls.GridViewColumn>();
        private readonly SortDescriptorCollection _sortDescriptors = new SortDescriptorCollection();

        public event EventHandler<Telerik.Windows.Controls.SelectionChangeEventArgs> SelectionChanged;

        public event EventHandler<GridViewSelectedCellsChangedEventArgs> SelectedCellsChanged;

        public bool AutoGenerateColumns { get; set; }

        public bool IsReadOnly { get; set; }

        public ObservableCollection<Telerik.Windows.Controls.GridViewColumn> Columns
        {
            get { return _columns; }
        }

        public SortDescriptorCollection SortDescriptors
        {
            get { return _sortDescriptors; }
        }

        /// <summary>
        /// Puts the current cell into edit mode; the stand-in has no cells.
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

namespace Telerik.Windows.Controls.TreeListView
{
    /// <summary>
    /// The rows under a row of a tree list: the items of the property its binding names.
    /// </summary>
    public partial class TreeListViewTableDefinition : DependencyObject
    {
        public Binding ItemsSource { get; set; }
    }
}

namespace Telerik.Windows.Data
{
    public partial class SortDescriptor : DependencyObject
    {
        public string Member { get; set; }

        public ListSortDirection SortDirection { get; set; }
    }

    public partial class SortDescriptorCollection : ObservableCollection<SortDescriptor>
    {
    }
}
