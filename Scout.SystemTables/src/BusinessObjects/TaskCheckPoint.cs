/*
 * Holds one planned check point of a task: its position, planned time, tolerances for arriving
 * early or late and for how long a stop lasts, the zone it lies in, and the actual times recorded
 * against it. Most setters raise OnPropertyChanged so bound views refresh. Each duration is kept
 * as a tick count in one long field that is exposed twice: a TimeSpan property for code, excluded
 * from XML, and a ...Ticks property that the serializer writes and reads. Equality and hashing
 * cover every field except UniqueId.
 */
using System;
using System.Xml.Serialization;

namespace Scout.SystemTables.BusinessObjects
{
    public class TaskCheckPoint : BusinessObject
    {
        /// <summary>
        /// Defaults: normal delay and normal earliness are 5 minutes, and maximum delay, maximum
        /// earliness and maximum stop are 15 minutes. The minimum stop is 5 minutes,
        /// NormalTimeError starts at 100, and Status starts at NotVisited.
        /// </summary>
        public TaskCheckPoint()
        {
            UniqueId = Guid.NewGuid();
            NormalTimeError = 100;
            NormalDelay = new TimeSpan(0, 5, 0);
            MaxDelay = new TimeSpan(0, 15, 0);
            NormalEarlier = new TimeSpan(0, 5, 0);
            MaxEarlier = new TimeSpan(0, 15, 0);
            MaxStopTime = new TimeSpan(0, 15, 0);
            MinStopTime = new TimeSpan(0, 5, 0);
            Status = WayBillFactPointStatus.NotVisited;
        }

        public long Id { get; set; }

        private long _position;
        public long Position
        {
            get { return _position; }
            set 
            {
                _position = value;
                OnPropertyChanged("Position");
            }
        }

        private DateTime _planTime;
        public DateTime PlanTime
        {
            get { return _planTime; }
            set 
            {
                _planTime = value; 
                OnPropertyChanged("PlanTime");
            }
        }

        private long _normalTimeError;
        public long NormalTimeError
        {
            get { return _normalTimeError; }
            set 
            {
                _normalTimeError = value; 
                OnPropertyChanged("NormalTimeError");
            }
        }

        /// <summary>
        /// Shared by NormalDelay and NormalDelayTicks. For example, 5 minutes is stored as
        /// 3,000,000,000 ticks (5 × 60 × 10,000,000).
        /// </summary>
        private long _normalDelay;
        [XmlIgnore]
        public TimeSpan NormalDelay
        {
            get { return TimeSpan.FromTicks(_normalDelay); }
            // Each setter announces only its own property name. A change made through the TimeSpan
            // form therefore does not notify listeners of the Ticks form, and the reverse holds
            // too.
            set 
            {
                _normalDelay = value.Ticks; 
                OnPropertyChanged("NormalDelay");
            }
        }

        /// <summary>
        /// This is the XML form of NormalDelay: setting it to 9,000,000,000 makes NormalDelay read
        /// 15 minutes.
        /// </summary>
        public long NormalDelayTicks
        {
            get { return _normalDelay; }
            set
            {
                _normalDelay = value;
                OnPropertyChanged("NormalDelayTicks");
            }
        }

        /// <summary>
        /// Uses the same tick storage scheme as _normalDelay, with MaxDelayTicks as its serialized
        /// twin.
        /// </summary>
        private long _maxDelay;
        [XmlIgnore]
        public TimeSpan MaxDelay
        {
            get { return TimeSpan.FromTicks(_maxDelay); }
            set 
            {
                _maxDelay = value.Ticks; 
                OnPropertyChanged("MaxDelay");
            }
        }

        public long MaxDelayTicks
        {
            get { return _maxDelay; }
            set
            {
                _maxDelay = value;
                OnPropertyChanged("MaxDelayTicks");
            }
        }

        /// <summary>
        /// Tick storage for NormalEarlier and NormalEarlierTicks, which read and write the same
        /// value.
        /// </summary>
        private long _normalEarlier;
        [XmlIgnore]
        public TimeSpan NormalEarlier
        {
            get { return TimeSpan.FromTicks(_normalEarlier); }
            set 
            {
                _normalEarlier = value.Ticks;
                OnPropertyChanged("NormalEarlier");
            }
        }

        public long NormalEarlierTicks
        {
            get { return _normalEarlier; }
            set
            {
                _normalEarlier = value;
                OnPropertyChanged("NormalEarlierTicks");
            }
        }

        /// <summary>
        /// Tick storage for MaxEarlier and MaxEarlierTicks, which read and write the same value.
        /// </summary>
        private long _maxEarlier;
        [XmlIgnore]
        public TimeSpan MaxEarlier
        {
            get { return TimeSpan.FromTicks(_maxEarlier); }
            set 
            {
                _maxEarlier = value.Ticks; 
                OnPropertyChanged("MaxEarlier");
            }
        }

        public long MaxEarlierTicks
        {
            get { return _maxEarlier; }
            set
            {
                _maxEarlier = value;
                OnPropertyChanged("MaxEarlierTicks");
            }
        }

        /// <summary>
        /// Tick storage for MaxStopTime and MaxStopTimeTicks. The default of 15 minutes is
        /// 9,000,000,000 ticks.
        /// </summary>
        private long _maxStopTime;
        [XmlIgnore]
        public TimeSpan MaxStopTime
        {
            get { return TimeSpan.FromTicks(_maxStopTime); }
            set 
            {
                _maxStopTime = value.Ticks; 
                OnPropertyChanged("MaxStopTime");
            }
        }

        public long MaxStopTimeTicks
        {
            get { return _maxStopTime; }
            set
            {
                _maxStopTime = value;
                OnPropertyChanged("MaxStopTimeTicks");
            }
        }

        /// <summary>
        /// Tick storage for MinStopTime and MinStopTimeTicks. WayBillFactPoint.IsVisited compares
        /// parking time against this value.
        /// </summary>
        private long _minStopTime;
        [XmlIgnore]
        public TimeSpan MinStopTime
        {
            get { return TimeSpan.FromTicks(_minStopTime); }
            set 
            {
                _minStopTime = value.Ticks; 
                OnPropertyChanged("MinStopTime");
            }
        }

        public long MinStopTimeTicks
        {
            get { return _minStopTime; }
            set
            {
                _minStopTime = value;
                OnPropertyChanged("MinStopTimeTicks");
            }
        }

        /// <summary>
        /// Setting GeoZone also sets GeoZoneId to the zone's UniqueId, or to Guid.Empty for null.
        /// Setting GeoZoneId directly leaves GeoZone unchanged, and neither property raises
        /// OnPropertyChanged.
        /// </summary>
        private GeoZone _geoZone;
        [XmlIgnore]
        public GeoZone GeoZone
        {
            get { return _geoZone; }
            set 
            {
                _geoZone = value;
                // Reads GeoZone back after _geoZone has been assigned, so this is the same object
                // as value.
                GeoZoneId = value == null ? Guid.Empty : GeoZone.UniqueId;
            }
        }

        public Guid GeoZoneId { get; set; }

        /// <summary>
        /// A plain Guid link to the owning task; nothing in this class keeps it in step with a Task
        /// object.
        /// </summary>
        public Guid TaskId { get; set; }

        public override long GetId()
        {
            return Id;
        }

        public override void SetId(long id)
        {
            Id = id;
        }

        private DateTime _actualTimeIn;
        public DateTime ActualTimeIn
        {
            get { return _actualTimeIn; }
            set
            {
                _actualTimeIn = value;
                OnPropertyChanged("ActualTimeIn");
            }
        }

        private DateTime _actualTimeOut;
        public DateTime ActualTimeOut
        {
            get { return _actualTimeOut; }
            set
            {
                _actualTimeOut = value;
                OnPropertyChanged("ActualTimeOut");
            }
        }

        /// <summary>
        /// Here parking time is a TimeSpan, whereas WayBillFactPoint keeps its parking time as a
        /// long tick count.
        /// </summary>
        private TimeSpan _parkingTime;
        public TimeSpan ParkingTime
        {
            get { return _parkingTime; }
            set
            {
                _parkingTime = value;
                OnPropertyChanged("ParkingTime");
            }
        }

        /// <summary>
        /// Unlike the fields above, Status raises no change notification.
        /// </summary>
        public WayBillFactPointStatus Status { get; set; }

        /// <summary>
        /// Compares backing fields directly: durations compare as long tick counts, and the zone
        /// goes through object.Equals, so zone equality is whatever GeoZone defines.
        /// </summary>
        protected bool Equals(TaskCheckPoint other)
        {
            return _position == other._position && _planTime.Equals(other._planTime) && _normalTimeError == other._normalTimeError && _normalDelay == other._normalDelay && _maxDelay == other._maxDelay && _normalEarlier == other._normalEarlier && _maxEarlier == other._maxEarlier && _maxStopTime == other._maxStopTime && _minStopTime == other._minStopTime && Equals(_geoZone, other._geoZone) && _actualTimeIn.Equals(other._actualTimeIn) && _actualTimeOut.Equals(other._actualTimeOut) && _parkingTime.Equals(other._parkingTime) && Id == other.Id && GeoZoneId.Equals(other.GeoZoneId) && TaskId.Equals(other.TaskId) && Status.Equals(other.Status);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((TaskCheckPoint) obj);
        }

        /// <summary>
        /// Mixes the same fields as Equals, using the 397-multiply-and-XOR pattern. Unchecked
        /// arithmetic lets the result wrap on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = _position.GetHashCode();
                hashCode = (hashCode * 397) ^ _planTime.GetHashCode();
                hashCode = (hashCode * 397) ^ _normalTimeError.GetHashCode();
                hashCode = (hashCode * 397) ^ _normalDelay.GetHashCode();
                hashCode = (hashCode * 397) ^ _maxDelay.GetHashCode();
                hashCode = (hashCode * 397) ^ _normalEarlier.GetHashCode();
                hashCode = (hashCode * 397) ^ _maxEarlier.GetHashCode();
                hashCode = (hashCode * 397) ^ _maxStopTime.GetHashCode();
                hashCode = (hashCode * 397) ^ _minStopTime.GetHashCode();
                hashCode = (hashCode * 397) ^ (_geoZone != null ? _geoZone.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _actualTimeIn.GetHashCode();
                hashCode = (hashCode * 397) ^ _actualTimeOut.GetHashCode();
                hashCode = (hashCode * 397) ^ _parkingTime.GetHashCode();
                hashCode = (hashCode * 397) ^ Id.GetHashCode();
                hashCode = (hashCode * 397) ^ GeoZoneId.GetHashCode();
                hashCode = (hashCode * 397) ^ TaskId.GetHashCode();
                hashCode = (hashCode * 397) ^ Status.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Null-tolerant through the static object.Equals, which falls through to the virtual
        /// Equals when both sides are non-null.
        /// </summary>
        public static bool operator ==(TaskCheckPoint left, TaskCheckPoint right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(TaskCheckPoint left, TaskCheckPoint right)
        {
            return !Equals(left, right);
        }
    }
}
