/*
 * A geo zone entity: its shape code, bounding box, zoom levels, colour, visibility and
 * address-search flags, group and vertex list. Typed wrapper properties convert stored ints and
 * shorts into the enum, bool and WPF Color values; Extentions.CheckPointInZone reads Shape, the
 * bounds and GeoPoints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using Scout.SystemTables.BusinessObjects;

namespace ZalbeNex.Database.DAO.Entities
{
    [Serializable]
    public class GeoZone : ICloneable
    {
        #region Properties

        public int Id { get; set; }
        public int? IdOnServer { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The stored shape value; Shape is a typed view that casts it to and from the enum.
        /// </summary>
        public int ShapeType { get; set; }

        public GeoZoneShapeType Shape
        {
            get { return (GeoZoneShapeType) ShapeType; }
            set { ShapeType = (int) value; }
        }

        public double SouthLat { get; set; }
        public double WestLon { get; set; }
        public double NorthLat { get; set; }
        public double EastLon { get; set; }
        public int ZoomLevel { get; set; }
        public int SignatureZoomLevel { get; set; }

        public int ArgbColor { get; set; }

        public System.Windows.Media.Color Color
        {
            get
            {
                // An ArgbColor of 0 reads back as LightGreen, so zones never show as fully
                // transparent black.
                System.Drawing.Color retValue = System.Drawing.Color.FromArgb(ArgbColor);
                if (retValue == System.Drawing.Color.FromArgb(0, 0, 0, 0))
                    retValue = System.Drawing.Color.LightGreen;

                return System.Windows.Media.Color.FromArgb(retValue.A, retValue.R, retValue.G, retValue.B);
            }
            set
            {
                // Stores the WPF colour as one packed ARGB int with alpha, red, green and blue
                // kept.
                System.Drawing.Color newColor = System.Drawing.Color.FromArgb(value.A, value.R, value.G, value.B);
                ArgbColor = newColor.ToArgb();
            }
        }

        public short Visible { get; set; }

        public bool IsVisible
        {
            // Any positive Visible reads as true; zero or a negative value reads as false.
            get { return Visible > 0; }
            set { Visible = value ? (short)1 : (short)0; }
        }

        public short AddressSearch { get; set; }

        public bool IsAddressSearch
        {
            get { return AddressSearch > 0; }
            set { AddressSearch = value ? (short)1 : (short)0; }
        }

        public GeoZoneGroup Group { get; set; }
        
        public IList<GeoPoint> GeoPoints { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// New zones start with an empty vertex list, LightGreen colour, and visibility and address
        /// search switched on.
        /// </summary>
        public GeoZone()
        {
            GeoPoints = new List<GeoPoint>();
            ArgbColor = System.Drawing.Color.LightGreen.ToArgb();
            IsVisible = true;
            IsAddressSearch = true;
        }

        #endregion

        /// <summary>
        /// Not written by XmlSerializer, so it is lost in an XML round trip.
        /// </summary>
        [XmlIgnore] public SizeF SignatureSize { get; set; }
        public int GroupId { get; set; }
        public int Width { get; set; }

        #region ICloneable Members

        public virtual object Clone()
        {
            // Shallow copy: the clone shares the GeoPoints list and the Group object.
            return MemberwiseClone();
        }
        #endregion
    }
}
