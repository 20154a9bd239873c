/*
 * Holds a text message with a note, a date and a message type, linked through ObjectId to the
 * object it concerns. Equality and hashing use Id, ObjectId, type, date and both strings, but not
 * UniqueId. The constructor fills both strings with empty values, makes the waybill notification
 * the default type and draws a new UniqueId.
 */
using System;

namespace Scout.SystemTables.BusinessObjects
{
    public class Message : BusinessObject
    {
        #region Equals and Hash

        /// <summary>
        /// Text and Note compare ordinally, so letter case matters and null differs from empty.
        /// </summary>
        protected bool Equals(Message other)
        {
            return Id == other.Id && ObjectId.Equals(other.ObjectId) 
                && MessageType.Equals(other.MessageType) 
                && Date.Equals(other.Date) 
                && string.Equals(Note, other.Note)
                && string.Equals(Text, other.Text);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((Message) obj);
        }

        /// <summary>
        /// Folds the same fields as Equals in a different order, with Id last; because the set of
        /// fields matches, equal messages still hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = ObjectId.GetHashCode();
                hashCode = (hashCode*397) ^ MessageType.GetHashCode();
                hashCode = (hashCode*397) ^ Date.GetHashCode();
                hashCode = (hashCode*397) ^ (Note != null ? Note.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Text != null ? Text.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ Id.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(Message left, Message right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Message left, Message right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Date and ObjectId are not set here, so they stay at DateTime's default and Guid.Empty
        /// until assigned.
        /// </summary>
        public Message()
        {
            Text = string.Empty;
            Note = string.Empty;
            MessageType = MessageType.WayBillNotifiсation;
            UniqueId = Guid.NewGuid();
        }

        #endregion

        #region Properties

        public long Id { get; set; }
        public string Text { get; set; }
        public string Note { get; set; }
        public DateTime Date { get; set; }
        public MessageType MessageType { get; set; }
        public Guid ObjectId { get; set; }

        #endregion

        #region Methods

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

        #endregion
    }
}
