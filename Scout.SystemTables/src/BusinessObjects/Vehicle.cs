/*
 * Describes a vehicle: registration and identification numbers, model and year, trailer data,
 * current run, the terminal and serial identifiers, and a Functionality object. The string fields
 * start empty, so comparisons and hashing see empty text rather than null unless a caller later
 * assigns null. Equality and hashing are field-wise over everything but UniqueId.
 */
using System;

namespace Scout.SystemTables.BusinessObjects
{
    public class Vehicle: BusinessObject
    {
        /// <summary>
        /// Strings compare ordinally through string.Equals, which also treats two nulls as equal.
        /// Functionality goes through object.Equals, so its own Equals decides.
        /// </summary>
        protected bool Equals(Vehicle other)
        {
            return Id == other.Id && GarageNumber == other.GarageNumber && string.Equals(GosNumber, other.GosNumber) && string.Equals(Model, other.Model) && CarYear == other.CarYear && string.Equals(VIN, other.VIN) && string.Equals(MotorNumber, other.MotorNumber) && string.Equals(BodyNumber, other.BodyNumber) && string.Equals(CarriageNumber, other.CarriageNumber) && string.Equals(TrailerGosNumber, other.TrailerGosNumber) && TrailerGarageNumber == other.TrailerGarageNumber && CurrentRun == other.CurrentRun && string.Equals(TerminalId, other.TerminalId) && string.Equals(SerialId, other.SerialId) && Equals(Functionality, other.Functionality);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((Vehicle) obj);
        }

        /// <summary>
        /// Mixes the same fields Equals uses, with the 397-multiply-and-XOR pattern; unchecked lets
        /// the product wrap. The null checks only matter if a string or Functionality has been set
        /// to null after construction.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = Id.GetHashCode();
                hashCode = (hashCode * 397) ^ GarageNumber.GetHashCode();
                hashCode = (hashCode * 397) ^ (GosNumber != null ? GosNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Model != null ? Model.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ CarYear.GetHashCode();
                hashCode = (hashCode * 397) ^ (VIN != null ? VIN.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (MotorNumber != null ? MotorNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (BodyNumber != null ? BodyNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (CarriageNumber != null ? CarriageNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (TrailerGosNumber != null ? TrailerGosNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ TrailerGarageNumber.GetHashCode();
                hashCode = (hashCode * 397) ^ CurrentRun.GetHashCode();
                hashCode = (hashCode * 397) ^ (TerminalId != null ? TerminalId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (SerialId != null ? SerialId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Functionality != null ? Functionality.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Null-tolerant through the static object.Equals, which falls through to the virtual
        /// Equals when both sides are non-null.
        /// </summary>
        public static bool operator ==(Vehicle left, Vehicle right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Vehicle left, Vehicle right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// The numeric fields stay 0 and Functionality stays null. Each instance gets a fresh
        /// UniqueId.
        /// </summary>
        public Vehicle()
        {
            GosNumber= string.Empty;
            Model = string.Empty;
            VIN = string.Empty;
            MotorNumber = string.Empty;
            BodyNumber = string.Empty;
            TrailerGosNumber = string.Empty;
            CarriageNumber = string.Empty;
            TerminalId = string.Empty;
            SerialId = string.Empty;
            UniqueId = Guid.NewGuid();
        }

        public long Id { get; set; }

        public long GarageNumber{ get; set;}
        
        public string GosNumber { get; set;}
        
        public string Model { get; set;}
        
        public long CarYear { get; set;}
        
        public string VIN { get; set;}
        
        public string MotorNumber { get; set;}
        
        public string BodyNumber { get; set;}
        
        public string CarriageNumber { get; set;}
        
        public string TrailerGosNumber { get; set;}

        public long TrailerGarageNumber { get; set;}

        public long CurrentRun { get; set;}

        public string TerminalId { get; set; }

        public string SerialId { get; set;}

        public Functionality Functionality { get; set; }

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
