/*
 * An Entity Framework entity that ties one geozone to a task, with both referenced by Guid. Its
 * long Id is the store key and UniqueId is a separate Guid. Setters report each change to the
 * owning context so that edits are tracked.
 */
namespace Scout.SystemTables
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// A control area of a task: a geozone that the vehicle is watched in.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName="SystemTablesModel", Name="TaskControlAreas")]
    [DataContractAttribute(IsReference=true)]
    public class TaskControlAreas : EntityObject
    {
        /// <summary>
        /// The store key; the setter ignores assignments that do not change it.
        /// </summary>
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
        public global::System.Guid TaskId
        {
            get
            {
                return _TaskId;
            }
            set
            {
                ReportPropertyChanging("TaskId");
                _TaskId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TaskId");
            }
        }
        private global::System.Guid _TaskId;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid GeozoneId
        {
            get
            {
                return _GeozoneId;
            }
            set
            {
                ReportPropertyChanging("GeozoneId");
                _GeozoneId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("GeozoneId");
            }
        }
        private global::System.Guid _GeozoneId;
    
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
    }
}
