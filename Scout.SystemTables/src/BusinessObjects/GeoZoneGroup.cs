/*
 * Groups geozones under shared display settings: name, zoom level, colour, and visibility and
 * address-search flags. The flags are stored as shorts 0, 1 or 2 and read through nullable
 * booleans, where 2 stands for null. The member zones are held in GeoZones, which is excluded from
 * XML. Equality compares the stored values and treats the zone list by reference.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Scout.SystemTables.BusinessObjects
{
    public class GeoZoneGroup : BusinessObject
    {
        #region Equals and Hash

        /// <summary>
        /// GeoZones goes through the static object.Equals, so with the List the constructor
        /// creates, two groups match only when they share the same list instance or both hold null;
        /// the zones inside are not compared.
        /// </summary>
        protected bool Equals(GeoZoneGroup other)
        {
            return Id == other.Id 
                && string.Equals(Name, other.Name) 
                && ZoomLevel == other.ZoomLevel
                && IsVisible == other.IsVisible 
                && AddressSearch == other.AddressSearch 
                && ArgbColor == other.ArgbColor 
                && GroupId == other.GroupId
                && Equals(GeoZones, other.GeoZones);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((GeoZoneGroup)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = Id.GetHashCode();
                hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ ZoomLevel;
                hashCode = (hashCode*397) ^ IsVisible.GetHashCode();
                hashCode = (hashCode*397) ^ AddressSearch.GetHashCode();
                hashCode = (hashCode*397) ^ ArgbColor;
                hashCode = (hashCode*397) ^ GroupId.GetHashCode();
                // Uses the list's own hash, which for a List depends on the instance and not on
                // its contents, in line with Equals.
                hashCode = (hashCode*397) ^ (GeoZones != null ? GeoZones.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(GeoZoneGroup left, GeoZoneGroup right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(GeoZoneGroup left, GeoZoneGroup right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Properties

        public long Id { get; set; }
        public string Name { get; set; }
        public int ZoomLevel { get; set; }

        public short IsVisible { get; set; }
        
        /// <summary>
        /// Reads 2 as null, 1 as true, and every other value, negatives included, as false. The
        /// setter writes back 2, 1 or 0, so null survives a round trip through IsVisible.
        /// </summary>
        public bool? Visible
        {
            get
            {
                switch (IsVisible)
                {
                    case 2:
                        return null;
                    case 1:
                        return true;
                    default:
                        return false;
                }
            }
            set
            {
                if (value == null)
                    IsVisible = 2;
                else if (value == true)
                    IsVisible = 1;
                else
                    IsVisible = 0;
            }
        }
        
        public short AddressSearch { get; set; }
        /// <summary>
        /// Same three-way mapping as Visible; the constructor leaves AddressSearch at 0, so a new
        /// group reads false, not null.
        /// </summary>
        public bool? IsAddressSearch
        {
            get
            {

                switch (AddressSearch)
                {
                    case 2:
                        return null;
                    case 1:
                        return true;
                    default:
                        return false;
                }

            }
            set
            {
                if (value == null)
                    AddressSearch = 2;
                else if (value == true)
                    AddressSearch = 1;
                else
                    AddressSearch = 0;
            }
        }
        
        public int ArgbColor { get; set; }
        
        public System.Windows.Media.Color Color
        {
            get
            {
                // Falls back to LightGreen only when the stored value equals the ARGB of
                // Color.Transparent, which is alpha 0 with white. The check compares ToArgb values
                // because Color equality also looks at whether a colour is named. A stored 0 is a
                // different value and shows as transparent black.
                var dColor = System.Drawing.Color.FromArgb(ArgbColor);
                if (dColor.ToArgb() == System.Drawing.Color.Transparent.ToArgb())
                {
                    dColor=System.Drawing.Color.LightGreen;
                }
                return System.Windows.Media.Color.FromArgb(dColor.A, dColor.R, dColor.G, dColor.B);
            }
            set
            {
                // Packs the channels into one int with alpha in the top byte, the same encoding
                // GeoZone uses.
                var dColor = System.Drawing.Color.FromArgb(value.A, value.R, value.G, value.B);
                ArgbColor = dColor.ToArgb();    
            }
            
        }

        public long GroupId { get; set; }

        [XmlIgnore]
        public IList<GeoZone> GeoZones { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// A new group is visible, has an empty zone list and gets a fresh UniqueId; AddressSearch
        /// and ArgbColor stay 0.
        /// </summary>
        public GeoZoneGroup()
        {
            Name = string.Empty;
            UniqueId = Guid.NewGuid();
            IsVisible = 1;
            GeoZones = new List<GeoZone>();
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
