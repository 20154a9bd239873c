/*
 * Entity Framework entity for one message row: a long key, a date, a byte type id, required note
 * and text, the Guid of the object it belongs to and its own UniqueId. It also has a navigation
 * member to its MessageTypes row through the FK_Messages_0_0 relationship. The scalar setters
 * notify the change tracker as the other entities do, while the navigation members keep no field
 * and go to the RelationshipManager on every call.
 */
namespace Scout.SystemTables
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// A message of a waybill, task or fact point, whose UniqueId is in ObjectId.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName="SystemTablesModel", Name="Messages")]
    [DataContractAttribute(IsReference=true)]
    public class Messages : EntityObject
    {
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only the key setter skips an equal value; the tracker refuses a different key on
                // a tracked message.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                ReportPropertyChanging("Date");
                // Date is a non-nullable DateTime and stays DateTime.MinValue if it is never set.
                _Date = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Date");
            }
        }
        private global::System.DateTime _Date;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte TypeId
        {
            get
            {
                return _TypeId;
            }
            set
            {
                ReportPropertyChanging("TypeId");
                // TypeId is reported on every assignment, just like the other non-key scalars.
                _TypeId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TypeId");
            }
        }
        private byte _TypeId;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Note
        {
            get
            {
                return _Note;
            }
            set
            {
                ReportPropertyChanging("Note");
                // Note must not be null (false makes SetValidValue throw), but an empty string is
                // accepted.
                _Note = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Note");
            }
        }
        private string _Note;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                ReportPropertyChanging("Text");
                // Text follows the same rule as Note: null throws, while an empty string passes.
                _Text = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Text");
            }
        }
        private string _Text;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid ObjectId
        {
            get
            {
                return _ObjectId;
            }
            set
            {
                ReportPropertyChanging("ObjectId");
                // ObjectId is a plain Guid column with no navigation member attached to it in this
                // class.
                _ObjectId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ObjectId");
            }
        }
        private global::System.Guid _ObjectId;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid UniqueId
        {
            get
            {
                return _UniqueId;
            }
            set
            {
                ReportPropertyChanging("UniqueId");
                _UniqueId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UniqueId");
            }
        }
        private global::System.Guid _UniqueId;
        /// <summary>
        /// XmlIgnore and SoapIgnore leave the navigation out of XML and SOAP serialization, while
        /// DataMember keeps it for the data-contract serializer; IsReference=true on the class
        /// keeps shared objects shared there.
        /// </summary>
        [EdmRelationshipNavigationProperty("SystemTablesModel", "FK_Messages_0_0", "MessageTypes")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        public MessageTypes MessageTypes
        {
            get
            {
                // Each call looks up the reference by relationship and role name; Value is null
                // when the related row is not loaded or not set.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<MessageTypes>("SystemTablesModel.FK_Messages_0_0", "MessageTypes").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<MessageTypes>("SystemTablesModel.FK_Messages_0_0", "MessageTypes").Value = value;
            }
        }
        /// <summary>
        /// BrowsableAttribute(false) keeps the reference object out of property grids and
        /// designers, leaving the MessageTypes member as the visible one.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<MessageTypes> MessageTypesReference
        {
            get
            {
                // The returned EntityReference gives access to loading and to the related key,
                // beyond what Value exposes.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<MessageTypes>("SystemTablesModel.FK_Messages_0_0", "MessageTypes");
            }
            set
            {
                // A null value is ignored and leaves the current reference in place; a non-null
                // one is attached through InitializeRelatedReference, which is the path
                // data-contract deserialization takes through this setter.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<MessageTypes>("SystemTablesModel.FK_Messages_0_0", "MessageTypes", value);
                }
            }
        }
    }
}
