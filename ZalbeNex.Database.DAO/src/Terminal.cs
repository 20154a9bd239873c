/*
 * A tracking terminal's serial, SIM number, last contact time and protocol code, with 17 used when
 * no protocol code has been set.
 */
using System;

namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class Terminal : ICloneable
    {
        private int _protocolCode;

        public virtual int? Id { get; set; }
        public virtual string Serial { get; set; }
        public virtual string SimNumber { get; set; }
        public virtual DateTime LastDateTime { get; set; }
        public virtual int ProtocolCode
        {
            get
            {
                // A value of 0 means unset: it is replaced by 17 and stored on first read, so
                // setting 0 reads back as 17.
                if (_protocolCode == 0)
                    _protocolCode = 17;
                return _protocolCode;
            }
            set { _protocolCode = value; }
        }
        #region ICloneable Members

        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion
    }
}
