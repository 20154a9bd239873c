/*
 * A named group of geo zones with its own colour and zoom level, plus visibility and
 * address-search settings. These settings are stored as shorts and exposed as three-state nullable
 * bools.
 */
using System;
using System.Collections.Generic;
using Scout.SystemTables.BusinessObjects;

namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class GeoZoneGroup : ICloneable
    {
        #region Properties

        public int Id { get; set; }
        public int IdOnServer { get; set; }
        public string Name { get; set; }
        public int ZoomLevel { get; set; }

        public IList<GeoZone> GeoZones { get; set; }

        public int ArgbColor { get; set; }

        public System.Windows.Media.Color Color
        {
            get
            {
                // Only the ARGB value of Transparent, which has alpha 0 with white RGB, is
                // replaced by LightGreen. An ArgbColor of 0 stays transparent black.
                System.Drawing.Color retValue = System.Drawing.Color.FromArgb(ArgbColor);
                if (retValue.ToArgb() == System.Drawing.Color.Transparent.ToArgb())
                    retValue = System.Drawing.Color.LightGreen;

                return System.Windows.Media.Color.FromArgb(retValue.A, retValue.R, retValue.G, retValue.B);
            }
            set
            {
                System.Drawing.Color newColor = System.Drawing.Color.FromArgb(value.A, value.R, value.G, value.B);
                ArgbColor = newColor.ToArgb();
            }
        }

        public short Visible { get; set; }

        public bool? IsVisible
        {
            get
            {
                // Visible 2 means null (not set), 1 means true, and every other value, including 0
                // and negatives, reads as false.
                switch (Visible)
                {
                    case 2: return null;
                    case 1: return true;
                }
                return false;
            }
            set
            {
                // Null is stored as 2, so a null round trip keeps its meaning.
                if (value != null)
                    Visible = (bool) value ? (short)1 : (short)0;
                else
                    Visible = 2;
            }
        }

        public short AddressSearch { get; set; }

        public bool? IsAddressSearch
        {
            get
            {
                // AddressSearch uses the same three states: 2 is null, 1 is true, and anything
                // else is false.
                switch (AddressSearch)
                {
                    case 2:
                        return null;
                    case 1:
                        return true;
                }
                return false;
            }
            set
            {
                if (value != null)
                    AddressSearch = (bool) value ? (short)1 : (short)0;
                else
                    AddressSearch = 2;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// New groups start with an empty zone list, LightGreen colour, and both flags set to true
        /// (stored as 1).
        /// </summary>
        public GeoZoneGroup()
        {
            GeoZones = new List<GeoZone>();
            ArgbColor = System.Drawing.Color.LightGreen.ToArgb();
            IsVisible = true;
            IsAddressSearch = true;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Shallow copy: the clone shares the GeoZones list.
            return MemberwiseClone();
        }
        #endregion
    }
}
