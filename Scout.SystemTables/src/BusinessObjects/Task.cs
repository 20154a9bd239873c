/*
 * Describes a task: a description, an order flag, a time type, and lists of check points and
 * control areas that other objects link to by the task's UniqueId. Its one piece of logic,
 * GetZonesContainingPoint, asks each control area whether a coordinate lies in that area's zone.
 * Equality and hashing are field-wise over everything but UniqueId, with the three lists compared
 * by reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Scout.SystemTables.BusinessObjects;

namespace Scout.SystemTables.BusinessObjects
{
    public class Task : BusinessObject
    {
        /// <summary>
        /// The check point and control area lists start empty rather than null, so callers can add
        /// to them at once, while Messages is left null. Each construction gets a fresh UniqueId.
        /// </summary>
        public Task()
        {
            Description = string.Empty;
            TaskCheckPoints = new List<TaskCheckPoint>();
            TaskControlAreas = new List<TaskControlArea>();
            UniqueId = Guid.NewGuid();
            TimeType = TaskTimeType.DayTime;
        }

        public long Id { get; set; }

        public string Description { get; set; }

        public bool IsOrder { get; set; }

        public TaskTimeType TimeType { get; set; }

        [XmlIgnore]
        public List<TaskCheckPoint> TaskCheckPoints { get; set; }

        [XmlIgnore]
        public List<TaskControlArea> TaskControlAreas { get; set; }

        [XmlIgnore]
        public List<Message> Messages { get; set; }

        public override long GetId()
        {
            return Id;
        }

        public override void SetId(long id)
        {
            Id = id;
        }


        /// <summary>
        /// Returns the GeoZone of every control area whose ContainsPoint reports the coordinate, in
        /// list order. A null or empty list gives an empty array, and two areas that share one zone
        /// yield that zone twice.
        /// </summary>
        public GeoZone[] GetZonesContainingPoint(double lat, double lon)
        {
            if (TaskControlAreas == null || TaskControlAreas.Count == 0)
                return new GeoZone[0];

            return TaskControlAreas.Where(area => area.ContainsPoint(lat, lon)).Select(area => area.GeoZone).ToArray();
        }

        /// <summary>
        /// The three lists go through object.Equals, and List&lt;T&gt; does not override it. They
        /// therefore match only when both tasks hold the very same list instance, not merely equal
        /// contents. UniqueId is not compared.
        /// </summary>
        protected bool Equals(Task other)
        {
            return Id == other.Id && string.Equals(Description, other.Description) && IsOrder.Equals(other.IsOrder) && TimeType.Equals(other.TimeType) && Equals(TaskCheckPoints, other.TaskCheckPoints) && Equals(TaskControlAreas, other.TaskControlAreas) && Equals(Messages, other.Messages);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((Task) obj);
        }

        /// <summary>
        /// Mixes the same fields Equals uses, multiplying by 397 before each XOR. The unchecked
        /// block lets the product wrap instead of throwing on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Id.GetHashCode();
                hashCode = (hashCode * 397) ^ (Description != null ? Description.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IsOrder.GetHashCode();
                hashCode = (hashCode * 397) ^ TimeType.GetHashCode();
                hashCode = (hashCode * 397) ^ (TaskCheckPoints != null ? TaskCheckPoints.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (TaskControlAreas != null ? TaskControlAreas.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Messages != null ? Messages.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// The static object.Equals handles nulls: two nulls are equal and one null is not.
        /// Otherwise the virtual Equals above decides.
        /// </summary>
        public static bool operator ==(Task left, Task right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Task left, Task right)
        {
            return !Equals(left, right);
        }
    }
}
