/*
 * Records what actually happened at one check point of a waybill: entry and exit times, parking
 * time in ticks, and a byte of status flags. It holds the check point, waybill and task objects
 * together with their Guid keys, and the setters keep each pair in step. Helper methods test and
 * set status bits, and they judge from the recorded times whether an entry without an exit exists
 * and whether the stop lasted long enough.
 */
using System;
using System.Collections.Generic;

namespace Scout.SystemTables.BusinessObjects
{
    public class WayBillFactPoint : BusinessObject, IEquatable<Guid>
    {
        /// <summary>
        /// DateTime.MinValue means a time that has not been recorded yet; IsInPointNow relies on
        /// this.
        /// </summary>
        public WayBillFactPoint()
        {
            UniqueId = Guid.NewGuid();
            ActualTimeIn = DateTime.MinValue;
            ActualTimeOut = DateTime.MinValue;
        }

        public long Id { get; set; }

        public DateTime ActualTimeIn { get; set; }

        public DateTime ActualTimeOut { get; set; }

        /// <summary>
        /// Parking time in TimeSpan ticks; IsVisited turns it back into a span with new
        /// TimeSpan(ParkingTime).
        /// </summary>
        public long ParkingTime { get; set; }

        /// <summary>
        /// A bit set of WayBillFactPointStatus values, built up by SetStatus.
        /// </summary>
        public byte Status { get; set; }

        private TaskCheckPoint _taskCheckPoint;
        public TaskCheckPoint TaskCheckPoint
        {
            get { return _taskCheckPoint; }
            set
            {
                _taskCheckPoint = value;
                TaskCheckPointId = value == null ? Guid.Empty : value.UniqueId;
            }
        }

        public Guid TaskCheckPointId { get; set; }

        public List<Message> WayBillsFactPointMessages { get; set; }

        private WayBill _wayBill;
        public WayBill WayBill
        {
            get { return _wayBill; }
            set
            {
                _wayBill = value;
                WayBillId = value == null ? Guid.Empty : value.UniqueId;
            }
        }

        public Guid WayBillId { get; set; }

        private Task _task;
        public Task Task
        {
            get { return _task; }
            set
            {
                _task = value;
                TaskId = value == null ? Guid.Empty : value.UniqueId;
            }
        }

        public Guid TaskId { get; set; }


        /// <summary>
        /// True when any bit of status is also set in Status. A flag whose value is zero never
        /// tests true.
        /// </summary>
        public bool CheckStatus(WayBillFactPointStatus status)
        {
            return (Status & (byte) status) > 0;
        }

        /// <summary>
        /// ORs the flag in, so bits accumulate and are never cleared here: Status 1 with a flag of
        /// value 2 becomes 3. SetStatusValue replaces the whole byte instead.
        /// </summary>
        public void SetStatus(WayBillFactPointStatus status)
        {
            Status |= (byte)status;
        }

        public void SetStatusValue(byte status)
        {
            Status = status;
        }

        /// <summary>
        /// True only when an entry time is recorded and no exit time yet.
        /// </summary>
        public bool IsInPointNow()
        {
            return ActualTimeIn != DateTime.MinValue && ActualTimeOut == DateTime.MinValue;
        }

        /// <summary>
        /// The point counts as visited once parking time reaches MinStopTime. With the default 5
        /// minutes, a ParkingTime of 3,000,000,000 ticks is enough and 2,999,999,999 is not.
        /// TaskCheckPoint must be set, or the field access throws.
        /// </summary>
        public bool IsVisited()
        {
            return _taskCheckPoint.MinStopTime <= new TimeSpan(ParkingTime);
        }

        public override long GetId()
        {
            return Id;
        }

        public override void SetId(long id)
        {
            Id = id;
        }

        /// <summary>
        /// Implements IEquatable&lt;Guid&gt; by matching on UniqueId, so a fact point can be
        /// compared with a bare key.
        /// </summary>
        public bool Equals(Guid other)
        {
            return UniqueId == other;
        }

        /// <summary>
        /// The related objects compare through their own Equals, and the message list compares by
        /// reference. UniqueId is not compared.
        /// </summary>
        protected bool Equals(WayBillFactPoint other)
        {
            return Equals(_taskCheckPoint, other._taskCheckPoint) && Equals(_wayBill, other._wayBill) && Equals(_task, other._task) && Id == other.Id && ActualTimeIn.Equals(other.ActualTimeIn) && ActualTimeOut.Equals(other.ActualTimeOut) && ParkingTime == other.ParkingTime && Status == other.Status && TaskCheckPointId.Equals(other.TaskCheckPointId) && Equals(WayBillsFactPointMessages, other.WayBillsFactPointMessages) && WayBillId.Equals(other.WayBillId) && TaskId.Equals(other.TaskId);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((WayBillFactPoint) obj);
        }

        /// <summary>
        /// Mixes the same fields as Equals with the 397-multiply-and-XOR pattern under unchecked
        /// arithmetic.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (_taskCheckPoint != null ? _taskCheckPoint.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_wayBill != null ? _wayBill.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_task != null ? _task.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Id.GetHashCode();
                hashCode = (hashCode * 397) ^ ActualTimeIn.GetHashCode();
                hashCode = (hashCode * 397) ^ ActualTimeOut.GetHashCode();
                hashCode = (hashCode * 397) ^ ParkingTime.GetHashCode();
                hashCode = (hashCode * 397) ^ Status.GetHashCode();
                hashCode = (hashCode * 397) ^ TaskCheckPointId.GetHashCode();
                hashCode = (hashCode * 397) ^ (WayBillsFactPointMessages != null ? WayBillsFactPointMessages.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ WayBillId.GetHashCode();
                hashCode = (hashCode * 397) ^ TaskId.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Null-tolerant through the static object.Equals, which falls through to the virtual
        /// Equals when both sides are non-null.
        /// </summary>
        public static bool operator ==(WayBillFactPoint left, WayBillFactPoint right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(WayBillFactPoint left, WayBillFactPoint right)
        {
            return !Equals(left, right);
        }
    }
}
