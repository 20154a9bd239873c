/*
 * An Entity Framework entity that links one waybill to one task by their Guids and stores the
 * task's state and place within that waybill. Neither Guid is declared as a model relationship, so
 * the context does not follow or check them. Setters report every change so the context tracks
 * edits.
 */
namespace Scout.SystemTables
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Links a waybill to a task, both by UniqueId, with the task's state and place in the waybill.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName="SystemTablesModel", Name="WayBillTasks")]
    [DataContractAttribute(IsReference=true)]
    public class WayBillTasks : EntityObject
    {
        /// <summary>
        /// The store key; the setter raises no notifications when the same value is assigned.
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
        public global::System.Guid WaybillId
        {
            get
            {
                return _WaybillId;
            }
            set
            {
                ReportPropertyChanging("WaybillId");
                _WaybillId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("WaybillId");
            }
        }
        private global::System.Guid _WaybillId;
    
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
        public byte TaskState
        {
            get
            {
                return _TaskState;
            }
            set
            {
                ReportPropertyChanging("TaskState");
                _TaskState = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TaskState");
            }
        }
        private byte _TaskState;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte Position
        {
            get
            {
                return _Position;
            }
            set
            {
                ReportPropertyChanging("Position");
                _Position = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Position");
            }
        }
        private byte _Position;
    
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
