/*
 * Dialog for one Skywave pattern, bound to a SkywavePatternViewModel, that manages the nested
 * patterns shown in listNestedPatterns. Its routed commands create, copy, edit and delete the
 * selected nested pattern. Create and edit open a NestedPatternEditor in a loop, call ToModel on
 * the nested view model and then AddNestedPattern or EditNestedPattern. The editor reopens after a
 * UserInputException. The flow matches the profile and pattern list windows, one level down.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Scout.Common.Libraries.Utils;
using ZalbeNex.SkywaveMessaging.ServiceReference;
using ZalbeNex.SkywaveMessaging.ViewModel;

namespace ZalbeNex.SkywaveMessaging.Views
{
    /// <summary>
    /// Interaction logic for SkywavePatternEditor.xaml
    /// </summary>
    public partial class SkywavePatternEditor : Window
    {
        private SkywavePatternViewModel _viewModel =
            new SkywavePatternViewModel(new SkywavePattern());

        /// <summary>
        /// DataContext is assigned before InitializeComponent, so the bindings in the XAML find
        /// this view model when they are built.
        /// </summary>
        public SkywavePatternEditor(SkywavePatternViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = _viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// ProfileEditor checks for this true result before calling ToModel and AddPattern or
        /// EditPattern.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private NestedPattern SelectedNestedPattern
        {
            // Returns null before InitializeComponent has connected listNestedPatterns, or when
            // nothing is selected.
            get { return listNestedPatterns != null ? (NestedPattern) listNestedPatterns.SelectedItem : null; }
        }

        private bool IsSelectionNotEmpty
        {
            get { return SelectedNestedPattern != null; }
        }

        private void CreateCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The cast throws if the command parameter is not a string. "new" is always enabled;
            // any other string, or null, is treated as copy and needs a selection.
            switch ((string)e.Parameter)
            {
                case "new":
                    e.CanExecute = true;
                    break;
                default: // copy
                    e.CanExecute = IsSelectionNotEmpty;
                    break;
            }
            e.Handled = true;
        }

        private void CreateExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                NestedPattern model;
                switch ((string)e.Parameter)
                {
                    case "new":
                        model = new NestedPattern();
                        break;
                    default: // copy
                        // The copy is passed on without any field reset, unlike the profile copy
                        // that sets Id to 0.
                        model = SelectedNestedPattern.Clone();
                        break;
                }
                // Loops until cancel, or until ToModel and AddNestedPattern both complete; the
                // same model object is reused for every attempt.
                while (true)
                {
                    var viewModel = new NestedPatternViewModel(model);
                    var window = new NestedPatternEditor(viewModel);
                    bool? dialogResult = window.ShowDialog();
                    if (!dialogResult.GetValueOrDefault() || dialogResult == null)
                    {
                        break;
                    }
                    try
                    {
                        viewModel.ToModel();
                        _viewModel.AddNestedPattern(model);
                        break;
                    }
                    catch (UserInputException ex)
                    {
                        MessageBox.Show(ex.Message, "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            e.Handled = true;
        }

        private void EditCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = IsSelectionNotEmpty;
            e.Handled = true;
        }

        private void EditExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                NestedPattern model = SelectedNestedPattern;
                // Edits are made on the clone; EditNestedPattern receives the original selection
                // and the edited clone.
                NestedPattern newModel = model.Clone();
                while (true)
                {
                    var viewModel = new NestedPatternViewModel(newModel);
                    var window = new NestedPatternEditor(viewModel);
                    bool? dialogResult = window.ShowDialog();
                    if (!dialogResult.GetValueOrDefault() || dialogResult == null)
                    {
                        break;
                    }
                    try
                    {
                        viewModel.ToModel();
                        // Reached only after ToModel has accepted the input, so rejected input
                        // never reaches EditNestedPattern.
                        _viewModel.EditNestedPattern(model, newModel);
                        break;
                    }
                    catch (UserInputException ex)
                    {
                        MessageBox.Show(ex.Message, "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            e.Handled = true;
        }

        private void DeleteCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = IsSelectionNotEmpty;
            e.Handled = true;
        }

        private void DeleteExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Only UserInputException is caught, and it is shown in a plain message box; the
            // nested pattern is deleted only after a Yes answer.
            try
            {
                NestedPattern nestedPattern = SelectedNestedPattern;
                if (MessageBox.Show("Вы уверены, что хотите удалить этот вложенный шаблон?", "Подтверждение",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    _viewModel.DeleteNestedPattern(nestedPattern);
                }
            }
            catch (UserInputException ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Setting Handled stops the command event from routing further up.
            e.Handled = true;
        }
    }
}
