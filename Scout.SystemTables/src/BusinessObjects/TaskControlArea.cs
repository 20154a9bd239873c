/*
 * Links a task to a geographic zone that acts as its control area, keeping both the objects and
 * their Guid keys. It answers whether a coordinate falls in that zone by delegating to AreaTool.
 * Equality and hashing cover the objects, the keys and Id, but not UniqueId.
 */
using System;
using System.Xml.Serialization;
using Scout.SystemTables.BusinessLogic.ZoneKit;

namespace Scout.SystemTables.BusinessObjects
{
    public class TaskControlArea: BusinessObject
    {
        public TaskControlArea()
        {
            UniqueId = Guid.NewGuid();
        }

        public long Id { get; set; }

        private GeoZone _geoZone;
        [XmlIgnore]
        public GeoZone GeoZone
        {
            get { return _geoZone; }
            // Keeps GeoZoneId in step with the object, using Guid.Empty for null. Assigning
            // GeoZoneId alone does not change GeoZone.
            set
            {
                _geoZone = value;
                GeoZoneId = value == null ? Guid.Empty : GeoZone.UniqueId;
            }
        }

        public Guid GeoZoneId { get; set; }

        private Task _task;
        [XmlIgnore]
        public Task Task
        {
            get { return _task; }
            // Keeps TaskId in step with the task's UniqueId, using Guid.Empty for null. No change
            // notification is raised.
            set
            {
                _task = value;
                TaskId = value == null ? Guid.Empty : value.UniqueId;
            }
        }

        public Guid TaskId { get; set; }

        public override long GetId()
        {
            return Id;
        }

        public override  void SetId(long id)
        {
            Id = id;
        }

        /// <summary>
        /// Passes the current GeoZone, which may be null, straight to AreaTool.CheckPointInZone and
        /// returns its answer.
        /// </summary>
        public bool ContainsPoint(double lat, double lon)
        {
            return AreaTool.CheckPointInZone(GeoZone, lat, lon);
        }

        /// <summary>
        /// Comparing _task calls Task.Equals, which compares its TaskControlAreas list only by
        /// reference. Because of that, the mutual link between task and area does not recurse back
        /// into this method, and the same holds for GetHashCode.
        /// </summary>
        protected bool Equals(TaskControlArea other)
        {
            return Equals(_geoZone, other._geoZone) && Equals(_task, other._task) && Id == other.Id && GeoZoneId.Equals(other.GeoZoneId) && TaskId.Equals(other.TaskId);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((TaskControlArea) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (_geoZone != null ? _geoZone.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (_task != null ? _task.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ Id.GetHashCode();
                hashCode = (hashCode*397) ^ GeoZoneId.GetHashCode();
                hashCode = (hashCode*397) ^ TaskId.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(TaskControlArea left, TaskControlArea right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(TaskControlArea left, TaskControlArea right)
        {
            return !Equals(left, right);
        }
    }
}
