/*
 * Creates the editor view model around the tree list and makes it the data context, setting its
 * ViewClose flag to false at construction and true on unload. Adding a group goes through the view
 * model and then refreshes the tree's items source binding. Leaving an edit box ends editing of
 * its zone or group. Ending a drag moves the selected zone under the drop target's group, saves it
 * and subscribes the view model to its property changes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZalbeNex.Wpf.GeoZoneEditor.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeListView;

namespace ZalbeNex.Wpf.GeoZoneEditor.Views
{
    public partial class GeoZoneEditorView
    {
        private readonly GeoZoneEditorViewModel _vm;

     
        public GeoZoneEditorView()
        {			
            InitializeComponent();
            // The view model is handed the tree list control itself, so it must be created after
            // InitializeComponent has built _treeListView.
            _vm = new GeoZoneEditorViewModel(_treeListView);
            DataContext = (_vm);
           _vm.ViewClose = false;
            
        }

         public void AddZoneGroupViewModel()
       {  
          _vm.AddZoneGroupViewModel(null);
          // Pushes the bound items source into the tree again so the group just added appears.
          _treeListView.GetBindingExpression(DataControl.ItemsSourceProperty).UpdateTarget();
       }

        private void cm_Opened(object sender, RoutedEventArgs e)
        {
            // Null when the menu opens away from any row; the current selection is then left
            // unchanged.
            var treeListViewRow = cm.GetClickedElement<TreeListViewRow>();
            if (treeListViewRow != null)
            {
                treeListViewRow.IsSelected = true;
            }
        }

        #region Unload

        private void GeoZoneControl_Unloaded(object sender, RoutedEventArgs e)
        {
            _vm.ViewClose = true;
        }

        #endregion Unload

        /// <summary>
        /// Leaving a name or description box ends its row's edit mode, which keeps the name and description.
        /// </summary>
        private void EditBoxLostFocus(object sender, RoutedEventArgs e)
        {
            var zone = ((FrameworkElement) sender).DataContext as GeoZoneViewModel;
            if (zone != null)
            {
                zone.IsInEditMode = false;
                zone.IsDescriptionInEditMode = false;
            }
            var group = ((FrameworkElement) sender).DataContext as GeoZoneGroupViewModel;
            if (group != null)
            {
                group.IsInEditMode = false;
            }
        }

        private void TreeListViewPreviewDragEnded(object sender, RadTreeListViewDragEndedEventArgs e)
        {

            // While a group is selected, the drag end is marked handled and returns at once, so
            // dragging a group moves nothing.
            if (((GeoZoneEditorViewModel) DataContext).SelectedGeoZoneGroup != null)
            {
                e.Handled = true;
                return;
            }
            if (e.TargetDropItem != null)
            {

                // The selected zone is captured before OnDeleteZone(false) runs, so the same
                // object can be re-added under the target.
                var geoZone = ((GeoZoneEditorViewModel) DataContext).SelectedGeoZone;
                ((GeoZoneEditorViewModel) DataContext).OnDeleteZone(false);
                if ((e.TargetDropItem.DataContext) is GeoZoneViewModel)
                {
                    var targetZone = e.TargetDropItem.DataContext as GeoZoneViewModel;
                    geoZone.Zone.GeoZoneGroup = targetZone.Zone.GeoZoneGroup;
                    geoZone.Zone.GeoZoneGroupId = targetZone.Zone.GeoZoneGroupId;
                    geoZone.PropertyChanged += ((GeoZoneEditorViewModel)DataContext).GeoZonePropertyChanged;

                    var zoneGroupViewModels = ((GeoZoneEditorViewModel)DataContext).ZoneGroups;


                    // SingleOrDefault throws if more than one group view model has the target
                    // zone's group Id.
                    var zoneGroup = zoneGroupViewModels.Where(z => z.GeoZoneGroup.Id == 
                         ((GeoZoneViewModel)e.TargetDropItem.DataContext).Zone.GeoZoneGroup.Id).SingleOrDefault();
                    zoneGroup.Zones.Add(geoZone);
                    ((GeoZoneEditorViewModel)DataContext).SaveGeoZone(geoZone.Zone, false);

                }
                else if ((e.TargetDropItem.DataContext) is GeoZoneGroupViewModel)
                {
                    // For a group target, the zone is saved before it joins the group's Zones
                    // list, the reverse of the zone-target order.
                    var zoneGroup = e.TargetDropItem.DataContext as GeoZoneGroupViewModel;
                    geoZone.Zone.GeoZoneGroup = zoneGroup.GeoZoneGroup;
                    geoZone.Zone.GeoZoneGroup.GroupId = zoneGroup.GeoZoneGroup.GroupId;
                    ((GeoZoneEditorViewModel)DataContext).SaveGeoZone(geoZone.Zone, false);
                    geoZone.PropertyChanged += ((GeoZoneEditorViewModel)DataContext).GeoZonePropertyChanged;
                    zoneGroup.Zones.Add(geoZone);


                }
            }

        }
    }
}
