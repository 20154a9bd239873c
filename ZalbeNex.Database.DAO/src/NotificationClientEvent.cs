/*
 * Links one NotificationClient to one GeoZoneEventRule; Clone copies both references without
 * duplicating the objects.
 */
using System;

namespace ZalbeNex.Database.DAO.Entities
{
    public class NotificationClientEvent : ICloneable
    {
        #region Properties

        public int Id { get; set; }
        public NotificationClient NotificationClient { get; set; }
        public GeoZoneEventRule EventRule { get; set; }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
    }
}
