using System;

namespace ZalbeNex.Database.DAO.Entities
{
    /// <summary>
    /// Зона, для которой выставлено флаг/галочка в правиле события
    /// </summary>
    [Serializable]
    public class EventRuleZone : ICloneable
    {
        /// <summary>
        /// Links one zone to one rule; the zone comes both as an object and as its string id.
        /// </summary>
        public Int32 Id { get; set; }
        public GeoZoneEventRule EventRule { get; set; }
        public Scout.SystemTables.BusinessObjects.GeoZone GeoZone { get; set; }
        public String GeoZoneId { get; set; }
        /// <summary>
        /// The copy is shallow, so the rule and the zone stay shared.
        /// </summary>
        public Object Clone()
        {
            return (this.MemberwiseClone());
        }
    }
}
