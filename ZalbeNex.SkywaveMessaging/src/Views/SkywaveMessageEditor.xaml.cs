/*
 * Dialog bound to a SkywaveMessageViewModel, with a single command that edits the nested message
 * selected in listNestedMessages. Editing opens a NestedMessageEditor on the selected object
 * itself and takes the text from GetMessage. It then passes the selected message and that text to
 * EditNestedMessage, and reopens the editor when a UserInputException is thrown.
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
    /// SkywaveMessageEditor.xaml の相互作用ロジック
    /// </summary>
    public partial class SkywaveMessageEditor : Window
    {
        private SkywaveMessageViewModel _viewModel =
            new SkywaveMessageViewModel(new SkywavePattern(), UserAccess.Manager);

        public SkywaveMessageEditor(SkywaveMessageViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = _viewModel;
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private NestedMessage SelectedNestedMessage
        {
            get { return listNestedMessages != null ? (NestedMessage) listNestedMessages.SelectedItem : null; }
        }

        private bool IsSelectionNotEmpty
        {
            get { return SelectedNestedMessage != null; }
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
                NestedMessage model = SelectedNestedMessage;
                // Unlike the pattern editors, no clone is made: each pass builds a new view model
                // over the selected message. The loop ends on cancel, or once GetMessage and
                // EditNestedMessage complete without a UserInputException.
                while (true)
                {
                    var viewModel = new NestedMessageViewModel(model);
                    var window = new NestedMessageEditor(viewModel);
                    bool? dialogResult = window.ShowDialog();
                    if (!dialogResult.GetValueOrDefault() || dialogResult == null)
                    {
                        break;
                    }
                    try
                    {
                        // The edit is passed along as a string from GetMessage rather than through
                        // a ToModel call.
                        string value = viewModel.GetMessage();
                        _viewModel.EditNestedMessage(model, value);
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
                // Other exceptions end the command after one message box.
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            e.Handled = true;
        }
    }
}
