/*
 * Holds one settlement record and the list of streets linked to it, and tracks whether it has been
 * edited. The record has a text of at most 100 characters, two latitude and longitude pairs, and a
 * LatCx/LonCx pair. Tracked setters OR a "value differs" test into _bIsChanged, so the flag rises
 * on the first real change and stays up until IsChanged is set to false. The street list is
 * reachable two ways over one field. FkStreetsSettlements gives the raw IList.
 * ColFkStreetsSettlements wraps that same list in a StreetsCollection, which is also how
 * XmlSerializer writes and reads it. SettlementId alone decides equality and the hash code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This object represents the properties and methods of a Settlement.
    /// </summary>
    [global::System.Serializable]
    public class Settlement : ICloneable, ISettlement
    {
        public Settlement()
        {
        }


        /// <summary>
        /// Fields are assigned directly, so the new object starts with IsChanged false, the text is
        /// not length-checked, and the street list stays null until first read through
        /// ColFkStreetsSettlements.
        /// </summary>
        public Settlement( string pText, double pLat1, double pLon1, double pLat2, double pLon2, double pLatCx, double pLonCx )
        {
            this._text = pText;
            this._lat1 = pLat1;
            this._lon1 = pLon1;
            this._lat2 = pLat2;
            this._lon2 = pLon2;
            this._latcx = pLatCx;
            this._loncx = pLonCx;
        }

        public Settlement( int pSettlementId )
        {
            this._settlementid = pSettlementId;
        }

        public virtual int SettlementId
        {
            set
            {
                // Assigning the current id leaves the flag as it was; setters never lower it.
                this._bIsChanged |= ( ( this._settlementid == value ) ? false : true );
                this._settlementid = value;
            }
            get
            {
                return this._settlementid;
            }

        }
        public virtual string Text
        {
            set
            {
                // Null passes; 101 characters throws, exactly 100 is stored.
                if ( ( value != null ) && ( value.Length > 100 ) )
                {
                    throw new ArgumentOutOfRangeException( "Text", "Text value, cannot contain more than 100 characters" );
                }
                // String != compares contents, so an equal string in another instance does not
                // count as a change.
                this._bIsChanged |= ( this._text != value );
                this._text = value;
            }
            get
            {
                return this._text;
            }

        }
        public virtual double Lat1
        {
            set
            {
                // NaN never equals itself, so assigning NaN raises the flag even over a stored
                // NaN; this applies to every coordinate setter here, LatCx and LonCx included.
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
        public virtual double LatCx
        {
            set
            {
                this._bIsChanged |= ( ( this._latcx == value ) ? false : true );
                this._latcx = value;
            }
            get
            {
                return this._latcx;
            }

        }
        public virtual double LonCx
        {
            set
            {
                this._bIsChanged |= ( ( this._loncx == value ) ? false : true );
                this._loncx = value;
            }
            get
            {
                return this._loncx;
            }

        }
        public virtual StreetsCollection ColFkStreetsSettlements
        {
            set
            {
                // Marks the settlement changed unless value is the very object already stored. The
                // value must not be null, because GetList is called on it. Only the list inside
                // the collection is kept, and it is not copied.
                this._bIsChanged |= ( ( ( object ) this._fkstreetssettlements == ( object ) value ) ? false : true );
                this._fkstreetssettlements = value.GetList();
            }
            get
            {
                // The wrapper is built fresh on every read, but it stores the list without
                // copying. When the field is null, the collection creates an empty List, and
                // writing it back makes later reads share that list. Adding a street through the
                // returned collection therefore changes this settlement's list without raising
                // IsChanged.
                StreetsCollection tmpColl = new StreetsCollection( this._fkstreetssettlements );
                this._fkstreetssettlements = tmpColl.GetList();
                return tmpColl;
            }
        }
        /// <summary>
        /// XmlSerializer skips this interface-typed property, so XML output carries the streets
        /// only through ColFkStreetsSettlements.
        /// </summary>
        [XmlIgnore]
        public virtual IList<Street> FkStreetsSettlements
        {
            set
            {
                // Reference comparison: a different list with the same streets still counts as a
                // change, and null is accepted.
                this._bIsChanged |= ( ( this._fkstreetssettlements == value ) ? false : true );
                this._fkstreetssettlements = value;
            }
            get
            {
                return this._fkstreetssettlements;
            }

        }
        public virtual bool IsDeleted
        {
            set
            {
                // IsDeleted is kept apart from IsChanged; setting it raises nothing.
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
                // Setting false here is the only way to reset change tracking.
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

            Settlement tmpObj = null;
            // A non-Settlement makes the cast throw InvalidCastException, caught and returned as
            // false; null casts to null and fails below.
            try
            {
                tmpObj = ( Settlement ) obj;
            }
            catch ( Exception )
            {
                return false;
            }

            if ( tmpObj == null )
                return false;

            // Only ids are compared, so settlements that both still have id 0 are equal regardless
            // of text or streets.
            return ( this._settlementid == tmpObj.SettlementId ); ;
        }

        public override int GetHashCode()
        {
            int result = 57;
            // Depends only on the id, matching Equals: id 4 gives 27 * 57 * 4 = 6156, id 0 gives
            // 0.
            result = 27 * result * this._settlementid.GetHashCode();
            return result;
        }

        public virtual object Clone()
        {
            // Shallow copy: the clone shares the same street list, so adding a street through
            // either object shows in both.
            return MemberwiseClone();
        }

        #region Protected Data

        protected int _settlementid;
        protected string _text;
        protected double _lat1;
        protected double _lon1;
        protected double _lat2;
        protected double _lon2;
        protected double _latcx;
        protected double _loncx;
        protected IList<Street> _fkstreetssettlements;
        protected bool _bIsDeleted = false;
        protected bool _bIsChanged = false;

        #endregion

    }   // End of class Settlement
}   // End of namespace
