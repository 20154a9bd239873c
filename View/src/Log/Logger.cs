/*
 * Writes each message, warning and error to an NLog logger at the Debug, Warn or Error level, then
 * raises the matching event for whoever watches the log. Show, Close, ReplaceButtomMessage and
 * ActivateBtnClose only raise their events and write nothing to NLog. An event with no subscriber
 * is skipped, so a call made before the log window subscribes has no visible effect.
 */
using NLog;

namespace Log
{
    /// <summary>
    /// The map start's log: each entry goes to the program's log file and is raised to the log
    /// window's model events.
    /// </summary>
    public class Logger : ILogger
    {
        private static readonly NLog.Logger NLogger = LogManager.GetCurrentClassLogger();

        public event ShowHandler OnShown;
        public event MessageHandler OnNewMessage;
        public event MessageHandler OnNewWarning;
        public event MessageHandler OnNewError;
        public event MessageHandler OnButtomMessage;
        public event CloseHandler OnClose;
        public event BtnCloseActivatedHandler OnBtnCloseActivated;

        public void Show(string title)
        {
            if (OnShown != null)
                OnShown(title);
        }

        public void AddMessage(string message)
        {
            NLogger.Debug(message);
            if (OnNewMessage != null)
                OnNewMessage(message);
        }

        public void AddWarning(string message)
        {
            NLogger.Warn(message);
            if (OnNewWarning != null)
                OnNewWarning(message);
        }

        public void Close()
        {
            if (OnClose != null)
                OnClose();
        }

        public void AddError(object sender, string message)
        {
            // The sender goes only into the NLog entry, formatted as "sender: message"; OnNewError
            // subscribers receive the message alone.
            NLogger.Error("{0}: {1}", sender, message);
            if (OnNewError != null)
                OnNewError(message);
        }

        /// <summary>
        /// Not written to NLog, so a bottom-line text is seen only by the subscribers at the time
        /// it is raised.
        /// </summary>
        public void ReplaceButtomMessage(string message)
        {
            if (OnButtomMessage != null)
                OnButtomMessage(message);
        }

        public void ActivateBtnClose()
        {
            if (OnBtnCloseActivated != null)
                OnBtnCloseActivated();
        }
    }
}
