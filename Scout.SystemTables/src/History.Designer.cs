namespace Scout.SystemTables
{
    #region Contexts
    
    using System;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    
    /// <summary>
    /// There are no comments for Scout.SystemTables.History in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [EdmEntityTypeAttribute(NamespaceName="SystemTablesModel", Name="History")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class History : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new History object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="historyChangeType">Initial value of the HistoryChangeType property.</param>
        /// <param name="tableId">Initial value of the TableId property.</param>
        /// <param name="objectId">Initial value of the ObjectId property.</param>
        /// <param name="date">Initial value of the Date property.</param>
        /// <param name="changeLog">Initial value of the ChangeLog property.</param>
        /// <param name="changeClientId">Initial value of the ChangeClientId property.</param>
        /// <param name="uniqueId">Initial value of the UniqueId property.</param>
        /// <param name="userHash">Initial value of the UserHash property.</param>
        public static History CreateHistory(global::System.Int64 id, global::System.Byte historyChangeType, global::System.Byte tableId, global::System.Guid objectId, global::System.DateTime date, global::System.String changeLog, global::System.Int32 changeClientId, global::System.Guid uniqueId, global::System.Int64 userHash)
        {
            History history = new History();
            history.Id = id;
            history.HistoryChangeType = historyChangeType;
            history.TableId = tableId;
            history.ObjectId = objectId;
            history.Date = date;
            history.ChangeLog = changeLog;
            history.ChangeClientId = changeClientId;
            history.UniqueId = uniqueId;
            history.UserHash = userHash;
            return history;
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
        /// There are no comments for Property HistoryChangeType in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Byte HistoryChangeType
        {
            get
            {
                return _HistoryChangeType;
            }
            set
            {
                this.OnHistoryChangeTypeChanging(value);
                this.ReportPropertyChanging("HistoryChangeType");
                this._HistoryChangeType = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("HistoryChangeType");
                this.OnHistoryChangeTypeChanged();
            }
        }
        private global::System.Byte _HistoryChangeType;
        partial void OnHistoryChangeTypeChanging(global::System.Byte value);
        partial void OnHistoryChangeTypeChanged();
    
        /// <summary>
        /// There are no comments for Property TableId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Byte TableId
        {
            get
            {
                return _TableId;
            }
            set
            {
                this.OnTableIdChanging(value);
                this.ReportPropertyChanging("TableId");
                this._TableId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TableId");
                this.OnTableIdChanged();
            }
        }
        private global::System.Byte _TableId;
        partial void OnTableIdChanging(global::System.Byte value);
        partial void OnTableIdChanged();
    
        /// <summary>
        /// There are no comments for Property ObjectId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid ObjectId
        {
            get
            {
                return _ObjectId;
            }
            set
            {
                this.OnObjectIdChanging(value);
                this.ReportPropertyChanging("ObjectId");
                this._ObjectId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ObjectId");
                this.OnObjectIdChanged();
            }
        }
        private global::System.Guid _ObjectId;
        partial void OnObjectIdChanging(global::System.Guid value);
        partial void OnObjectIdChanged();
    
        /// <summary>
        /// There are no comments for Property Date in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                this.OnDateChanging(value);
                this.ReportPropertyChanging("Date");
                this._Date = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Date");
                this.OnDateChanged();
            }
        }
        private global::System.DateTime _Date;
        partial void OnDateChanging(global::System.DateTime value);
        partial void OnDateChanged();
    
        /// <summary>
        /// There are no comments for Property ChangeLog in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ChangeLog
        {
            get
            {
                return _ChangeLog;
            }
            set
            {
                this.OnChangeLogChanging(value);
                this.ReportPropertyChanging("ChangeLog");
                this._ChangeLog = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("ChangeLog");
                this.OnChangeLogChanged();
            }
        }
        private global::System.String _ChangeLog;
        partial void OnChangeLogChanging(global::System.String value);
        partial void OnChangeLogChanged();
    
        /// <summary>
        /// There are no comments for Property ChangeClientId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 ChangeClientId
        {
            get
            {
                return _ChangeClientId;
            }
            set
            {
                this.OnChangeClientIdChanging(value);
                this.ReportPropertyChanging("ChangeClientId");
                this._ChangeClientId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ChangeClientId");
                this.OnChangeClientIdChanged();
            }
        }
        private global::System.Int32 _ChangeClientId;
        partial void OnChangeClientIdChanging(global::System.Int32 value);
        partial void OnChangeClientIdChanged();
    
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
        /// There are no comments for Property UserHash in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 UserHash
        {
            get
            {
                return _UserHash;
            }
            set
            {
                this.OnUserHashChanging(value);
                this.ReportPropertyChanging("UserHash");
                this._UserHash = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("UserHash");
                this.OnUserHashChanged();
            }
        }
        private global::System.Int64 _UserHash;
        partial void OnUserHashChanging(global::System.Int64 value);
        partial void OnUserHashChanged();
    
        #endregion

    
        #region Navigation Properties
        /// <summary>
        /// There are no comments for Tables in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SystemTablesModel", "FK_History_0_0", "Tables")]
        public Tables Tables
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Tables>("SystemTablesModel.FK_History_0_0", "Tables").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Tables>("SystemTablesModel.FK_History_0_0", "Tables").Value = value;
            }
        }
        /// <summary>
        /// There are no comments for Tables in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Tables> TablesReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Tables>("SystemTablesModel.FK_History_0_0", "Tables");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Tables>("SystemTablesModel.FK_History_0_0", "Tables", value);
                }
            }
        }
        /// <summary>
        /// There are no comments for HistoryChangeTypes in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SystemTablesModel", "FK_History_1_0", "HistoryChangeTypes")]
        public HistoryChangeTypes HistoryChangeTypes
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HistoryChangeTypes>("SystemTablesModel.FK_History_1_0", "HistoryChangeTypes").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HistoryChangeTypes>("SystemTablesModel.FK_History_1_0", "HistoryChangeTypes").Value = value;
            }
        }
        /// <summary>
        /// There are no comments for HistoryChangeTypes in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<HistoryChangeTypes> HistoryChangeTypesReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HistoryChangeTypes>("SystemTablesModel.FK_History_1_0", "HistoryChangeTypes");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HistoryChangeTypes>("SystemTablesModel.FK_History_1_0", "HistoryChangeTypes", value);
                }
            }
        }

        #endregion

    }

    #endregion

    
}
