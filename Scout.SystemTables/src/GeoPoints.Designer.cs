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
    /// There are no comments for Scout.SystemTables.GeoPoints in the schema.
    /// </summary>
    /// <KeyProperties>
    /// id
    /// </KeyProperties>
    [EdmEntityTypeAttribute(NamespaceName="SystemTablesModel", Name="GeoPoints")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class GeoPoints : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new GeoPoints object.
        /// </summary>
        /// <param name="id">Initial value of the id property.</param>
        /// <param name="geoZoneId">Initial value of the GeoZoneId property.</param>
        /// <param name="lat">Initial value of the Lat property.</param>
        /// <param name="lon">Initial value of the Lon property.</param>
        /// <param name="isDeleted">Initial value of the IsDeleted property.</param>
        /// <param name="isChanged">Initial value of the IsChanged property.</param>
        /// <param name="uniqueId">Initial value of the UniqueId property.</param>
        /// <param name="position">Initial value of the Position property.</param>
        public static GeoPoints CreateGeoPoints(global::System.Int64 id, global::System.Guid geoZoneId, global::System.Double lat, global::System.Double lon, global::System.Boolean isDeleted, global::System.Boolean isChanged, global::System.Guid uniqueId, global::System.Int64 position)
        {
            GeoPoints geoPoints = new GeoPoints();
            geoPoints.id = id;
            geoPoints.GeoZoneId = geoZoneId;
            geoPoints.Lat = lat;
            geoPoints.Lon = lon;
            geoPoints.IsDeleted = isDeleted;
            geoPoints.IsChanged = isChanged;
            geoPoints.UniqueId = uniqueId;
            geoPoints.Position = position;
            return geoPoints;
        }
        #endregion
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    this.Onid_Changing(value);
                    this.ReportPropertyChanging("id");
                    _id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("id");
                    this.Onid_Changed();
                }
            }
        }
        private global::System.Int64 _id;
        partial void Onid_Changing(global::System.Int64 value);
        partial void Onid_Changed();
    
        /// <summary>
        /// There are no comments for Property GeoZoneId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid GeoZoneId
        {
            get
            {
                return _GeoZoneId;
            }
            set
            {
                this.OnGeoZoneIdChanging(value);
                this.ReportPropertyChanging("GeoZoneId");
                this._GeoZoneId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("GeoZoneId");
                this.OnGeoZoneIdChanged();
            }
        }
        private global::System.Guid _GeoZoneId;
        partial void OnGeoZoneIdChanging(global::System.Guid value);
        partial void OnGeoZoneIdChanged();
    
        /// <summary>
        /// There are no comments for Property Lat in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double Lat
        {
            get
            {
                return _Lat;
            }
            set
            {
                this.OnLatChanging(value);
                this.ReportPropertyChanging("Lat");
                this._Lat = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Lat");
                this.OnLatChanged();
            }
        }
        private global::System.Double _Lat;
        partial void OnLatChanging(global::System.Double value);
        partial void OnLatChanged();
    
        /// <summary>
        /// There are no comments for Property Lon in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double Lon
        {
            get
            {
                return _Lon;
            }
            set
            {
                this.OnLonChanging(value);
                this.ReportPropertyChanging("Lon");
                this._Lon = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Lon");
                this.OnLonChanged();
            }
        }
        private global::System.Double _Lon;
        partial void OnLonChanging(global::System.Double value);
        partial void OnLonChanged();
    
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
        /// There are no comments for Property IsChanged in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsChanged
        {
            get
            {
                return _IsChanged;
            }
            set
            {
                this.OnIsChangedChanging(value);
                this.ReportPropertyChanging("IsChanged");
                this._IsChanged = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IsChanged");
                this.OnIsChangedChanged();
            }
        }
        private global::System.Boolean _IsChanged;
        partial void OnIsChangedChanging(global::System.Boolean value);
        partial void OnIsChangedChanged();
    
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
        /// There are no comments for Property Position in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Position
        {
            get
            {
                return _Position;
            }
            set
            {
                this.OnPositionChanging(value);
                this.ReportPropertyChanging("Position");
                this._Position = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Position");
                this.OnPositionChanged();
            }
        }
        private global::System.Int64 _Position;
        partial void OnPositionChanging(global::System.Int64 value);
        partial void OnPositionChanged();

        #endregion

    
    }

    #endregion

    
}
