/*
 * Contact details of a trusted person (name parts and three phone numbers). Owner extends it with
 * passport fields.
 */
using System;

namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class TrustedPerson : ICloneable
    {
        public virtual int Id { get; set; }
        public virtual string LastName { get; set; }
        public virtual string FirstName { get; set; }
        public virtual string MiddleName { get; set; }
        public virtual string HomeTel { get; set; }
        public virtual string WorkTel { get; set; }
        public virtual string MobileTel { get; set; }

        #region ICloneable Members

        public object Clone()
        {
            // MemberwiseClone keeps the runtime type, so cloning an Owner returns an Owner with
            // its passport fields copied too.
            return MemberwiseClone();
        }

        #endregion
    }

    [Serializable]
    public class Owner : TrustedPerson
    {
        public virtual string PassportSerial { get; set; }
        public virtual string PassportNumber { get; set; }
        public virtual DateTime PassportIssueDate { get; set; }
        public virtual string PassportIssuePlace { get; set; }
        public virtual string PassportDepCode { get; set; }
    }
}
