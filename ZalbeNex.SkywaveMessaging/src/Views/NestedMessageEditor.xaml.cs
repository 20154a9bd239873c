/*
 * Dialog for editing a NestedMessageViewModel bound as DataContext. OK closes with DialogResult
 * true. Cancel closes without setting it, so ShowDialog returns false.
 */
using System.Windows;
using ZalbeNex.SkywaveMessaging.ViewModel;

namespace ZalbeNex.SkywaveMessaging.Views
{
    /// <summary>
    /// Interaction logic for NestedMessageEditor.xaml
    /// </summary>
    public partial class NestedMessageEditor : Window
    {
        private readonly NestedMessageViewModel _viewModel;

        public NestedMessageEditor(NestedMessageViewModel viewModel)
        {
            _viewModel = viewModel;
            InitializeComponent();
            // Assigned after InitializeComponent, so XAML bindings resolve against the view model
            // once it is set.
            DataContext = _viewModel;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
