using System;

namespace ZalbeNex.Database.DAO.Entities
{
    /// <summary>
    /// Links one chosen vehicle to one event rule.
    /// </summary>
    [Serializable]
    public class EventRuleVehicle : ICloneable
    {
        public Int32 Id { get; set; }
        /// <summary>
        /// Правило события, для которого выставлен флаг выбора ТС  
        /// </summary>
        public GeoZoneEventRule EventRule { get; set; }
        /// <summary>
        /// Выбранное ТС в правиле события
        /// </summary>
        public Vehicle Vehicle { get; set; }
        /// <summary>
        /// The copy is shallow, so the rule and the vehicle stay shared with the original.
        /// </summary>
        public Object Clone()
        {
            return (MemberwiseClone());
        }
    }

}
