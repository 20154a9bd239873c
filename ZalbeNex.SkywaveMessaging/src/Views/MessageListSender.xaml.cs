/*
 * Window that shows the message patterns of a MessageListViewModel and sends a message built from
 * the selected one. The Send command is enabled only while a pattern is selected. Running it opens
 * SkywaveMessageEditor on a clone of that pattern, repeatedly, until the user cancels or a message
 * is sent. Input errors reopen the editor, while any other error ends the attempt with a message
 * box.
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
    /// Interaction logic for MessageListSender.xaml
    /// </summary>
    public partial class MessageListSender : Window
    {
        private readonly MessageListViewModel _viewModel;

        public MessageListSender(MessageListViewModel viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            DataContext = _viewModel;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true returns that value from ShowDialog. WPF throws if the
            // window was not shown as a dialog.
            DialogResult = true;
            Close();
        }

        private SkywavePattern SelectedPattern
        {
            // Null before the list control exists or when nothing is selected. A selected item
            // that is not a SkywavePattern makes the cast throw.
            get { return listPatterns != null ? (SkywavePattern)listPatterns.SelectedItem : null; }
        }

        private bool IsSelectionNotEmpty
        {
            get { return SelectedPattern != null; }
        }

        private void SendExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // The same cloned pattern feeds every pass of the loop below.
                SkywavePattern selectedPattern = SelectedPattern.Clone();

                // Each pass builds a new view model and editor. The loop ends on cancel or after a
                // successful send.
                while (true)
                {
                    SkywaveMessageViewModel viewModel = new SkywaveMessageViewModel(selectedPattern, _viewModel.CurrentUserAccess);
                    SkywaveMessageEditor editor = new SkywaveMessageEditor(viewModel);
                    bool? dlgResult = editor.ShowDialog();

                    // Both false and null, which happens when the editor closes without setting
                    // DialogResult, stop the loop without sending.
                    if (dlgResult.GetValueOrDefault() == false || !dlgResult.HasValue)
                    {
                        break;
                    }

                    try
                    {
                        SkywaveMessage message = viewModel.GetMessage();

                        _viewModel.SendMessage(message);
                        MessageBox.Show("Сообщение успешно отправлено", "Сообщение", MessageBoxButton.OK,
                                        MessageBoxImage.Asterisk);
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
            // Marked handled whether the message was sent, cancelled or failed.
            e.Handled = true;
        }

        private void SendCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = IsSelectionNotEmpty;
            e.Handled = true;
        }
    }
}
