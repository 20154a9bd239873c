/*
 * Records one change-log entry: the object changed, by its Guid ObjectId; the Table it belongs to;
 * the date; the client id that made the change; the kind of change; and a ChangeLog text. It is a
 * plain value holder whose equality and hash cover all of these plus Id. Unlike the other business
 * objects here it has no constructor, so ChangeLog starts null and no UniqueId is assigned by this
 * class.
 */
using System;

namespace Scout.SystemTables.BusinessObjects
{
    public class History : BusinessObject
    {
        #region Equals and Hash

        /// <summary>
        /// ChangeLog compares ordinally and may be null on either side; UniqueId takes no part.
        /// </summary>
        protected bool Equals(History other)
        {
            return Id == other.Id && ObjectId.Equals(other.ObjectId) 
                && Table.Equals(other.Table) && Date.Equals(other.Date) 
                && string.Equals(ChangeLog, other.ChangeLog) 
                && ChangeClientId == other.ChangeClientId 
                && HistoryChangeType.Equals(other.HistoryChangeType);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((History) obj);
        }

        /// <summary>
        /// ChangeClientId is already an int, so it is XORed in directly, and a null ChangeLog
        /// contributes 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = Id.GetHashCode();
                hashCode = (hashCode*397) ^ ObjectId.GetHashCode();
                hashCode = (hashCode*397) ^ Table.GetHashCode();
                hashCode = (hashCode*397) ^ Date.GetHashCode();
                hashCode = (hashCode*397) ^ (ChangeLog != null ? ChangeLog.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ ChangeClientId;
                hashCode = (hashCode*397) ^ HistoryChangeType.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(History left, History right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(History left, History right)
        {
            return !Equals(left, right);
        }

        #endregion
        
        public long Id { get; set; }
        public Table Table { get; set; }
        public Guid ObjectId { get; set; }
        public DateTime Date { get; set; }
        public string ChangeLog { get; set; }
        public int ChangeClientId { get; set; }
        public HistoryChangeType HistoryChangeType { get; set; }

        /// <summary>
        /// Lets the base class's generic id accessors reach Id.
        /// </summary>
        public override long GetId()
        {
            return Id;
        }

        public override void SetId(long id)
        {
            Id = id;
        }
    }
}
