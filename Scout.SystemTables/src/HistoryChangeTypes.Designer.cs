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
    /// There are no comments for Scout.SystemTables.HistoryChangeTypes in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [EdmEntityTypeAttribute(NamespaceName="SystemTablesModel", Name="HistoryChangeTypes")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class HistoryChangeTypes : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new HistoryChangeTypes object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        public static HistoryChangeTypes CreateHistoryChangeTypes(global::System.Byte id, global::System.String name)
        {
            HistoryChangeTypes historyChangeTypes = new HistoryChangeTypes();
            historyChangeTypes.Id = id;
            historyChangeTypes.Name = name;
            return historyChangeTypes;
        }
        #endregion
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Byte Id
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
        private global::System.Byte _Id;
        partial void OnIdChanging(global::System.Byte value);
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

        #endregion

    
        #region Navigation Properties
        /// <summary>
        /// There are no comments for History in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SystemTablesModel", "FK_History_1_0", "History")]
        public EntityCollection<History> History
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<History>("SystemTablesModel.FK_History_1_0", "History");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<History>("SystemTablesModel.FK_History_1_0", "History", value);
                }
            }
        }

        #endregion

    }

    #endregion

    
}
