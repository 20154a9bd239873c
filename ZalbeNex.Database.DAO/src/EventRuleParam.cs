/*
 * A name/value parameter that belongs to one EventRule, which it references back through
 * EventRule; Clone copies it shallowly, so the rule reference is shared.
 */
using System;

namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class EventRuleParam : ICloneable
    {
        #region Properties

        public int Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public EventRule EventRule { get; set; }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
    }
}
