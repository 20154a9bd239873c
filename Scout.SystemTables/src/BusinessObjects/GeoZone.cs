/*
 * Describes a map zone: its bounding latitudes and longitudes, display settings, colour, group
 * link and the ordered GeoPoints that form its shape. Several values are stored in raw numeric
 * form and read through typed wrappers: ShapeType as the Shape enum, the short flags IsVisible and
 * AddressSearch as booleans, and ArgbColor as a WPF Color. The group and point references are
 * excluded from XML, so BeforeSerializate must run before serializing to copy the group's UniqueId
 * into GeoZoneGroupId. Equality and hashing cover the stored values and the points in order, but
 * not the group reference or UniqueId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Scout.SystemTables.Enums;

namespace Scout.SystemTables.BusinessObjects
{
    [Serializable]
    public class GeoZone : BusinessObject
    {
        #region Equals and Hash

        protected bool Equals(GeoZone other)
        {
            // Compares stored numbers and text, including the group's Id but not the group object,
            // and compares the points in order through GeoPointsEquals; the wrapper properties add
            // nothing because they read the same stored values.
            return Id == other.Id 
                && SouthLat.Equals(other.SouthLat) 
                && WestLon.Equals(other.WestLon)
                && NorthLat.Equals(other.NorthLat) 
                && EastLon.Equals(other.EastLon) 
                && string.Equals(Name, other.Name) 
                && ShapeType == other.ShapeType
                && ZoomLevel == other.ZoomLevel 
                && SignatureZoomLevel == other.SignatureZoomLevel
                && SignatureSize.Equals(other.SignatureSize)
                && IsVisible == other.IsVisible 
                && AddressSearch == other.AddressSearch 
                && ArgbColor == other.ArgbColor
                && string.Equals(Comments, other.Comments) 
                && Width == other.Width
                && GeoZoneGroupId.Equals(other.GeoZoneGroupId)
                && GroupId == other.GroupId
                && GeoPointsEquals(GeoPoints, other.GeoPoints);
        }

        /// <summary>
        /// Compares the point lists position by position, so the same points in a different order
        /// make the zones unequal. Both lists must be non-null, because Count is read on each.
        /// </summary>
        private bool GeoPointsEquals(IList<GeoPoint> geoPoints, IList<GeoPoint> bGeoPoints)
        {
            if (geoPoints.Count != bGeoPoints.Count)
                return false;
            for (int i = 0; i < geoPoints.Count; i++)
            {
                if (!geoPoints[i].Equals(bGeoPoints[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Starts from the point count and folds in each point's hash in order. A null list gives
        /// 0, and so does an empty one, because the count 0 hashes to 0.
        /// </summary>
        private int GeoPointsHashCode(IList<GeoPoint> geoPoints)
        {
            if (geoPoints == null)
            {
                return 0;
            }
            int shash = geoPoints.Count.GetHashCode();
            foreach (var geoPoint in geoPoints)
            {
                shash = (shash * 397) ^ geoPoint.GetHashCode();        
            }
            return shash;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((GeoZone) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = Id.GetHashCode();
                hashCode = (hashCode*397) ^ SouthLat.GetHashCode();
                hashCode = (hashCode*397) ^ WestLon.GetHashCode();
                hashCode = (hashCode*397) ^ NorthLat.GetHashCode();
                hashCode = (hashCode*397) ^ EastLon.GetHashCode();
                hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ ShapeType.GetHashCode();
                hashCode = (hashCode*397) ^ ZoomLevel.GetHashCode();
                hashCode = (hashCode*397) ^ SignatureZoomLevel.GetHashCode();
                hashCode = (hashCode*397) ^ SignatureSize.GetHashCode();
                hashCode = (hashCode*397) ^ IsVisible.GetHashCode();
                hashCode = (hashCode*397) ^ AddressSearch.GetHashCode();
                hashCode = (hashCode*397) ^ ArgbColor;
                hashCode = (hashCode*397) ^ (Comments != null ? Comments.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ Width;
                hashCode = (hashCode*397) ^ GeoZoneGroupId.GetHashCode();
                hashCode = (hashCode*397) ^ GroupId.GetHashCode();
                hashCode = (hashCode*397) ^ GeoPointsHashCode(GeoPoints);
                return hashCode;
            }
        }

        public static bool operator ==(GeoZone left, GeoZone right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(GeoZone left, GeoZone right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Starts with empty text, a zero bounding box, visible flag 1 and an empty point list.
        /// AddressSearch, ShapeType and ArgbColor stay 0, so Color reads as LightGreen until it is
        /// set.
        /// </summary>
        public GeoZone()
        {
            Name = string.Empty;
            Comments = string.Empty;
            SouthLat = 0;
            WestLon = 0;
            NorthLat = 0;
            EastLon = 0;
            UniqueId = Guid.NewGuid();
            IsVisible = 1;

            GeoPoints = new List<GeoPoint>();
        }

        #endregion

        #region Properties

        public long Id { get; set; }
        public double SouthLat { get; set; }
        public double WestLon { get; set; }
        public double NorthLat { get; set; }
        public double EastLon { get; set; }
        public string Name { get; set; }
        public byte ShapeType { get; set; }

        /// <summary>
        /// Casts without a range check, so a stored byte with no matching enum member still
        /// round-trips as its number.
        /// </summary>
        public GeoZoneShapeType Shape
        {
            get
            {
                return (GeoZoneShapeType)ShapeType;
            }
            set
            {
                ShapeType = (byte)value;
            }
        }


        public long ZoomLevel { get; set; }
        public long SignatureZoomLevel { get; set; }

        /// <summary>
        /// Not written to XML, so the signature size is kept only in memory.
        /// </summary>
        [XmlIgnore]
        public System.Drawing.SizeF SignatureSize { get; set; }
        public short IsVisible { get; set; }

        /// <summary>
        /// Any positive value reads as visible; the setter writes only 1 or 0.
        /// </summary>
        public bool Visible
        {
            get { return IsVisible > 0; }
            set { IsVisible = (value) ? (short)1 : (short)0; } 
        }
        public short AddressSearch { get; set; }

        public bool IsAddressSearch
        {
            get
            {
                return AddressSearch > 0;
            }
            set
            {
                AddressSearch = (value) ? (short)1 : (short)0;    
            }
        }
        public int ArgbColor { get; set; }
        
        public System.Windows.Media.Color Color
        {
            get
            {
                // An unset colour (ARGB 0, fully transparent black) is shown as LightGreen instead
                // of invisible. Any other value converts channel by channel: a stored -16744448
                // (0xFF008000) gives A=255, R=0, G=128, B=0.
                var dColor = System.Drawing.Color.FromArgb(ArgbColor);
                if (dColor == System.Drawing.Color.FromArgb(0,0,0,0))
                {
                    dColor = System.Drawing.Color.LightGreen;
                }
                return System.Windows.Media.Color.FromArgb(dColor.A, dColor.R, dColor.G, dColor.B);
            }
            set
            {
                // Packs alpha into the top byte, so an opaque colour is stored as a negative int:
                // A=255, R=0, G=128, B=0 becomes -16744448.
                var dColor = System.Drawing.Color.FromArgb(value.A, value.R, value.G, value.B);
                ArgbColor = dColor.ToArgb();    
            }
            
        }

        public string Comments { get; set; }
        public int Width { get; set; }
 
        /// <summary>
        /// Not written to XML; GeoZoneGroupId takes its place once BeforeSerializate has run.
        /// </summary>
        [XmlIgnore]
        public GeoZoneGroup GeoZoneGroup { get; set; }

        public Guid GeoZoneGroupId { get; set; }

        public long GroupId { get; set; }

        [XmlIgnore]
        public IList<GeoPoint> GeoPoints { get; set; }

        /// <summary>
        /// Copies the group's UniqueId into GeoZoneGroupId, or Guid.Empty when there is no group.
        /// Assigning GeoZoneGroup does not update the Id, so this must be called before
        /// serializing.
        /// </summary>
        public void BeforeSerializate()
        {
            GeoZoneGroupId = GeoZoneGroup == null ? Guid.Empty : GeoZoneGroup.UniqueId;
        }

        #endregion

        #region Methods

        public override long GetId()
        {
            return Id;
        }

        public override void SetId(long id)
        {
            Id = id;
        }
        
        #endregion
    }
}
