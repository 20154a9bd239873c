/*
 * Holds one street record and tracks whether it has been edited. The record has a text of at most
 * 100 characters, a reference to its Settlement, and the list of its buildings. Tracked setters OR
 * a "value differs" test into _bIsChanged, so the flag stays raised until IsChanged is set to
 * false. The building list lives in one field reached two ways: FkBuildingsStreets as a raw IList,
 * and ColFkBuildingsStreets as a BuildingsCollection wrapping the same list. XmlSerializer uses
 * the collection form. Equality and hashing use StreetId only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This object represents the properties and methods of a Street.
    /// </summary>
    [global::System.Serializable]
    public class Street : ICloneable, IStreet
    {
        public Street()
        {
        }


        /// <summary>
        /// The setters are bypassed, so the street starts unchanged, the text is not
        /// length-checked, and the building list is null until first read through
        /// ColFkBuildingsStreets.
        /// </summary>
        public Street( string pText, Settlement pSettlmentId )
        {
            this._text = pText;
            this._settlmentid = pSettlmentId;
        }

        public Street( Settlement pSettlmentId )
        {
            this._settlmentid = pSettlmentId;
        }

        public Street( int pStreetId )
        {
            this._streetid = pStreetId;
        }

        public virtual int StreetId
        {
            set
            {
                // Setting the same id changes nothing; a setter can only raise the flag, never
                // clear it.
                this._bIsChanged |= ( ( this._streetid == value ) ? false : true );
                this._streetid = value;
            }
            get
            {
                return this._streetid;
            }

        }
        public virtual string Text
        {
            set
            {
                // Null is allowed; 101 characters throws, 100 is stored.
                if ( ( value != null ) && ( value.Length > 100 ) )
                {
                    throw new ArgumentOutOfRangeException( "Text", "Text value, cannot contain more than 100 characters" );
                }
                // String != compares contents, so an equal string from another instance is not a
                // change.
                this._bIsChanged |= ( this._text != value );
                this._text = value;
            }
            get
            {
                return this._text;
            }

        }
        public virtual Settlement SettlmentId
        {
            set
            {
                // Settlement defines no == operator, so this compares references: another
                // Settlement object with the same SettlementId still raises the flag.
                this._bIsChanged |= ( ( this._settlmentid == value ) ? false : true );
                this._settlmentid = value;
            }
            get
            {
                return this._settlmentid;
            }

        }
        public virtual BuildingsCollection ColFkBuildingsStreets
        {
            set
            {
                // Changed unless value is the object already stored. A null value fails at
                // GetList. The inner list is taken without copying.
                this._bIsChanged |= ( ( ( object ) this._fkbuildingsstreets == ( object ) value ) ? false : true );
                this._fkbuildingsstreets = value.GetList();
            }
            get
            {
                // Built anew on each read but over the same list. A null field becomes an empty
                // List that is written back, so later reads share it. Buildings added through the
                // returned collection land in this street's list without raising IsChanged.
                BuildingsCollection tmpColl = new BuildingsCollection( this._fkbuildingsstreets );
                this._fkbuildingsstreets = tmpColl.GetList();
                return tmpColl;
            }
        }
        /// <summary>
        /// XmlSerializer skips this IList property, so buildings appear in XML only through
        /// ColFkBuildingsStreets.
        /// </summary>
        [XmlIgnore]
        public virtual IList<Building> FkBuildingsStreets
        {
            set
            {
                // Reference test: a different list holding the same buildings still marks the
                // street changed.
                this._bIsChanged |= ( ( this._fkbuildingsstreets == value ) ? false : true );
                this._fkbuildingsstreets = value;
            }
            get
            {
                return this._fkbuildingsstreets;
            }

        }
        public virtual bool IsDeleted
        {
            set
            {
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
                // The only way to lower the change flag; IsDeleted above never affects it.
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

            Street tmpObj = null;
            // A non-Street makes the cast throw InvalidCastException, caught as false; null casts
            // to null and is rejected next.
            try
            {
                tmpObj = ( Street ) obj;
            }
            catch ( Exception )
            {
                return false;
            }

            if ( tmpObj == null )
                return false;

            // Ids alone decide equality, so two streets both at id 0 compare equal.
            return ( this._streetid == tmpObj.StreetId ); ;
        }

        public override int GetHashCode()
        {
            int result = 57;
            // Uses only the id, consistent with Equals: id 3 gives 27 * 57 * 3 = 4617, id 0 gives
            // 0.
            result = 27 * result * this._streetid.GetHashCode();
            return result;
        }

        public virtual object Clone()
        {
            // Shallow copy: the clone shares the Settlement object and the building list.
            return MemberwiseClone();
        }

        #region Protected Data

        protected int _streetid;
        protected string _text;
        protected Settlement _settlmentid;
        protected IList<Building> _fkbuildingsstreets;
        protected bool _bIsDeleted = false;
        protected bool _bIsChanged = false;

        #endregion

    }   // End of class Street
}   // End of namespace
