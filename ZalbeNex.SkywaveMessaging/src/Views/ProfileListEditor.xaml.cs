/*
 * Dialog for the list of profiles, bound to a ProfileListViewModel. Its routed commands create,
 * copy, edit, delete and make default the profile selected in listProfiles. Create and edit open a
 * ProfileEditor on a Profile in a retry loop. When the editor is confirmed,
 * ProfileViewModel.ToModel is called and the profile is passed to AddProfile or EditProfile. A
 * UserInputException from either shows an error and reopens the editor. Delete and set-default are
 * disabled for a profile whose IsDefault is true.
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
    /// Interaction logic for ProfileListEditor.xaml
    /// </summary>
    public partial class ProfileListEditor : Window
    {
        private readonly ProfileListViewModel _viewModel;

        public ProfileListEditor(ProfileListViewModel viewModel)
        {
            // Unlike the other editors here, InitializeComponent runs before DataContext is
            // assigned, so bindings first resolve with no data context and update once it is set.
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = _viewModel;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private Profile SelectedProfile
        {
            // Null while listProfiles is not yet created or nothing is selected.
            get { return listProfiles != null ? (Profile) listProfiles.SelectedItem : null; }
        }

        private bool IsSelectionNotEmpty
        {
            get { return SelectedProfile != null; }
        }

        private void CreateCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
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
                Profile model;
                switch ((string) e.Parameter)
                {
                    case "new":
                        model = new Profile();
                        break;
                    default: // copy
                        model = SelectedProfile.Clone();
                        // A copy gets Id 0, while a new Profile keeps whatever Id its constructor
                        // gives; the pattern copies in the other editors reset no field.
                        model.Id = 0;
                        break;
                }
                // Reopens the profile editor after each rejected input. A Cancel or a closed
                // window (a false or null result) leaves without adding anything.
                while (true)
                {
                    var viewModel = new ProfileViewModel(model);
                    var window = new ProfileEditor(viewModel);
                    bool? dialogResult = window.ShowDialog();
                    if (!dialogResult.GetValueOrDefault() || dialogResult == null)
                    {
                        break;
                    }
                    try
                    {
                        // A UserInputException from ToModel or AddProfile is caught below, and the
                        // loop goes round again with the same model.
                        viewModel.ToModel();
                        _viewModel.AddProfile(model);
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
                Profile model = SelectedProfile;
                // Only the clone is handed to the editor; EditProfile receives the original and
                // the clone as separate arguments.
                Profile newModel = model.Clone();
                while (true)
                {
                    var viewModel = new ProfileViewModel(newModel);
                    var window = new ProfileEditor(viewModel);
                    bool? dialogResult = window.ShowDialog();
                    if (!dialogResult.GetValueOrDefault() || dialogResult == null)
                    {
                        break;
                    }
                    try
                    {
                        viewModel.ToModel();
                        _viewModel.EditProfile(model, newModel);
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
            // The default profile cannot be deleted. The && keeps SelectedProfile.IsDefault from
            // being read when nothing is selected.
            e.CanExecute = IsSelectionNotEmpty && !SelectedProfile.IsDefault;
            e.Handled = true;
        }

        private void DeleteExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Only UserInputException is caught here, and it is shown in a plain message box;
            // other exceptions from DeleteProfile leave the handler.
            try
            {
                Profile profile = SelectedProfile;
                if (MessageBox.Show("Вы уверены, что хотите удалить этот профиль?", "Подтверждение",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    _viewModel.DeleteProfile(profile);
                }
            }
            catch (UserInputException ex)
            {
                MessageBox.Show(ex.Message);
            }
            e.Handled = true;
        }

        private void PropertiesCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Set-default is offered only for a selected profile that is not already the default.
            e.CanExecute = IsSelectionNotEmpty && !SelectedProfile.IsDefault;
            e.Handled = true;
        }

        private void PropertiesExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Items.Refresh regenerates the list's item views, so they are read again after
            // SetDefaultProfile.
            _viewModel.SetDefaultProfile(SelectedProfile);
            listProfiles.Items.Refresh();
        }
    }
}
