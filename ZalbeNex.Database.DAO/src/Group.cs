/*
 * A named group with an integer colour value; Clone copies it shallowly.
 */
using System;

namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class Group : ICloneable
    {
        public virtual int Id { get; set; }
        public string Name { get; set; }
        public int Color { get; set; }

        #region ICloneable Members

        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
    }
}
