/*
 * Represents one latitude/longitude vertex of a geozone and tracks whether it has been edited. The
 * Id, GeoZone, Lat and Lon setters set the changed flag only when the new value differs, and the
 * flag stays set until IsChanged is assigned false. The GeoZone setter also records the zone's
 * UniqueId in ZoneId; because the zone reference is excluded from XML, ZoneId is the link that XML
 * files carry. SerializeToFile and DeserializeFromFile write and read a point as XML, and Clone
 * makes a shallow copy.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Scout.SystemTables.BusinessObjects
{
    [Serializable]
    public class GeoPoint : BusinessObject, ICloneable
    {
        #region Equals and Hash

        /// <summary>
        /// Compares the owning zone by value through GeoZone.Equals and includes the changed flag,
        /// so an edited point differs from an otherwise identical unedited one.
        /// </summary>
        protected bool Equals(GeoPoint other)
        {
            return _id == other._id && 
                   Equals(_geozone, other._geozone) &&
                   _lat.Equals(other._lat) && 
                   _lon.Equals(other._lon) &&
                   _bIsChanged.Equals(other._bIsChanged) &&
                   IdOnServer==other.IdOnServer && 
                   Position==other.Position &&
                   ZoneId.Equals(other.ZoneId);
        }

        public static bool operator ==(GeoPoint left, GeoPoint right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(GeoPoint left, GeoPoint right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Fields
        private long _id;
        private GeoZone _geozone;
        private double _lat;
        private double _lon;
        private bool _bIsChanged;
        #endregion

        #region Constructors

        public GeoPoint()
        {
            UniqueId = Guid.NewGuid();
        }

        /// <summary>
        /// These constructors write the fields directly, so the changed flag stays false and ZoneId
        /// stays Guid.Empty even when a zone is passed.
        /// </summary>
        public GeoPoint(int pId, GeoZone pGeoZone, double pLat, double pLon) : this()
        {
            _id = pId;
            _geozone = pGeoZone;
            _lat = pLat;
            _lon = pLon;
        }

        public GeoPoint(int pId) : this()
        {
            _id = pId;
        }

        #endregion

        #region Properties
        public int IdOnServer { get; set; }

        public virtual long Id
        {
            get { return _id; }
            set
            {
                // The OR-assignment keeps the flag true once any edit has happened; assigning the
                // same value again leaves the flag as it was.
                _bIsChanged |= (_id != value);
                _id = value;
            }
        }

        [XmlIgnore]
        public virtual GeoZone GeoZone
        {
            get { return _geozone; }
            set
            {
                // The comparison uses GeoZone's overloaded operator, which compares by value, so
                // assigning a different but equal zone does not mark the point as changed. ZoneId
                // follows the new zone and becomes Guid.Empty for null.
                _bIsChanged |= _geozone != value;
                _geozone = value;
                ZoneId = value == null ? Guid.Empty : value.UniqueId;
            }
        }

        public virtual double Lat
        {
            get { return _lat; }
            set
            {
                _bIsChanged |= (_lat != value);
                _lat = value;
            }
        }

        public virtual double Lon
        {
            get { return _lon; }
            set
            {
                _bIsChanged |= (_lon != value);
                _lon = value;
            }
        }

        public virtual bool IsChanged
        {
            get { return this._bIsChanged; }
            set { this._bIsChanged = value; }
        }

        public long Position { get; set; }

        public Guid ZoneId { get; set; }

        #endregion

        #region [.Overrides.]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((GeoPoint)obj);
        }

        /// <summary>
        /// Uses the fields Equals uses, except the zone reference; Equals also requires equal
        /// ZoneIds, so equal points still hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = _id.GetHashCode();
                hashCode = (hashCode*397) ^ _lat.GetHashCode();
                hashCode = (hashCode*397) ^ _lon.GetHashCode();
                hashCode = (hashCode*397) ^ _bIsChanged.GetHashCode();
                hashCode = (hashCode*397) ^ IdOnServer;
                hashCode = (hashCode*397) ^ Position.GetHashCode();
                hashCode = (hashCode*397) ^ ZoneId.GetHashCode();
                return hashCode;
            }
        }
        #endregion
        #region [.SerializeToFile.]

        /// <summary>
        /// Serializes with the runtime type, so members of a derived class are written too. The
        /// file is created or overwritten, and the GeoZone reference is skipped because of
        /// XmlIgnore.
        /// </summary>
        public virtual void SerializeToFile(string pXmlFilePath)
        {
            XmlSerializer xmlWriterSerializer = new XmlSerializer(GetType());
            using (TextWriter fileStream = new StreamWriter(pXmlFilePath))
            {
                xmlWriterSerializer.Serialize(fileStream, this);
                fileStream.Close();
            }
        }

        #endregion

        #region [.DeserializeFromFile.]

        /// <summary>
        /// Leaves this instance unchanged and returns a new object read from the file, so callers
        /// must use the return value. The file's root element must match this instance's runtime
        /// type.
        /// </summary>
        public virtual GeoPoint DeserializeFromFile(string pXmlFilePath)
        {
            XmlSerializer xmlReaderSerializer = new XmlSerializer(GetType());
            GeoPoint dd;
            using (TextReader fileStream = new StreamReader(pXmlFilePath))
            {
                dd = (GeoPoint)xmlReaderSerializer.Deserialize(fileStream);
                fileStream.Close();
            }
            return dd;

        }

        #endregion

        #region [.Clone.]

        /// <summary>
        /// Copies every field, including the base-class fields, so the clone shares the same
        /// GeoZone instance and keeps the changed flag.
        /// </summary>
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion

        /// <summary>
        /// Reads the field directly, while SetId goes through the Id setter and so can set the
        /// changed flag.
        /// </summary>
        public override long GetId()
        {
            return this._id;
        }

        public override void SetId(long id)
        {
            Id = id;
        }
    }
}
