/*
 * A stop place with an address and phone number; Clone copies it shallowly.
 */
using System;
namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class StopPlace : ICloneable
    {
        public virtual int Id { get; set; }
        public virtual string Address { get; set; }
        public virtual string Phone { get; set; }

        #region ICloneable Members

        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
    }
}
