namespace ZalbeNex.Mail
{
    /// <summary>
    /// The mail server the program sends its messages through (Config.MailSettings, edited in
    /// MailOptionsView). Port 25 is the plain SMTP default.
    /// </summary>
    public class MailSettings
    {
        public MailSettings()
        {
            Port = 25;
        }

        public string SmtpHost { get; set; }

        public int Port { get; set; }

        public bool SSL { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        public string From { get; set; }

        public string FromName { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }
    }
}
