/*
 * A vehicle record with registration numbers, the id of its terminal, optional group and unit ids,
 * and fuel-rate figures paired by summer and winter for moving, idling, working and added
 * consumption.
 */
using System;

namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class Vehicle : ICloneable
    {
        public virtual int Id { get; set; }
        public virtual string GosNumber { get; set; }
        public virtual int TerminalId { get; set; }
        public virtual string RegNumber { get; set; }
        /// <summary>
        /// GroupId and UnitId are nullable, so a vehicle may belong to no group or unit.
        /// </summary>
        public virtual int? GroupId { get; set; }
        public virtual int? UnitId { get; set; }
        public virtual float FuelMoveSummer { get; set; }
        public virtual float FuelMoveWinter { get; set; }
        public virtual float FuelIdleSummer { get; set; }
        public virtual float FuelIdleWinter { get; set; }
        public virtual float FuelWorkSummer { get; set; }
        public virtual float FuelWorkWinter { get; set; }
        public virtual float FuelAddSummer { get; set; }
        public virtual float FuelAddWinter { get; set; }
        #region ICloneable Members

        public object Clone()
        {
            // Every member is a value or a string, so the shallow copy is fully independent for
            // value members.
            return MemberwiseClone();
        }

        #endregion
    }
}
