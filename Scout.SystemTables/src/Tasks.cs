/*
 * An Entity Framework entity for a task row. It holds a long store key, a required description,
 * two boolean flags, a byte time-type code and a Guid UniqueId. Check points, control areas and
 * waybill links refer to the task by that Guid rather than by Id. Setters report each change so
 * the owning context can track edits.
 */
namespace Scout.SystemTables
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// A task, whose check points and control areas point at it by its UniqueId.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName="SystemTablesModel", Name="Tasks")]
    [DataContractAttribute(IsReference=true)]
    public class Tasks : EntityObject
    {
        /// <summary>
        /// The long key used by the store; rows elsewhere refer to a task by UniqueId instead, so a
        /// change here does not break those references.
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
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                // With false as the nullability argument, SetValidValue throws if Description is
                // null; any string, including an empty one, is accepted.
                _Description = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Description");
            }
        }
        private string _Description;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsOrder
        {
            get
            {
                return _IsOrder;
            }
            set
            {
                ReportPropertyChanging("IsOrder");
                _IsOrder = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsOrder");
            }
        }
        private bool _IsOrder;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte TimeTypeId
        {
            get
            {
                return _TimeTypeId;
            }
            set
            {
                ReportPropertyChanging("TimeTypeId");
                _TimeTypeId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TimeTypeId");
            }
        }
        private byte _TimeTypeId;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsDeleted
        {
            get
            {
                return _IsDeleted;
            }
            set
            {
                ReportPropertyChanging("IsDeleted");
                _IsDeleted = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsDeleted");
            }
        }
        private bool _IsDeleted;
    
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
