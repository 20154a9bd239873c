using ZalbeNex.Database.DAO.Entities;

namespace ZalbeNex.Data
{
    /// <summary>
    /// An alarm to send to a notified client (by mail to its Mail, by SMS to its Sms).
    /// </summary>
    public class NotificationMessage
    {
        public NotificationClient Client { get; set; }

        public AlarmMessage Alarm { get; set; }
    }
}
