/*
 * Compares TechObject instances by TechObjectName alone, so hash sets, dictionaries and Distinct
 * treat objects with the same name as one entry.
 */
using System.Collections.Generic;
using ZalbeNex.Reporting.Objects;

namespace ZalbeNex.Reporting.Builders
{
    public class TechObjectComparer : IEqualityComparer<TechObject>
    {
        #region Implementation of IEqualityComparer<in TechObject>

        public bool Equals( TechObject x, TechObject y )
        {
            return x.TechObjectName == y.TechObjectName;
        }

        public int GetHashCode( TechObject obj )
        {
            return obj.TechObjectName.GetHashCode();
        }

        #endregion
    }
}
