// Stand-in for Telerik UI for WPF: the types and members that ZalbeNex.Wpf uses
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The base of Telerik's data controls: the change of the item selected.
    /// </summary>
    public partial class DataControl : Control
    {
        /// <summary>
        /// In this stub SelectionChanged follows SelectedItem only, naming at most one removed and
        /// one added item, while Telerik's grid raises it for any change of its selected items.
        /// </summary>
        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            var handler = SelectionChanged;
            if (e.Property == SelectedItemProperty && handler != null)
            {
                handler(this, new SelectionChangeEventArgs(
                    e.OldValue == null ? new object[0] : new[] { e.OldValue },
                    e.NewValue == null ? new object[0] : new[] { e.NewValue }));
            }
        }
    }

    public partial class SelectionChangeEventArgs : RoutedEventArgs
    {
        public SelectionChangeEventArgs(IList<object> removedItems, IList<object> addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList<object> RemovedItems { get; private set; }

        public IList<object> AddedItems { get; private set; }
    }

    /// <summary>
    /// Telerik's grid: columns, their filters, sorting and grouping over its items.
    /// </summary>
    public partial class RadGridView : GridViewDataControl
    {
    }

    public partial class GridViewColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(GridViewColumn), new PropertyMetadata(true));

        public object Header { get; set; }

        public DataTemplate CellTemplate { get; set; }

        /// <summary>
        /// The column's name in the grid's Columns (its x:Name when none is given).
        /// </summary>
        public string UniqueName
        {
            get { return string.IsNullOrEmpty(_uniqueName) ? Name : _uniqueName; }
            set { _uniqueName = value; }
        }

        private string _uniqueName;

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        /// <summary>
        /// These three default to false in this stub, while Telerik's columns are filterable,
        /// groupable and sortable unless set otherwise.
        /// </summary>
        public bool IsFilterable { get; set; }

        public bool IsGroupable { get; set; }

        public bool IsSortable { get; set; }
    }

    public partial class GridViewBoundColumnBase : GridViewColumn
    {
        public Binding DataMemberBinding { get; set; }
    }

    public partial class GridViewDataColumn : GridViewBoundColumnBase
    {
    }

    public partial class GridViewImageColumn : GridViewBoundColumnBase
    {
    }

    public enum SortingState
    {
        None,
        Ascending,
        Descending
    }

    public partial class GridViewSortingEventArgs : EventArgs
    {
        public GridViewColumn Column { get; set; }

        public SortingState OldSortingState { get; set; }

        public SortingState NewSortingState { get; set; }

        public bool Cancel { get; set; }
    }

    public enum GroupingEventAction
    {
        Place,
        Move,
        Remove,
        Sort
    }

    public partial class GridViewGroupingEventArgs : EventArgs
    {
        public GroupingEventAction Action { get; set; }

        public IGroupDescriptor GroupDescriptor { get; set; }

        public bool Cancel { get; set; }
    }

    public partial class RadTabControl : TabControl
    {
    }

    public partial class RadDateTimePicker : Control
    {
        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register("SelectedValue", typeof(DateTime?), typeof(RadDateTimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public DateTime? SelectedValue
        {
            get { return (DateTime?)GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }
    }

    /// <summary>
    /// The theme that Telerik's WPF controls take.
    /// </summary>
    public partial class Theme
    {
        public string Name { get; set; }
    }

    public static partial class ThemeManager
    {
        /// <summary>
        /// This stub gives any name a new Theme that carries only the name, while Telerik returns
        /// the theme of that name.
        /// </summary>
        public static Theme FromName(string themeName)
        {
            return new Theme { Name = themeName };
        }
    }

    public static partial class StyleManager
    {
        public static Theme ApplicationTheme { get; set; }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// The grid's data part: its columns, filters, current cell, and the sorting and grouping that the user asks for.
    /// </summary>
    public partial class GridViewDataControl : DataControl
    {
        private readonly FilterDescriptorCollection _filterDescriptors = new FilterDescriptorCollection();

        /// <summary>
        /// In this stub a filter descriptor added here hides no row, while Telerik filters the
        /// grid's items by them.
        /// </summary>
        public FilterDescriptorCollection FilterDescriptors
        {
            get { return _filterDescriptors; }
        }

        public bool AutoGenerateColumns { get; set; }

        public bool IsReadOnly { get; set; }

        public GridViewCell CurrentCell { get; set; }

        /// <summary>
        /// Nothing in this stub raises Sorting or Grouping, while Telerik raises them before a
        /// user's sort or grouping takes effect, and Cancel stops it.
        /// </summary>
        public event EventHandler<GridViewSortingEventArgs> Sorting;

        public event EventHandler<GridViewGroupingEventArgs> Grouping;
    }

    public partial class GridViewRow : Control
    {
        public object Item { get; set; }
    }

    public partial class GridViewCell : Control
    {
        public GridViewRow ParentRow { get; set; }
    }

    /// <summary>
    /// A grid's columns, also found by their unique name.
    /// </summary>
    public partial class GridViewColumnCollection
    {
        public GridViewColumn this[string uniqueName]
        {
            get { return this.FirstOrDefault(c => c.UniqueName == uniqueName); }
        }
    }

    /// <summary>
    /// Groups a grid's rows by a column.
    /// </summary>
    public partial class ColumnGroupDescriptor : IGroupDescriptor
    {
        public GridViewColumn Column { get; set; }
    }

    /// <summary>
    /// A grid's filter on one column: two conditions on its value.
    /// </summary>
    public partial class ColumnFilterDescriptor : IFilterDescriptor
    {
        public ColumnFilterDescriptor(GridViewBoundColumnBase column)
        {
            Column = column;
            FieldFilter = new FieldFilterDescriptor();
        }

        public GridViewBoundColumnBase Column { get; private set; }

        public FieldFilterDescriptor FieldFilter { get; private set; }
    }

    public partial class FieldFilterDescriptor
    {
        public FieldFilterDescriptor()
        {
            Filter1 = new OperatorValueFilterDescriptor();
            Filter2 = new OperatorValueFilterDescriptor();
        }

        public OperatorValueFilterDescriptor Filter1 { get; private set; }

        public OperatorValueFilterDescriptor Filter2 { get; private set; }
    }

    public partial class OperatorValueFilterDescriptor
    {
        public FilterOperator Operator { get; set; }

        public object Value { get; set; }
    }
}

namespace Telerik.Windows.Data
{
    public partial interface IGroupDescriptor
    {
    }

    /// <summary>
    /// Groups rows by a member of their items.
    /// </summary>
    public partial class GroupDescriptor : IGroupDescriptor
    {
        public string Member { get; set; }
    }

    public partial interface IFilterDescriptor
    {
    }

    public partial class FilterDescriptorCollection : ObservableCollection<IFilterDescriptor>
    {
    }

    /// <summary>
    /// The filter of the rows that a data control shows.
    /// </summary>
    public partial class DataItemCollection
    {
        /// <summary>
        /// This stub only stores this filter, while Telerik hides the items it rejects.
        /// </summary>
        public Predicate<object> Filter { get; set; }
    }

    public enum FilterOperator
    {
        IsLessThan,
        IsLessThanOrEqualTo,
        IsEqualTo,
        IsNotEqualTo,
        IsGreaterThanOrEqualTo,
        IsGreaterThan,
        StartsWith,
        EndsWith,
        Contains,
        DoesNotContain,
        IsContainedIn,
        IsNotContainedIn
    }
}
