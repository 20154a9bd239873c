/*
 * A geo-zone event rule: a name plus lists of GeoZoneEventRuleParam parameters, vehicles and
 * EventRuleNewZone zone links; the lists stay null until assigned, and Clone shares them.
 */
using System;
using System.Collections.Generic;

namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class GeoZoneEventRule : ICloneable
    {
        #region Properties

        public int Id { get; set; }
        public string Name { get; set; }
        public IList<GeoZoneEventRuleParam> EventRuleParams { get; set; }
        public IList<EventRuleVehicle> EventRuleVehicles { get; set; }
        public IList<EventRuleNewZone> EventRuleZones { get; set; }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
    }
}
