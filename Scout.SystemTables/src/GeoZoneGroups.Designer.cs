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
    /// There are no comments for Scout.SystemTables.GeoZoneGroups in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [EdmEntityTypeAttribute(NamespaceName="SystemTablesModel", Name="GeoZoneGroups")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class GeoZoneGroups : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new GeoZoneGroups object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="zoomLevel">Initial value of the ZoomLevel property.</param>
        /// <param name="isVisible">Initial value of the IsVisible property.</param>
        /// <param name="addressSearch">Initial value of the AddressSearch property.</param>
        /// <param name="argbColor">Initial value of the ArgbColor property.</param>
        /// <param name="groupId">Initial value of the GroupId property.</param>
        /// <param name="uniqueId">Initial value of the UniqueId property.</param>
        /// <param name="isDeleted">Initial value of the IsDeleted property.</param>
        public static GeoZoneGroups CreateGeoZoneGroups(global::System.Int64 id, global::System.String name, global::System.Int64 zoomLevel, global::System.Int16 isVisible, global::System.Int16 addressSearch, global::System.Int64 argbColor, global::System.Int64 groupId, global::System.Guid uniqueId, global::System.Boolean isDeleted)
        {
            GeoZoneGroups geoZoneGroups = new GeoZoneGroups();
            geoZoneGroups.Id = id;
            geoZoneGroups.Name = name;
            geoZoneGroups.ZoomLevel = zoomLevel;
            geoZoneGroups.IsVisible = isVisible;
            geoZoneGroups.AddressSearch = addressSearch;
            geoZoneGroups.ArgbColor = argbColor;
            geoZoneGroups.GroupId = groupId;
            geoZoneGroups.UniqueId = uniqueId;
            geoZoneGroups.IsDeleted = isDeleted;
            return geoZoneGroups;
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

        #endregion

    
    }

    #endregion

    
}
