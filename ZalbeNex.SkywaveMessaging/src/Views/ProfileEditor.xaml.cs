/*
 * Lets a user manage the patterns of one profile in a dialog. The window binds to a
 * ProfileViewModel and handles routed commands that create, copy, edit and delete the pattern
 * selected in listPatterns. Create and edit open a SkywavePatternEditor on a model object inside a
 * loop. When the editor is confirmed, they call ToModel on the pattern view model and then pass
 * the model to the profile view model. A UserInputException from those calls shows an error and
 * reopens the editor, and cancelling ends the loop. The CanExecute handlers enable copy, edit and
 * delete only while a pattern is selected.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Scout.Common.Libraries.Utils;
using ZalbeNex.SkywaveMessaging.Core;
using ZalbeNex.SkywaveMessaging.ServiceReference;
using ZalbeNex.SkywaveMessaging.ViewModel;

namespace ZalbeNex.SkywaveMessaging.Views
{
    /// <summary>
    /// Interaction logic for ProfileEditor.xaml
    /// </summary>
    public partial class ProfileEditor : Window
    {
        private readonly ProfileViewModel _viewModel;

        /// <summary>
        /// DataContext is set before InitializeComponent, so the XAML bindings find the view model
        /// as they are created.
        /// </summary>
        public ProfileEditor(ProfileViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = _viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// ProfileListEditor treats a true result from ShowDialog as confirmation, and only then
        /// calls ToModel and AddProfile or EditProfile.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private SkywavePattern SelectedPattern
        {
            // listPatterns stays null until InitializeComponent has connected it, and a CanExecute
            // query can arrive before that; returning null then simply disables the
            // selection-bound commands.
            get { return listPatterns != null ? (SkywavePattern) listPatterns.SelectedItem : null; }
        }

        private bool IsSelectionNotEmpty
        {
            get { return SelectedPattern != null; }
        }

        private void CreateCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // "new" is always allowed; any other parameter, including none, counts as copy and
            // needs a selected pattern.
            switch ((string) e.Parameter)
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
                SkywavePattern model;
                switch ((string) e.Parameter)
                {
                    case "new":
                        model = new SkywavePattern();
                        break;
                    default: // copy
                        model = SelectedPattern.Clone();
                        break;
                }
                // Each pass builds a new view model and window over the same model object. The
                // loop ends only on cancel, or on a pass where ToModel and AddPattern both return
                // without a UserInputException.
                while (true)
                {
                    var viewModel = new SkywavePatternViewModel(model);
                    var window = new SkywavePatternEditor(viewModel);
                    bool? dialogResult = window.ShowDialog();
                    if (!dialogResult.GetValueOrDefault() || dialogResult == null)
                    {
                        break;
                    }
                    try
                    {
                        // ToModel runs first, so input it rejects never reaches AddPattern.
                        viewModel.ToModel();
                        _viewModel.AddPattern(model);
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
                // Any other exception, such as one from Clone or from the dialog, is reported once
                // and ends the command without a retry.
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Marking the event handled keeps it from routing on to command bindings higher in the
            // tree.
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
                SkywavePattern model = SelectedPattern;
                // The editor works on newModel, the clone, and EditPattern receives both the
                // selected object and the edited one.
                SkywavePattern newModel = model.Clone();
                while (true)
                {
                    var viewModel = new SkywavePatternViewModel(newModel);
                    var window = new SkywavePatternEditor(viewModel);
                    bool? dialogResult = window.ShowDialog();
                    if (!dialogResult.GetValueOrDefault() || dialogResult == null)
                    {
                        break;
                    }
                    try
                    {
                        viewModel.ToModel();
                        _viewModel.EditPattern(model, newModel);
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
            SkywavePattern pattern = SelectedPattern;
            // The pattern is read before the prompt, and nothing is deleted unless the user
            // answers Yes.
            if (MessageBox.Show("Вы уверены, что хотите удалить этот шаблон?", "Подтверждение",
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                _viewModel.DeletePattern(pattern);
            }
            e.Handled = true;
        }
    }
}
