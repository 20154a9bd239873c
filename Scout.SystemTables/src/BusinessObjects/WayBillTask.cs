/*
 * Links one task to a waybill at a given position and tracks its state and recorded fact points.
 * The AssociatedTask and WayBill setters also update the matching Guid id, so the ids stay in step
 * whenever the objects are assigned. XmlSerializer skips AssociatedTask and FactPoints, so only
 * AssociatedTaskId carries that link through XML. Equality and hashing both cover every field.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Scout.SystemTables.BusinessObjects
{
	public class WayBillTask : BusinessObject
	{
		#region Properties
		public long Id { get; set; }
		public byte Position { get; set; }
		private Task _associatedTask;

		[XmlIgnore]
		public Task AssociatedTask
		{
			get { return _associatedTask; }
			set
			{
				_associatedTask = value;
				// Assigning null stores Guid.Empty, but setting AssociatedTaskId directly leaves
				// _associatedTask unchanged, so the two can differ.
				AssociatedTaskId = value == null ? Guid.Empty : value.UniqueId;
			}
		}

		public Guid AssociatedTaskId { get; set; }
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
		private List<WayBillFactPoint> _factPoints;

		[XmlIgnore]
		public List<WayBillFactPoint> FactPoints
		{
			get { return _factPoints; }
			set
			{
				_factPoints = value;
				// Only reassigning the list raises the notification; adding to or removing from
				// the existing list does not.
				OnPropertyChanged("FactPoints");
			}
		}
		public TaskState TaskState { get; set; }
		#endregion

		public WayBillTask()
		{
			UniqueId = Guid.NewGuid();
			// Every new instance gets a fresh UniqueId and starts as Planned.
			TaskState = TaskState.Planned;
		}
		public override long GetId()
		{
			return Id;
		}

		public override void SetId(long id)
		{
			Id = id;
		}

		public GeoZone[] GetZonesContainingPoint(double lat, double lon)
		{
			// Throws NullReferenceException when AssociatedTask has not been set.
			return AssociatedTask.GetZonesContainingPoint(lat, lon);
		}

		#region equal
		protected bool Equals(WayBillTask other)
		{
			// List<T> does not override Equals, so FactPoints match only when both refer to the
			// same list instance, not when their contents are equal.
			return Equals(AssociatedTask, other.AssociatedTask) && Equals(WayBill, other.WayBill) && Equals(FactPoints, other.FactPoints) &&
				   Id == other.Id && Position == other.Position && AssociatedTaskId.Equals(other.AssociatedTaskId) &&
				   WayBillId.Equals(other.WayBillId) && TaskState.Equals(other.TaskState);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((WayBillTask)obj);
		}

		public override int GetHashCode()
		{
			// Overflow wraps instead of throwing; the hash is built from mutable properties, so
			// changing one after insertion into a hash set hides the item.
			unchecked
			{
				var hashCode = (AssociatedTask != null ? AssociatedTask.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (WayBill != null ? WayBill.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (FactPoints != null ? FactPoints.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ Id.GetHashCode();
				hashCode = (hashCode * 397) ^ Position.GetHashCode();
				hashCode = (hashCode * 397) ^ AssociatedTaskId.GetHashCode();
				hashCode = (hashCode * 397) ^ WayBillId.GetHashCode();
				hashCode = (hashCode * 397) ^ TaskState.GetHashCode();
				return hashCode;
			}
		}

		public static bool operator ==(WayBillTask left, WayBillTask right)
		{
			// The static object.Equals returns true for two nulls and false for one null before it
			// calls the override.
			return Equals(left, right);
		}

		public static bool operator !=(WayBillTask left, WayBillTask right)
		{
			return !Equals(left, right);
		}
		#endregion
	}
}
