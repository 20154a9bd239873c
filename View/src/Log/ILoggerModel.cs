namespace Log
{
    public delegate void ShowHandler(string title);

    public delegate void MessageHandler(string message);

    public delegate void CloseHandler();

    public delegate void BtnCloseActivatedHandler();

    public interface ILoggerModel
    {
        /// <summary>
        /// Raised when the log window is shown, with its title.
        /// </summary>
        event ShowHandler             OnShown;
        event MessageHandler          OnNewMessage;

        /// <summary>
        /// Обработчик сообщения о предупреждениях отдельных событий.
        /// </summary>
        event MessageHandler          OnNewWarning;

        /// <summary>
        /// Обработчик сообщения о фатальных ошибках.
        /// </summary>
        event MessageHandler          OnNewError;

        /// <summary>
        /// Обработчик сообщения для нижнего сообщения лога.
        /// </summary>
        event MessageHandler          OnButtomMessage;
        /// <summary>
        /// Raised when the log window closes.
        /// </summary>
        event CloseHandler            OnClose;
        /// <summary>
        /// Raised when the close button of the log becomes active.
        /// </summary>
        event BtnCloseActivatedHandler OnBtnCloseActivated;
    }
}
