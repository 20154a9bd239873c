/*
 * A notification recipient with mail and SMS contacts and the event links it subscribes to. The
 * constructor creates an empty EventRules list, and Clone shares that list.
 */
using System;
using System.Collections.Generic;

namespace ZalbeNex.Database.DAO.Entities
{
    public class NotificationClient : ICloneable
    {
        #region Properties

        public int Id { get; set; }
        public string Name { get; set; }
        public string Mail { get; set; }
        public string Sms { get; set; }
        /// <summary>
        /// Each entry is a NotificationClientEvent that ties this client to one GeoZoneEventRule.
        /// </summary>
        public IList<NotificationClientEvent> EventRules { get; set; }
        #endregion

        #region Constructors

        public NotificationClient()
        {
            EventRules = new List<NotificationClientEvent>();
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
    }
}
