/*
 * Holds a named event rule with its parameters, vehicles, zones and rule type; the lists stay null
 * until a caller assigns them.
 */
using System;
using System.Collections.Generic;

namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class EventRule : ICloneable
    {
        #region Properties

        public int Id { get; set; }
        public string Name { get; set; }
        public IList<EventRuleParam> EventRuleParams { get; set; }
        public IList<EventRuleVehicle> EventRuleVehicles { get; set; }
        public IList<EventRuleZone> EventRuleZones { get; set; }
        public EventRuleType EventRuleType { get; set; }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Shallow copy, so the clone shares the original's lists and type object.
            return MemberwiseClone();
        }
        #endregion
    }
}
