/*
 * A rule type with a name and the rules of that type. The constructor starts with an empty list,
 * and Clone shares that list.
 */
using System;
using System.Collections.Generic;

namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class EventRuleType : ICloneable
    {
        public int Id { get; set; }
        public string TypeName { get; set; }
        public IList<EventRule> EventRules { get; set; }

        public EventRuleType()
        {
            EventRules = new List<EventRule>();
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
