/*
 * Serializable record of one vehicle's registration, ownership, insurance, service, stop-place and
 * password details, with owner, trusted-person and stop-place references held as Int32 values.
 * Every data property is virtual, so a derived type can override any of them.
 */
using System;

namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class VehicleInfo : ICloneable
    {
        public virtual Int32    Id { get; set; }
        public virtual String   GosNumber { get; set; }
        public virtual String   Model { get; set; }
        public virtual String   Color { get; set; }
        public virtual Int32    OwnerId { get; set; }
        public virtual Int32    TrustPerson1 { get; set; }
        public virtual Int32    TrustPerson2 { get; set; }
        public virtual Int32    TrustPerson3 { get; set; }
        public virtual String   Name { get; set; }
        public virtual DateTime IssueYear { get; set; }
        public virtual String   NumberOfPts { get; set; }
        public virtual String   Vin { get; set; }
        public virtual String   Notes { get; set; }
        public virtual String   InsuranceCompany { get; set; }
        public virtual String   InsuranceContractNumber { get; set; }
        public virtual DateTime InsuranceDate { get; set; }
        public virtual String   InsuranceContractSpan { get; set; }
        public virtual String   InsuranceCompanyTel { get; set; }
        public virtual String   DeviceInstallerPerson { get; set; }
        public virtual String   AutoServiceNotes { get; set; }
        public virtual Int32    StopPlace1 { get; set; }
        public virtual Int32    StopPlace2 { get; set; }
        public virtual Int32    StopPlace3 { get; set; }
        public virtual String   OwnerPassword { get; set; }
        public virtual String   AlarmPassword { get; set; }
        public virtual String   SimOwner { get; set; }
        public virtual String   OrderAddress { get; set; }
        /// <summary>
        /// MemberwiseClone copies every property's backing value into a new object. The copy shares
        /// its string instances with the original, and the Int32 and DateTime values are copied
        /// outright.
        /// </summary>
        public object Clone()
        {
            return (MemberwiseClone());
        }
    }
}
