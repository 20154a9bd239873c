/*
 * Code-behind for an editor control that sets up a theme before building its UI. It keeps the view
 * model's active workspace in step with the selected tab, and it resizes a column group as a
 * splitter is dragged.
 */
namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.Views {
    using ZalbeNex.Wpf.VehiclesDatabaseEditor.Base;
    using ZalbeNex.Wpf.VehiclesDatabaseEditor.ViewModels;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    public partial class EditorView : UserControl {
        private double _newWidth;
        /// <summary>
        /// Holds the workspaces width from the previous drag step.
        /// </summary>
        private double _oldWidth = 558.8;

        public EditorView() : this(string.Empty) {
        }

        public EditorView(string themeName) {
            // Runs before InitializeComponent, so theme setup happens before the XAML content is
            // built.
            TelerikInitialize.Instance.Init(themeName);
            InitializeComponent();
        }

        private void WorkspacesSelectionChanged(object sender, RoutedEventArgs e) {
            //Getting the selected tab view model
            WorkspaceViewModel viewModel = workspaces.SelectedItem as WorkspaceViewModel;

            //Specifying that the selected tab view model must be the active workspace
            EditorViewModel editorViewModel = DataContext as EditorViewModel;

            // Does nothing if the selection is not a WorkspaceViewModel or the DataContext is not
            // an EditorViewModel.
            if(editorViewModel != null && viewModel != null)
                editorViewModel.ActiveWorkspace = viewModel;
        }

        private void GridSplitter_DragDelta(object sender, DragDeltaEventArgs e) {
            _newWidth = workspaces.ActualWidth;
            // The column group absorbs the workspaces' change in width. If the workspaces shrank
            // from 600 to 580, the column group grows by 20.
            var actualWidth = columnGroup.Width + (_oldWidth - _newWidth);

            // Clamps the width at zero instead of letting it go negative.
            if(actualWidth < 0) {
                columnGroup.Width = 0;
            } else {
                columnGroup.Width += _oldWidth - _newWidth;
            }
            // Becomes the baseline for the next DragDelta.
            _oldWidth = _newWidth;
        }
    }
}
