namespace Scout.SystemTables
{
    #region Contexts
    
    using System;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    
    /// <summary>
    /// There are no comments for Scout.SystemTables.GeoZones in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [EdmEntityTypeAttribute(NamespaceName="SystemTablesModel", Name="GeoZones")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class GeoZones : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new GeoZones object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="idZoneGroup">Initial value of the IdZoneGroup property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="shapeType">Initial value of the ShapeType property.</param>
        /// <param name="southLat">Initial value of the SouthLat property.</param>
        /// <param name="westLon">Initial value of the WestLon property.</param>
        /// <param name="northLat">Initial value of the NorthLat property.</param>
        /// <param name="eastLon">Initial value of the EastLon property.</param>
        /// <param name="zoomLevel">Initial value of the ZoomLevel property.</param>
        /// <param name="signatureZoomLevel">Initial value of the SignatureZoomLevel property.</param>
        /// <param name="isVisible">Initial value of the IsVisible property.</param>
        /// <param name="addressSearch">Initial value of the AddressSearch property.</param>
        /// <param name="argbColor">Initial value of the ArgbColor property.</param>
        /// <param name="groupId">Initial value of the GroupId property.</param>
        /// <param name="isDeleted">Initial value of the IsDeleted property.</param>
        /// <param name="comments">Initial value of the Comments property.</param>
        /// <param name="uniqueId">Initial value of the UniqueId property.</param>
        /// <param name="width">Initial value of the Width property.</param>
        public static GeoZones CreateGeoZones(global::System.Int64 id, global::System.Guid idZoneGroup, global::System.String name, global::System.Byte shapeType, global::System.Double southLat, global::System.Double westLon, global::System.Double northLat, global::System.Double eastLon, global::System.Int64 zoomLevel, global::System.Int64 signatureZoomLevel, global::System.Int16 isVisible, global::System.Int16 addressSearch, global::System.Int64 argbColor, global::System.Int64 groupId, global::System.Boolean isDeleted, global::System.String comments, global::System.Guid uniqueId, global::System.Int64 width)
        {
            GeoZones geoZones = new GeoZones();
            geoZones.Id = id;
            geoZones.IdZoneGroup = idZoneGroup;
            geoZones.Name = name;
            geoZones.ShapeType = shapeType;
            geoZones.SouthLat = southLat;
            geoZones.WestLon = westLon;
            geoZones.NorthLat = northLat;
            geoZones.EastLon = eastLon;
            geoZones.ZoomLevel = zoomLevel;
            geoZones.SignatureZoomLevel = signatureZoomLevel;
            geoZones.IsVisible = isVisible;
            geoZones.AddressSearch = addressSearch;
            geoZones.ArgbColor = argbColor;
            geoZones.GroupId = groupId;
            geoZones.IsDeleted = isDeleted;
            geoZones.Comments = comments;
            geoZones.UniqueId = uniqueId;
            geoZones.Width = width;
            return geoZones;
        }
        #endregion
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    this.OnIdChanging(value);
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                    this.OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// There are no comments for Property IdZoneGroup in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid IdZoneGroup
        {
            get
            {
                return _IdZoneGroup;
            }
            set
            {
                this.OnIdZoneGroupChanging(value);
                this.ReportPropertyChanging("IdZoneGroup");
                this._IdZoneGroup = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IdZoneGroup");
                this.OnIdZoneGroupChanged();
            }
        }
        private global::System.Guid _IdZoneGroup;
        partial void OnIdZoneGroupChanging(global::System.Guid value);
        partial void OnIdZoneGroupChanged();
    
        /// <summary>
        /// There are no comments for Property Name in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                this.OnNameChanging(value);
                this.ReportPropertyChanging("Name");
                this._Name = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Name");
                this.OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
    
        /// <summary>
        /// There are no comments for Property ShapeType in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Byte ShapeType
        {
            get
            {
                return _ShapeType;
            }
            set
            {
                this.OnShapeTypeChanging(value);
                this.ReportPropertyChanging("ShapeType");
                this._ShapeType = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ShapeType");
                this.OnShapeTypeChanged();
            }
        }
        private global::System.Byte _ShapeType;
        partial void OnShapeTypeChanging(global::System.Byte value);
        partial void OnShapeTypeChanged();
    
        /// <summary>
        /// There are no comments for Property SouthLat in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double SouthLat
        {
            get
            {
                return _SouthLat;
            }
            set
            {
                this.OnSouthLatChanging(value);
                this.ReportPropertyChanging("SouthLat");
                this._SouthLat = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("SouthLat");
                this.OnSouthLatChanged();
            }
        }
        private global::System.Double _SouthLat;
        partial void OnSouthLatChanging(global::System.Double value);
        partial void OnSouthLatChanged();
    
        /// <summary>
        /// There are no comments for Property WestLon in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double WestLon
        {
            get
            {
                return _WestLon;
            }
            set
            {
                this.OnWestLonChanging(value);
                this.ReportPropertyChanging("WestLon");
                this._WestLon = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("WestLon");
                this.OnWestLonChanged();
            }
        }
        private global::System.Double _WestLon;
        partial void OnWestLonChanging(global::System.Double value);
        partial void OnWestLonChanged();
    
        /// <summary>
        /// There are no comments for Property NorthLat in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double NorthLat
        {
            get
            {
                return _NorthLat;
            }
            set
            {
                this.OnNorthLatChanging(value);
                this.ReportPropertyChanging("NorthLat");
                this._NorthLat = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("NorthLat");
                this.OnNorthLatChanged();
            }
        }
        private global::System.Double _NorthLat;
        partial void OnNorthLatChanging(global::System.Double value);
        partial void OnNorthLatChanged();
    
        /// <summary>
        /// There are no comments for Property EastLon in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double EastLon
        {
            get
            {
                return _EastLon;
            }
            set
            {
                this.OnEastLonChanging(value);
                this.ReportPropertyChanging("EastLon");
                this._EastLon = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("EastLon");
                this.OnEastLonChanged();
            }
        }
        private global::System.Double _EastLon;
        partial void OnEastLonChanging(global::System.Double value);
        partial void OnEastLonChanged();
    
        /// <summary>
        /// There are no comments for Property ZoomLevel in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ZoomLevel
        {
            get
            {
                return _ZoomLevel;
            }
            set
            {
                this.OnZoomLevelChanging(value);
                this.ReportPropertyChanging("ZoomLevel");
                this._ZoomLevel = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ZoomLevel");
                this.OnZoomLevelChanged();
            }
        }
        private global::System.Int64 _ZoomLevel;
        partial void OnZoomLevelChanging(global::System.Int64 value);
        partial void OnZoomLevelChanged();
    
        /// <summary>
        /// There are no comments for Property SignatureZoomLevel in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 SignatureZoomLevel
        {
            get
            {
                return _SignatureZoomLevel;
            }
            set
            {
                this.OnSignatureZoomLevelChanging(value);
                this.ReportPropertyChanging("SignatureZoomLevel");
                this._SignatureZoomLevel = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("SignatureZoomLevel");
                this.OnSignatureZoomLevelChanged();
            }
        }
        private global::System.Int64 _SignatureZoomLevel;
        partial void OnSignatureZoomLevelChanging(global::System.Int64 value);
        partial void OnSignatureZoomLevelChanged();
    
        /// <summary>
        /// There are no comments for Property IsVisible in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 IsVisible
        {
            get
            {
                return _IsVisible;
            }
            set
            {
                this.OnIsVisibleChanging(value);
                this.ReportPropertyChanging("IsVisible");
                this._IsVisible = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IsVisible");
                this.OnIsVisibleChanged();
            }
        }
        private global::System.Int16 _IsVisible;
        partial void OnIsVisibleChanging(global::System.Int16 value);
        partial void OnIsVisibleChanged();
    
        /// <summary>
        /// There are no comments for Property AddressSearch in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 AddressSearch
        {
            get
            {
                return _AddressSearch;
            }
            set
            {
                this.OnAddressSearchChanging(value);
                this.ReportPropertyChanging("AddressSearch");
                this._AddressSearch = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("AddressSearch");
                this.OnAddressSearchChanged();
            }
        }
        private global::System.Int16 _AddressSearch;
        partial void OnAddressSearchChanging(global::System.Int16 value);
        partial void OnAddressSearchChanged();
    
        /// <summary>
        /// There are no comments for Property ArgbColor in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ArgbColor
        {
            get
            {
                return _ArgbColor;
            }
            set
            {
                this.OnArgbColorChanging(value);
                this.ReportPropertyChanging("ArgbColor");
                this._ArgbColor = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ArgbColor");
                this.OnArgbColorChanged();
            }
        }
        private global::System.Int64 _ArgbColor;
        partial void OnArgbColorChanging(global::System.Int64 value);
        partial void OnArgbColorChanged();
    
        /// <summary>
        /// There are no comments for Property GroupId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 GroupId
        {
            get
            {
                return _GroupId;
            }
            set
            {
                this.OnGroupIdChanging(value);
                this.ReportPropertyChanging("GroupId");
                this._GroupId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("GroupId");
                this.OnGroupIdChanged();
            }
        }
        private global::System.Int64 _GroupId;
        partial void OnGroupIdChanging(global::System.Int64 value);
        partial void OnGroupIdChanged();
    
        /// <summary>
        /// There are no comments for Property IsDeleted in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsDeleted
        {
            get
            {
                return _IsDeleted;
            }
            set
            {
                this.OnIsDeletedChanging(value);
                this.ReportPropertyChanging("IsDeleted");
                this._IsDeleted = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IsDeleted");
                this.OnIsDeletedChanged();
            }
        }
        private global::System.Boolean _IsDeleted;
        partial void OnIsDeletedChanging(global::System.Boolean value);
        partial void OnIsDeletedChanged();
    
        /// <summary>
        /// There are no comments for Property Comments in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Comments
        {
            get
            {
                return _Comments;
            }
            set
            {
                this.OnCommentsChanging(value);
                this.ReportPropertyChanging("Comments");
                this._Comments = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Comments");
                this.OnCommentsChanged();
            }
        }
        private global::System.String _Comments;
        partial void OnCommentsChanging(global::System.String value);
        partial void OnCommentsChanged();
    
        /// <summary>
        /// There are no comments for Property UniqueId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid UniqueId
        {
            get
            {
                return _UniqueId;
            }
            set
            {
                this.OnUniqueIdChanging(value);
                this.ReportPropertyChanging("UniqueId");
                this._UniqueId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("UniqueId");
                this.OnUniqueIdChanged();
            }
        }
        private global::System.Guid _UniqueId;
        partial void OnUniqueIdChanging(global::System.Guid value);
        partial void OnUniqueIdChanged();
    
        /// <summary>
        /// There are no comments for Property Width in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Width
        {
            get
            {
                return _Width;
            }
            set
            {
                this.OnWidthChanging(value);
                this.ReportPropertyChanging("Width");
                this._Width = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Width");
                this.OnWidthChanged();
            }
        }
        private global::System.Int64 _Width;
        partial void OnWidthChanging(global::System.Int64 value);
        partial void OnWidthChanged();

        #endregion

    
    }

    #endregion

    
}
