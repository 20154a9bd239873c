// Stand-in for Telerik UI for WPF: the types and members that ZalbeNex.Wpf.GeoZoneEditor uses
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeListView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A control that shows the items of its ItemsSource, one of which is selected.
    /// </summary>
    public partial class DataControl : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(DataControl), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataControl), new PropertyMetadata(null));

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

        /// <summary>
        /// The items shown: those of ItemsSource.
        /// </summary>
        public DataItemCollection Items
        {
            get { return new DataItemCollection(ItemsSource); }
        }
    }

    /// <summary>
    /// A tree of rows: the items of ItemsSource, each with the children that the child table definitions bind.
    /// </summary>
    public partial class RadTreeListView : GridViewDataControl
    {
        private readonly ObservableCollection<TreeListViewTableDefinition> _childTableDefinitions = new ObservableCollection<TreeListViewTableDefinition>();

        /// <summary>
        /// Raised before a dragged row is dropped; a handler sets Handled to cancel the drop.
        /// </summary>
        public event EventHandler<RadTreeListViewDragEndedEventArgs> PreviewDragEnded;

        public ObservableCollection<TreeListViewTableDefinition> ChildTableDefinitions
        {
            get { return _childTableDefinitions; }
        }

        /// <summary>
        /// Expands every row that has children (the stand-in draws no rows).
        /// </summary>
        public void ExpandAllHierarchyItems()
        {
        }
    }

    /// <summary>
    /// How the children of a tree row are found: the property that ItemsSource binds on each item.
    /// </summary>
    public partial class TreeListViewTableDefinition : DependencyObject
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(object), typeof(TreeListViewTableDefinition), new PropertyMetadata(null));

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
    }

    public partial class GridViewColumn : FrameworkContentElement
    {
    }

    public partial class GridViewBoundColumnBase : GridViewColumn
    {
    }

    public partial class GridViewDataColumn : GridViewBoundColumnBase
    {
    }

    /// <summary>
    /// A context menu that is attached to any element through RadContextMenu.ContextMenu, and knows the element it
    /// was opened on.
    /// </summary>
    public partial class RadContextMenu : ContextMenu
    {
        public static readonly new DependencyProperty ContextMenuProperty =
            DependencyProperty.RegisterAttached("ContextMenu", typeof(RadContextMenu), typeof(RadContextMenu), new PropertyMetadata(null, ContextMenuChanged));

        private static void ContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            if (element != null)
                element.ContextMenu = (ContextMenu)e.NewValue;
        }

        public static RadContextMenu GetContextMenu(DependencyObject element)
        {
            return (RadContextMenu)element.GetValue(ContextMenuProperty);
        }

        public static void SetContextMenu(DependencyObject element, RadContextMenu value)
        {
            element.SetValue(ContextMenuProperty, value);
        }

        /// <summary>
        /// The element that the mouse was over when the menu opened.
        /// </summary>
        private IInputElement _clickedElement;

        protected override void OnOpened(RoutedEventArgs e)
        {
            var target = PlacementTarget;
            _clickedElement = target == null ? null : target.InputHitTest(Mouse.GetPosition(target));
            base.OnOpened(e);
        }

        /// <summary>
        /// The clicked element or its nearest visual ancestor of type T, or null.
        /// </summary>
        public T GetClickedElement<T>() where T : FrameworkElement
        {
            var element = _clickedElement as DependencyObject;
            while (element != null && !(element is T))
            {
                element = element is Visual ? VisualTreeHelper.GetParent(element) : null;
            }
            return (T)element;
        }
    }

    /// <summary>
    /// An item of a RadContextMenu: its header, its command and, where it is checkable, its check.
    /// </summary>
    public partial class RadMenuItem : MenuItem
    {
    }

    /// <summary>
    /// A command that runs its action, when its predicate allows it.
    /// </summary>
    public partial class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public DelegateCommand(Action<object> execute) : this(execute, null)
        {
        }

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// A data control with columns.
    /// </summary>
    public partial class GridViewDataControl : DataControl
    {
        private readonly GridViewColumnCollection _columns = new GridViewColumnCollection();

        public GridViewColumnCollection Columns
        {
            get { return _columns; }
        }

        /// <summary>
        /// The style of the rows (the stand-in draws no rows).
        /// </summary>
        public Style RowStyle { get; set; }
    }

    public partial class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
    }
}

namespace Telerik.Windows.Controls.TreeListView
{
    /// <summary>
    /// A row of a RadTreeListView; its DataContext is its item.
    /// </summary>
    public partial class TreeListViewRow : Control
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(TreeListViewRow), new PropertyMetadata(false));

        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(TreeListViewRow), new PropertyMetadata(false));

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// Whether the row's children are shown.
        /// </summary>
        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }
    }

    /// <summary>
    /// A drag of rows that ends over TargetDropItem (null outside the rows).
    /// </summary>
    public partial class RadTreeListViewDragEndedEventArgs : RoutedEventArgs
    {
        public RadTreeListViewDragEndedEventArgs(TreeListViewRow targetDropItem)
        {
            TargetDropItem = targetDropItem;
        }

        public TreeListViewRow TargetDropItem { get; private set; }
    }
}

namespace Telerik.Windows.Data
{
    /// <summary>
    /// The items of a data control, read from its ItemsSource.
    /// </summary>
    public partial class DataItemCollection : IEnumerable
    {
        private readonly IList _items;

        public DataItemCollection(IEnumerable source)
        {
            _items = source as IList ?? new ArrayList();
            if (source != null && !(source is IList))
            {
                foreach (var item in source)
                    _items.Add(item);
            }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public object this[int index]
        {
            get { return _items[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
