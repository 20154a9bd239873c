/*
 * Holds one building record and tracks whether it has been edited. The record has a text of at
 * most 100 characters, a reference to its Street, and a latitude and longitude. Each tracked
 * setter ORs a "value differs" test into _bIsChanged, so the flag turns true on the first real
 * change and stays true until a caller resets IsChanged. Identity is the integer BuildingId alone:
 * Equals and GetHashCode look at nothing else, so two instances with the same id count as the same
 * key in hashed collections. Clone gives a shallow copy that shares the Street instance.
 */
using System;
using System.Xml.Serialization;

namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This object represents the properties and methods of a Building.
    /// </summary>
    [global::System.Serializable]
    public class Building : ICloneable, IBuilding
    {
        /// <summary>
        /// XmlSerializer skips these two auto-properties, and setting them never touches the change
        /// flag.
        /// </summary>
        [XmlIgnore]
        public string StreetName { get; set; }
        [XmlIgnore]
        public string CityName { get; set; }

        public Building()
        {
        }


        /// <summary>
        /// Constructors write the fields directly rather than through the setters, so a new object
        /// starts with IsChanged false and the 100-character check on the text is not applied.
        /// </summary>
        public Building( string pText, Street pStreetId, double pLat, double pLon )
        {
            this._text = pText;
            this._streetid = pStreetId;
            this._lat = pLat;
            this._lon = pLon;
        }

        public Building( Street pStreetId )
        {
            this._streetid = pStreetId;
        }

        public Building( int pBuildingId )
        {
            this._buildingid = pBuildingId;
        }

        public virtual int BuildingId
        {
            set
            {
                // The flag only rises here: assigning the same id leaves it as it was, and nothing
                // in a setter clears it.
                this._bIsChanged |= ( ( this._buildingid == value ) ? false : true );
                this._buildingid = value;
            }
            get
            {
                return this._buildingid;
            }

        }
        public virtual string Text
        {
            set
            {
                // Null is accepted; a string of 101 characters throws, one of exactly 100 is
                // stored.
                if ( ( value != null ) && ( value.Length > 100 ) )
                {
                    throw new ArgumentOutOfRangeException( "Text", "Text value, cannot contain more than 100 characters" );
                }
                // String != compares contents, so assigning an equal but distinct string leaves
                // the flag unchanged.
                this._bIsChanged |= ( this._text != value );
                this._text = value;
            }
            get
            {
                return this._text;
            }

        }
        public virtual Street StreetId
        {
            set
            {
                // Street declares no == operator, so this is a reference test: a different Street
                // instance with the same StreetId still marks the building changed.
                this._bIsChanged |= ( ( this._streetid == value ) ? false : true );
                this._streetid = value;
            }
            get
            {
                return this._streetid;
            }

        }
        public virtual double Lat
        {
            set
            {
                // NaN never equals itself, so assigning NaN sets the flag even when NaN is already
                // stored.
                this._bIsChanged |= ( ( this._lat == value ) ? false : true );
                this._lat = value;
            }
            get
            {
                return this._lat;
            }

        }
        public virtual double Lon
        {
            set
            {
                this._bIsChanged |= ( ( this._lon == value ) ? false : true );
                this._lon = value;
            }
            get
            {
                return this._lon;
            }

        }
        public virtual bool IsDeleted
        {
            set
            {
                // Setting IsDeleted does not mark the object changed; the two flags are
                // independent.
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
                // Assigning false here is the only way to clear the change flag.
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

            Building tmpObj = null;
            // Casting a non-Building throws InvalidCastException, which is caught and reported as
            // not equal; a null obj casts to null and is rejected just below.
            try
            {
                tmpObj = ( Building ) obj;
            }
            catch ( Exception )
            {
                return false;
            }

            if ( tmpObj == null )
                return false;

            // Only ids are compared, so any two buildings that both still hold id 0 count as
            // equal.
            return ( this._buildingid == tmpObj.BuildingId ); ;
        }

        public override int GetHashCode()
        {
            int result = 57;
            // Depends only on the id, matching Equals: id 2 gives 27 * 57 * 2 = 3078, and id 0
            // gives 0.
            result = 27 * result * this._buildingid.GetHashCode();
            return result;
        }

        public virtual object Clone()
        {
            // MemberwiseClone copies fields shallowly, so the clone shares the Street object and
            // keeps the same IsChanged and IsDeleted values.
            return MemberwiseClone();
        }

        #region Protected Data

        protected int _buildingid;
        protected string _text;
        protected Street _streetid;
        protected double _lat;
        protected double _lon;
        protected bool _bIsDeleted = false;
        protected bool _bIsChanged = false;

        #endregion

    }   // End of class Building
}   // End of namespace
