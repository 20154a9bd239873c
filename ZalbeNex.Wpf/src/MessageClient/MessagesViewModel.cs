using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using NLog;
using ZalbeNex.Data.ClientMessages;
using ZalbeNex.MessageServiceClient.ScoutMessageService;
using ZalbeNex.Mvvm.Core;

namespace ZalbeNex.Wpf.MessageClient
{
    /// <summary>
    /// Chat and message list view model backed by the MessageClientManager singleton collections.
    /// Dispose must be called to detach from the manager's event.
    /// </summary>
    public class MessagesViewModel : ViewModelBase, IDisposable
    {
        #region Private
        readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private RelayCommand _addMessageCommand;
        private RelayCommand _showMessageOnMapCommand;
        private RelayCommand _selectAllChatMessagesCommand;
        private RelayCommand _updateVisibleObjectsCommand;
        private RelayCommand _markAllMessagesAsReadedCommand;
        private RelayCommand _refreshMessagesCommand;
        private RelayCommand _setAllCheckedCommand;
        private RelayCommand _setAllUncheckedCommand;


        private String _inputText = String.Empty;
            // Текст в нижней части диалогового окна, предназанченный, как текст новых сообщений

        private static bool _allMessagesChecked;

        private bool _haveNotReadedChatMessages;
        private UserViewInfo _selectedUser;

        #endregion Private
        #region Public Properties


        /// <summary>
        /// These collections are the manager's own instances, so changes made by the manager appear
        /// here without copying.
        /// </summary>
        public ObservableCollection<MessageViewInfo> ChatMessages { get; private set; }
         
        public ObservableCollection<MessageViewInfo> Messages { get; private set; }
         

        public ObservableCollection<MessageViewInfoWhithTask> MessagesToMessageList { get; private set; }

        /// <summary>
        /// The default DateTime.Now is taken once, when the property is registered. The constructor
        /// overwrites it with the manager's interval.
        /// </summary>
        public static readonly DependencyProperty BeginMessagesDateTimeProperty = DependencyProperty.Register("BeginMessagesDateTime",
         typeof(DateTime), typeof(MessagesViewModel), new UIPropertyMetadata(DateTime.Now)); 

        public static readonly DependencyProperty EndMessagesDateTimeProperty = DependencyProperty.Register("EndMessagesDateTime", 
        typeof (DateTime), typeof (MessagesViewModel), new UIPropertyMetadata(DateTime.Now)); 
          
        
        
        public UserViewInfo SelectedUser
        {
            get { return _selectedUser; }
            set
            {
                _selectedUser = value; 
                OnPropertyChanged("SelectedUser");
            }
        }

        public String InputText
        {
            get { return _inputText; }
            set
            {
                _inputText = value;
                OnPropertyChanged("InputText");
            }
        }

        public ObservableCollection<UserViewInfo> UsersInMyGroup { get; private set; }
        
        #endregion Public Properties

        /// <summary>
        /// The interval must be set before RefreshMessagesCommand runs, because the refresh reads
        /// BeginMessagesDateTime and EndMessagesDateTime.
        /// </summary>
        public MessagesViewModel()
        {
            MessageClientManager msManager = MessageClientManager.Instance;

            ChatMessages = msManager.ChatMessages;
             
            Messages = msManager.Messages;

            MessagesToMessageList = msManager.MessagesToMessageList;
            
            BeginMessagesDateTime = msManager.StartInterval;
            EndMessagesDateTime = msManager.EndInterval;

            UsersInMyGroup = msManager.UsersInMyGroup;

            // The singleton manager holds this handler. Without Dispose, the view model stays
            // referenced.
            msManager.OnUpdateNewMessageState += UpdateHaveNewMessagesStatus;

            RefreshMessagesCommand.Execute(null);
        }

        public DateTime BeginMessagesDateTime
        {
            get { return (DateTime)GetValue(BeginMessagesDateTimeProperty); }
            set { SetValue(BeginMessagesDateTimeProperty, value); }
        }

        public DateTime EndMessagesDateTime
        {
            get { return (DateTime)GetValue(EndMessagesDateTimeProperty); }
            set { SetValue(EndMessagesDateTimeProperty, value); }
        } 
        #region Commands
        public ICommand AddMessageCommand
        {
            get { return _addMessageCommand ?? (_addMessageCommand = new RelayCommand(param => AddMessage())); }
        }

        private void AddMessage()  
        {
            // Messages that are empty or whitespace only are rejected. Non-empty text is sent
            // untrimmed.
            if (InputText == null || InputText.Trim().Length == 0)
            {
                MessageBox.Show("Невозможно отправить пустое сообщение!", "Добавление сообщения", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // The receiver must be in the current group list, not just any user.
            if (SelectedUser == null || !UsersInMyGroup.Contains(SelectedUser))
            {
                MessageBox.Show("Выберите исполнителя!", "Добавление сообщения", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (MessageClientManager.Instance.OwnUserCode == 0)
            {
                MessageBox.Show("Не удалось определить информацию о собственном пользователе", "Добавление сообщения", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            try
            {
                var messageInfo = new MessageInfo
                {
                    Date = DateTime.Now.ToUniversalTime(),
                    ReceiverCode = SelectedUser.Id,
                    SenderCode = MessageClientManager.Instance.OwnUserCode,
                    Text = InputText,
                    TaskId = 0,
                    Type = MessageType.Chat
                }; 

                MessageClientManager.Instance.AddMessageToServer(messageInfo);

                // Reached only if sending did not throw, so the text survives a failed send.
                InputText = "";
            }
            catch (Exception e)
            {
                _logger.Error("AddMessage Произошла ошибка: "+e);
                MessageBox.Show("Не удалось добавить сообщения из-за ошибки!", "Добавление сообщения", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        public ICommand RefreshMessagesCommand
        {
            get { return _refreshMessagesCommand ?? (_refreshMessagesCommand = new RelayCommand(param =>
            {
                MessageClientManager.Instance.InitializeMessagesFromStorage(BeginMessagesDateTime, EndMessagesDateTime);
            })); }
        }

        public ICommand ShowMessageOnMapCommand
        {
            get { return _showMessageOnMapCommand ?? (_showMessageOnMapCommand = new RelayCommand(WorkWithMap.ShowMessageOnMap)); }
        }

        public ICommand SelectAllChatMessagesCommand
        {
            get { return _selectAllChatMessagesCommand ?? (_selectAllChatMessagesCommand = new RelayCommand(SelectAllChatMessages)); }
        }

        private void SelectAllChatMessages(object param)
        {
            AllMessagesChecked = true;   
            WorkWithMap.UpdateVisibleObjects(param);
        }

        public ICommand UpdateVisibleObjectsCommand
        {
            get { return _updateVisibleObjectsCommand ?? (_updateVisibleObjectsCommand = new RelayCommand(WorkWithMap.UpdateVisibleObjects)); }
        }

        /// <summary>
        /// The backing field is static, so the flag is shared by all instances. Setting it
        /// overwrites every message's IsChecked and then refreshes the map.
        /// </summary>
        public bool AllMessagesChecked
        {
            get { return _allMessagesChecked; }
            set
            {
                _allMessagesChecked = value;

                foreach (var message in MessagesToMessageList)
                {
                    message.IsChecked  = value;
                }
                
                OnPropertyChanged("AllMessagesChecked");
                WorkWithMap.UpdateVisibleObjects(null);
            }
        }

        public ICommand MarkAllMessagesAsReadedCommand
        {
            get { return _markAllMessagesAsReadedCommand ?? (_markAllMessagesAsReadedCommand = new RelayCommand(param => {
               
                MessageClientManager.Instance.MarkAllMessagesAsReaded();
            })); }
        }

        /// <summary>
        /// True when at least one chat message has a status other than Readed. A null collection
        /// counts as no unread messages.
        /// </summary>
        public void UpdateHaveNewMessagesStatus()
        {
           
            if (ChatMessages == null)
            {
                HaveNotReadedChatMessages = false;
                return;
            } 
             
            HaveNotReadedChatMessages = ChatMessages.Count(x => x.Status != MessageStatus.Readed) > 0;
            
        }

        public bool HaveNotReadedChatMessages
        {
            get { return _haveNotReadedChatMessages; }
            set {
                _haveNotReadedChatMessages = value;
                OnPropertyChanged("HaveNotReadedChatMessages");
            }
        }

        public ICommand SetAllCheckedCommand
        {
            get { return _setAllCheckedCommand ?? (_setAllCheckedCommand = new RelayCommand(SetAllChecked)); }
        }

        public ICommand SetAllUncheckedCommand
        {
            get { return _setAllUncheckedCommand ?? (_setAllUncheckedCommand = new RelayCommand(SetAllUnchecked)); }
        }

        /// <summary>
        /// Map visibility updates are suppressed while the flags change, then done once at the end.
        /// A null param checks all messages. A Predicate&lt;object&gt; sets each message's flag
        /// from its result. Any other param changes no flags but still refreshes.
        /// </summary>
        private void SetAllChecked(object param)
        {
            WorkWithMap.CanUpdateVisibilityObjects = false;

            if (param == null)
            {
                foreach (var message in MessagesToMessageList)
                {
                    message.IsChecked = true;
                }
            }
            else if (param is Predicate<object>)
            {
                var predicate = param as Predicate<Object>;
                foreach (var message in MessagesToMessageList)
                {
                    message.IsChecked = predicate(message);
                }
            }
            WorkWithMap.CanUpdateVisibilityObjects = true;
            WorkWithMap.UpdateVisibleObjects(null);
        }

        private void SetAllUnchecked(object param)
        {
            WorkWithMap.CanUpdateVisibilityObjects = false;
            foreach (var message in MessagesToMessageList)
            {
                message.IsChecked = false;
            }
            WorkWithMap.CanUpdateVisibilityObjects = true; 
            WorkWithMap.UpdateVisibleObjects(null);
        }
        #endregion Commands


        /// <summary>
        /// Marks the message read and persists it only when its status actually changes, then
        /// recomputes the unread indicator.
        /// </summary>
        public void CheckMessage(MessageViewInfo messageInfo)
        {
            if (messageInfo.Status != MessageStatus.Readed)
            {
                messageInfo.Status = MessageStatus.Readed;
                MessageClientManager.Instance.WriteMessageToStorage(messageInfo);
            }
            
            UpdateHaveNewMessagesStatus();
            
            // Coordinates of 0, 0 are treated as having no position, so the map is not moved.
            if (messageInfo.Longitude == 0 && messageInfo.Latitude == 0) return;
            WorkWithMap.ShowMessageOnMap(messageInfo);
        }

        public void Dispose()
        {
            MessageClientManager.Instance.OnUpdateNewMessageState -= UpdateHaveNewMessagesStatus;
        }
    }
}
