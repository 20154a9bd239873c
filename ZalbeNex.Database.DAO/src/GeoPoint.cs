/*
 * A vertex of a geo zone that tracks whether it has changed. The Id, GeoZone, Lat and Lon setters
 * set a changed flag that stays set until a caller clears IsChanged. Equality and hashing depend
 * only on Id. The point can also write itself to an XML file and read a point back from one.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Scout.SystemTables.BusinessObjects;

namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class GeoPoint : ICloneable, IGeoPoint
    {
        /// <summary>
        /// Backing fields are protected so derived classes can bypass the change tracking in the
        /// setters.
        /// </summary>
        protected int _id;
        protected GeoZone _geozone;
        protected double _lat;
        protected double _lon;

        protected bool _bIsDeleted;
        protected bool _bIsChanged;

        #region Constructors
        public GeoPoint()
        {
        }

        public GeoPoint(int pId, GeoZone pGeoZone, double pLat, double pLon)
        {
            _id = pId;
            _geozone = pGeoZone;
            _lat = pLat;
            _lon = pLon;
        }

        public GeoPoint(int pId, GeoZone pGeoZone)
        {
            _id = pId;
            _geozone = pGeoZone;
        }
        public GeoPoint(int pId)
        {
            _id = pId;
        }
        #endregion

        public int IdOnServer { get; set; }

        #region Properties

        public virtual int Id
        {
            get { return _id; }
            set
            {
                // The flag is OR-ed, so writing the old value back does not clear an earlier
                // change; only IsChanged = false does that.
                _bIsChanged |= !(_id == value);
                _id = value;
            }
        }

        public virtual GeoZone GeoZone
        {
            get { return _geozone; }
            set
            {
                // This compares references, because GeoZone does not define == and so uses
                // reference equality; an equal but separate zone object still counts as a change.
                _bIsChanged |= !(_geozone == value);
                _geozone = value;
            }
        }

        public virtual double Lat
        {
            get { return _lat; }
            set
            {
                _bIsChanged |= !(_lat == value);
                _lat = value;
            }
        }

        public virtual double Lon
        {
            get { return _lon; }
            set
            {
                _bIsChanged |= !(_lon == value);
                _lon = value;
            }
        }

        /// <summary>
        /// IsDeleted, IdOnServer and ZoneId do not touch the changed flag.
        /// </summary>
        public virtual bool IsDeleted
        {
            get { return _bIsDeleted; }
            set { _bIsDeleted = value; }
        }

        public virtual bool IsChanged
        {
            get { return _bIsChanged; }
            set { _bIsChanged = value; }
        }
        #endregion

        public int ZoneId { get; set; }   

        public override bool Equals(object obj)
        {
            // Same reference, so the objects are equal.
            if (this == obj)
                return true;
            GeoPoint toCompare = null;
            try
            {
                // A non-GeoPoint argument throws InvalidCastException, which is caught and turned
                // into false. A null argument casts to null and fails the check below.
                toCompare = (GeoPoint)obj;
            }
            catch (Exception)
            {
                return false;
            }
            if (toCompare != null)
                return _id == toCompare.Id;
            return false;
        }

        public override int GetHashCode()
        {
            // Depends only on _id, to stay consistent with Equals. Example: Id 2 gives 27 * 57 * 2
            // = 3078; Id 0 always hashes to 0.
            int hashCode = 57;
            hashCode = 27 * hashCode * _id.GetHashCode();
            return hashCode;
        }

        public virtual void SerializeToFile(string pXMLFilePath)
        {
            // Uses the runtime type, so a derived instance is written with its own members.
            XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());

            TextWriter writer = new StreamWriter(pXMLFilePath);
            // The using block disposes the writer even if Serialize throws.
            using (writer) {
                xmlSerializer.Serialize(writer, this);
                writer.Close();
            }
        }

        /// <summary>
        /// Returns a new object read from the file and does not fill in this instance. It reads
        /// with this instance's runtime type.
        /// </summary>
        public virtual GeoPoint DeserializeFromFile(string pXMLFilePath)
        {
            GeoPoint tmpResult = null;
            XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());

            TextReader reader = new StreamReader(pXMLFilePath);
            using (reader) {
                tmpResult = (GeoPoint)xmlSerializer.Deserialize(reader);
                reader.Close();
            }

            return tmpResult;
        }

        #region ICloneable Members

        public virtual object Clone()
        {
            // Shallow copy: the clone shares the same GeoZone reference and also copies the
            // changed and deleted flags.
            return MemberwiseClone();
        }
        #endregion
    }
}
