using ZalbeNex.Database.DAO.Entities;

namespace ZalbeNex.Data
{
    /// <summary>
    /// An alarm that an event rule raised, to send to the clients notified of the rule.
    /// </summary>
    public class NotificationMessage
    {
        public GeoZoneEventRule Rule { get; set; }

        public AlarmMessage Alarm { get; set; }
    }
}
