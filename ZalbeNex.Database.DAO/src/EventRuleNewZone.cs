/*
 * Links a GeoZoneEventRule to a zone of the Scout business-object type, and also keeps a separate
 * zone GUID string; Clone makes a shallow copy that shares both references.
 */
using System;
using Scout.SystemTables.BusinessObjects;

namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class EventRuleNewZone : ICloneable
    {
        #region Properties

        public int Id { get; set; }

        public GeoZoneEventRule EventRule { get; set; }
        public Scout.SystemTables.BusinessObjects.GeoZone GeoZone { get; set; }
        public string GeoZoneGuid { get; set; }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
    }
}
