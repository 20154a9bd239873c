/*
 * Holds one Description record and tracks whether it has been edited. The record has a map name of
 * at most 100 characters, two latitude and longitude pairs (Lat1/Lon1 and Lat2/Lon2), and an
 * integer SettlementsFlag. Each tracked setter ORs a "value differs" test into _bIsChanged, so the
 * flag rises on the first real change and stays raised until IsChanged is set to false. DescId
 * alone decides equality and the hash code. Clone returns a shallow copy that carries the same
 * flags.
 */
using System;

namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This object represents the properties and methods of a Description.
    /// </summary>
    [global::System.Serializable]
    public class Description : ICloneable, IDescription
    {
        public Description()
        {
        }


        /// <summary>
        /// Fields are written directly, bypassing the setters: the new object starts unchanged and
        /// the 100-character limit on the map name is not checked here.
        /// </summary>
        public Description( string pMapName, double pLat1, double pLon1, double pLat2, double pLon2, int pSettlementsFlag )
        {
            this._mapname = pMapName;
            this._lat1 = pLat1;
            this._lon1 = pLon1;
            this._lat2 = pLat2;
            this._lon2 = pLon2;
            this._settlementsflag = pSettlementsFlag;
        }

        public Description( int pDescId )
        {
            this._descid = pDescId;
        }

        public virtual int DescId
        {
            set
            {
                // Assigning the current id is not a change; the flag only ever rises in a setter.
                this._bIsChanged |= ( ( this._descid == value ) ? false : true );
                this._descid = value;
            }
            get
            {
                return this._descid;
            }

        }
        public virtual string MapName
        {
            set
            {
                // Null is allowed; a 101-character name throws, a 100-character one is kept.
                if ( ( value != null ) && ( value.Length > 100 ) )
                {
                    throw new ArgumentOutOfRangeException( "MapName", "MapName value, cannot contain more than 100 characters" );
                }
                // String != compares contents, so an equal string in a different instance does not
                // raise the flag.
                this._bIsChanged |= ( this._mapname != value );
                this._mapname = value;
            }
            get
            {
                return this._mapname;
            }

        }
        public virtual double Lat1
        {
            set
            {
                // NaN never equals itself, so assigning NaN to any coordinate raises the flag even
                // when NaN is already stored; the same holds for Lon1, Lat2 and Lon2.
                this._bIsChanged |= ( ( this._lat1 == value ) ? false : true );
                this._lat1 = value;
            }
            get
            {
                return this._lat1;
            }

        }
        public virtual double Lon1
        {
            set
            {
                this._bIsChanged |= ( ( this._lon1 == value ) ? false : true );
                this._lon1 = value;
            }
            get
            {
                return this._lon1;
            }

        }
        public virtual double Lat2
        {
            set
            {
                this._bIsChanged |= ( ( this._lat2 == value ) ? false : true );
                this._lat2 = value;
            }
            get
            {
                return this._lat2;
            }

        }
        public virtual double Lon2
        {
            set
            {
                this._bIsChanged |= ( ( this._lon2 == value ) ? false : true );
                this._lon2 = value;
            }
            get
            {
                return this._lon2;
            }

        }
        public virtual int SettlementsFlag
        {
            set
            {
                // Plain integer comparison: setting 3 over 3 leaves the flag alone, 3 over 0
                // raises it.
                this._bIsChanged |= ( ( this._settlementsflag == value ) ? false : true );
                this._settlementsflag = value;
            }
            get
            {
                return this._settlementsflag;
            }

        }
        public virtual bool IsDeleted
        {
            set
            {
                // Changing IsDeleted does not raise IsChanged; the two are tracked separately.
                this._bIsDeleted = value;
            }
            get
            {
                return this._bIsDeleted;
            }

        }
        public virtual bool IsChanged
        {
            set
            {
                // The only place the change flag can go back to false.
                this._bIsChanged = value;
            }
            get
            {
                return this._bIsChanged;
            }

        }

        public override bool Equals( object obj )
        {
            if ( this == obj )
                return true;

            Description tmpObj = null;
            // A non-Description makes the cast throw InvalidCastException, caught and turned into
            // false; null casts to null and fails the next test.
            try
            {
                tmpObj = ( Description ) obj;
            }
            catch ( Exception )
            {
                return false;
            }

            if ( tmpObj == null )
                return false;

            // Compares ids only, so two fresh descriptions still at id 0 are equal.
            return ( this._descid == tmpObj.DescId ); ;
        }

        public override int GetHashCode()
        {
            int result = 57;
            // Uses only the id, consistent with Equals: id 5 gives 27 * 57 * 5 = 7695; id 0 gives
            // 0.
            result = 27 * result * this._descid.GetHashCode();
            return result;
        }

        public virtual object Clone()
        {
            // Shallow copy: the map name string is shared and IsChanged and IsDeleted are copied
            // as they are.
            return MemberwiseClone();
        }

        #region Protected Data

        protected int _descid;
        protected string _mapname;
        protected double _lat1;
        protected double _lon1;
        protected double _lat2;
        protected double _lon2;
        protected int _settlementsflag;
        protected bool _bIsDeleted = false;
        protected bool _bIsChanged = false;

        #endregion

    }   // End of class Description
}   // End of namespace
