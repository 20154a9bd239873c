/*
 * Each call builds its own SmtpClient from Config.Instance.MailSettings and sends one message in
 * the background. A synchronous throw from SendAsync ends the same way as an asynchronous
 * completion: the client is disposed, then Error and SendCompleted are raised with the same
 * arguments.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Mail;
using NLog;
using ZalbeNex.Core;

namespace ZalbeNex.Mail
{
    /// <summary>
    /// Sends a message through the mail server of the settings (Config.MailSettings), in the background:
    /// Error tells a failure, then SendCompleted tells that the sending is over, whatever its outcome.
    /// </summary>
    public class MailClient
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public event AsyncCompletedEventHandler Error;
        public event AsyncCompletedEventHandler SendCompleted;

        public void SendAsync(string subject, string body, string to)
        {
            var settings = Config.Instance.MailSettings;
            var client = new SmtpClient(settings.SmtpHost, settings.Port) { EnableSsl = settings.SSL };
            // With an empty login, no credentials are set.
            if (!string.IsNullOrEmpty(settings.Login))
                client.Credentials = new NetworkCredential(settings.Login, settings.Password);
            client.SendCompleted += (sender, e) =>
                {
                    client.Dispose();
                    if (e.Error != null)
                    {
                        Logger.Error(e.Error, "Mail to " + to);
                        // Copying the delegate to a local before the null check means a handler
                        // removed in between cannot cause a call on null.
                        var error = Error;
                        if (error != null)
                            error(this, e);
                    }
                    var completed = SendCompleted;
                    if (completed != null)
                        completed(this, e);
                };
            // A null, empty or malformed address, or a failure to start the send, throws here. The
            // catch reports it as the handler would, with cancelled false, but writes no log line.
            try
            {
                client.SendAsync(new MailMessage(new MailAddress(settings.From, settings.FromName), new MailAddress(to)) { Subject = subject, Body = body }, null);
            }
            catch (Exception ex)
            {
                client.Dispose();
                var e = new AsyncCompletedEventArgs(ex, false, null);
                var error = Error;
                if (error != null)
                    error(this, e);
                var completed = SendCompleted;
                if (completed != null)
                    completed(this, e);
            }
        }
    }
}
