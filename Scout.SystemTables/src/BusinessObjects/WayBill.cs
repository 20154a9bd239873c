/*
 * Represents a waybill: one shift's assignment of a driver and a vehicle to a list of tasks, with
 * planned start and finish times, closure rules, a status, and the fact points recorded while it
 * runs. Setters of the bound fields raise OnPropertyChanged, and the Tasks setter also announces
 * CheckPointCount because that count is derived from the tasks. The Driver and Vehicle setters
 * keep DriverId and VehicleId in step. Since the objects themselves are excluded from XML, only
 * the keys are serialized. Equality is field-wise, with list fields compared by reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Scout.SystemTables.BusinessObjects
{
    public class WayBill : BusinessObject
    {
        private string _name;

        private DateTime _startTime;

        private DateTime _finishTime;

        private WayBillStatus _status;

        private string _shiftNumber;

        private Driver _driver;

        private Vehicle _vehicle;

        /// <summary>
        /// _tasks and _factPoints start null; only _controlAreas is created up front.
        /// </summary>
        private List<WayBillTask> _tasks;

        private List<WayBillFactPoint> _factPoints;

        private List<WayBillControlArea> _controlAreas = new List<WayBillControlArea>();

        /// <summary>
        /// DateTime.Now is read once so all three dates agree. Built at 14:30, WayBillDate keeps
        /// 14:30, StartTime is midnight of that day and FinishTime the following midnight, giving a
        /// default window of exactly 24 hours.
        /// </summary>
        public WayBill()
        {
            Name = string.Empty;
            ShiftNumber = string.Empty;
            UniqueId = Guid.NewGuid();
            // By default the waybill closes by condition, that condition being that all points are
            // visited. Status starts as Planned.
            ClosureType = WayBillClosureType.ByCondition;
            ClosureCondition = WayBillClosureCondition.AllPointsVisited;
            Status = WayBillStatus.Planned;
            Comments = string.Empty;
            var now = DateTime.Now;
            WayBillDate = now;
            StartTime = now.Date;
            FinishTime = now.Date.AddDays(1);
        }

        public long Id { get; set; }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public DateTime StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                _startTime = value;
                OnPropertyChanged("StartTime");
            }
        }

        public DateTime FinishTime
        {
            get
            {
                return _finishTime;
            }
            set
            {
                _finishTime = value;
                OnPropertyChanged("FinishTime");
            }
        }

        /// <summary>
        /// ClosureType, ClosureCondition, Comments and WayBillDate raise no change notification.
        /// </summary>
        public WayBillClosureType ClosureType { get; set; }

        public WayBillClosureCondition ClosureCondition { get; set; }

        public WayBillStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        public string ShiftNumber
        {
            get
            {
                return _shiftNumber;
            }
            set
            {
                _shiftNumber = value;
                OnPropertyChanged("ShiftNumber");
            }
        }

        public string Comments { get; set; }

        public DateTime WayBillDate { get; set; }

        [XmlIgnore]
        public Driver Driver
        {
            get { return _driver; }
            // Keeps DriverId equal to the driver's UniqueId, or to Guid.Empty for null, before
            // notifying.
            set
            {
                _driver = value;
                DriverId = value == null ? Guid.Empty : value.UniqueId;
                OnPropertyChanged("Driver");
            }
        }

        /// <summary>
        /// Adds up the check points of each task's AssociatedTask, so tasks with 3 and 4 check
        /// points give 7. It fails while Tasks is still null, which is its initial state, or if any
        /// AssociatedTask or its check point list is null.
        /// </summary>
        public int CheckPointCount
        {
            get
            {
                return Tasks.Sum(task => task.AssociatedTask.TaskCheckPoints.Count());
            }
        }

        [XmlIgnore]
        public List<WayBillFactPoint> FactPoints
        {
            get
            {
                return _factPoints;
            }
            set
            {
                _factPoints = value;
                OnPropertyChanged("FactPoints");
            }
        }

        /// <summary>
        /// Set by callers; it is not derived from FactPoints.
        /// </summary>
        public int FactCheckPointCount { get; set; }

        public Guid DriverId { get; set; }

        [XmlIgnore]
        public Vehicle Vehicle
        {
            get { return _vehicle; }
            // Keeps VehicleId equal to the vehicle's UniqueId, or to Guid.Empty for null, before
            // notifying.
            set
            {
                _vehicle = value;
                VehicleId = value == null ? Guid.Empty : value.UniqueId;
                OnPropertyChanged("Vehicle");
            }
        }

        public Guid VehicleId { get; set; }

        [XmlIgnore]
        public List<Message> Messages { get; set; }

        public List<WayBillTask> Tasks
        {
            get
            {
                return _tasks;
            }
            // Also raises CheckPointCount, because that value is computed from this list and has
            // no setter of its own.
            set
            {
                _tasks = value;
                OnPropertyChanged("Tasks");
                OnPropertyChanged("CheckPointCount");
            }
        }

        /// <summary>
        /// Excluded from XML; starts as an empty list.
        /// </summary>
        [XmlIgnore]
        public List<WayBillControlArea> ControlAreas
        {
            get
            {
                return _controlAreas;
            }
            set
            {
                _controlAreas = value;
                OnPropertyChanged("ControlAreas");
            }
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
        /// Lists compare by reference, while Driver and Vehicle use their own field-wise Equals.
        /// UniqueId is not compared.
        /// </summary>
        protected bool Equals(WayBill other)
        {
            return string.Equals(_name, other._name) && _startTime.Equals(other._startTime) && _finishTime.Equals(other._finishTime) && _status.Equals(other._status) && string.Equals(_shiftNumber, other._shiftNumber) && Equals(_driver, other._driver) && Equals(_vehicle, other._vehicle) && Equals(_tasks, other._tasks) && Equals(_factPoints, other._factPoints) && Equals(_controlAreas, other._controlAreas) && Id == other.Id && ClosureType.Equals(other.ClosureType) && ClosureCondition.Equals(other.ClosureCondition) && string.Equals(Comments, other.Comments) && WayBillDate.Equals(other.WayBillDate) && FactCheckPointCount == other.FactCheckPointCount && DriverId.Equals(other.DriverId) && VehicleId.Equals(other.VehicleId) && Equals(Messages, other.Messages);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((WayBill) obj);
        }

        /// <summary>
        /// Mixes the same fields as Equals with the 397-multiply-and-XOR pattern under unchecked
        /// arithmetic. FactCheckPointCount is an int, so it is XORed in directly.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (_name != null ? _name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _startTime.GetHashCode();
                hashCode = (hashCode * 397) ^ _finishTime.GetHashCode();
                hashCode = (hashCode * 397) ^ _status.GetHashCode();
                hashCode = (hashCode * 397) ^ (_shiftNumber != null ? _shiftNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_driver != null ? _driver.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_vehicle != null ? _vehicle.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_tasks != null ? _tasks.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_factPoints != null ? _factPoints.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_controlAreas != null ? _controlAreas.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Id.GetHashCode();
                hashCode = (hashCode * 397) ^ ClosureType.GetHashCode();
                hashCode = (hashCode * 397) ^ ClosureCondition.GetHashCode();
                hashCode = (hashCode * 397) ^ (Comments != null ? Comments.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ WayBillDate.GetHashCode();
                hashCode = (hashCode * 397) ^ FactCheckPointCount;
                hashCode = (hashCode * 397) ^ DriverId.GetHashCode();
                hashCode = (hashCode * 397) ^ VehicleId.GetHashCode();
                hashCode = (hashCode * 397) ^ (Messages != null ? Messages.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Null-tolerant through the static object.Equals, which falls through to the virtual
        /// Equals when both sides are non-null.
        /// </summary>
        public static bool operator ==(WayBill left, WayBill right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(WayBill left, WayBill right)
        {
            return !Equals(left, right);
        }
    }
}
