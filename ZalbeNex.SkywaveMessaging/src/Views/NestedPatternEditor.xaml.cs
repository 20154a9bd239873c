/*
 * Dialog for editing a NestedPatternViewModel bound as DataContext. OK closes with DialogResult
 * true. Cancel closes without setting it, so ShowDialog returns false.
 */
using System.Windows;
using ZalbeNex.SkywaveMessaging.ViewModel;

namespace ZalbeNex.SkywaveMessaging.Views
{
    /// <summary>
    /// Interaction logic for NestedPatternEditor.xaml
    /// </summary>
    public partial class NestedPatternEditor : Window
    {
        private readonly NestedPatternViewModel _viewModel;

        public NestedPatternEditor(NestedPatternViewModel viewModel)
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
