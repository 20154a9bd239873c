/*
 * One recorded position sample for a vehicle at a moment in time: float coordinates, speed,
 * altitude, course, raw digital, analog and status readings, fix, address, extra data, and the
 * Terminal that reported it.
 */
using System;

namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class TrackPoint : ICloneable
    {
        public virtual int Id { get; set; }
        public virtual int VehicleId { get; set; }
        public virtual DateTime DateTime { get; set; }
        public virtual float Lat { get; set; }
        public virtual float Lon { get; set; }
        public virtual float Speed { get; set; }
        public virtual float Altitude { get; set; }
        public virtual short Course { get; set; }
        public virtual short DigIo { get; set; }
        public virtual short Adc0 { get; set; }
        public virtual short Adc1 { get; set; }
        public virtual short Stat0 { get; set; }
        public virtual short Stat1 { get; set; }
        public virtual string Address { get; set; }
        public virtual short Fix { get; set; }
        public virtual string Data { get; set; }
        public Terminal Terminal { get; set; }
        #region ICloneable Members

        public object Clone()
        {
            // Shallow copy: the clone shares the same Terminal object.
            return MemberwiseClone();
        }

        #endregion
    }
}
