/*
 * Pairs a numeric Id with a Name as a business object whose equality and hash depend on those two
 * values alone. The constructor gives Name an empty string and each instance a new UniqueId. GetId
 * and SetId connect the base class's id accessors to Id.
 */
using System;

namespace Scout.SystemTables.BusinessObjects
{
    public class Functionality : BusinessObject
    {
        #region Equals and Hash

        /// <summary>
        /// Names compare ordinally and UniqueId is ignored, so two separately created objects with
        /// the same Id and Name are equal.
        /// </summary>
        protected bool Equals(Functionality other)
        {
            return Id == other.Id && string.Equals(Name, other.Name);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((Functionality) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the Id hash times 397 with the Name hash, with 0 for a null Name;
                // unchecked lets the multiplication wrap around.
                return (Id.GetHashCode()*397) ^ (Name != null ? Name.GetHashCode() : 0);
            }
        }

        public static bool operator ==(Functionality left, Functionality right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Functionality left, Functionality right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Properties

        public long Id { get; set; }
        public string Name { get; set; }

        #endregion

        #region Constructor

        public Functionality()
        {
            Name = string.Empty;
            UniqueId = Guid.NewGuid();
        }

        #endregion

        #region Methods

        public override long GetId()
        {
            return Id;
        }

        public override void SetId(long id)
        {
            Id = id;
        }

        #endregion
    }
}
