/*
 * An Entity Framework entity for one check point of a task. It holds the task's Guid, an optional
 * geozone, an order position, a planned time, two stop-time limits, and four DateTime bounds for
 * early and late arrival. Every setter follows the changing, assign, changed order, so the context
 * records the old value before it is replaced. Rows point at their task through a Guid column, not
 * through a model relationship.
 */
namespace Scout.SystemTables
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// A check point of a task: a geozone to visit in order, with its time windows.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName="SystemTablesModel", Name="TaskCheckPoints")]
    [DataContractAttribute(IsReference=true)]
    public class TaskCheckPoints : EntityObject
    {
        /// <summary>
        /// A long store key, kept apart from the Guid UniqueId below; only this property is the
        /// entity key.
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
                // Only the key setter returns early on an equal value. The other setters report a
                // change even when the same value is assigned again.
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
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> GeoZoneId
        {
            get
            {
                return _GeoZoneId;
            }
            set
            {
                ReportPropertyChanging("GeoZoneId");
                _GeoZoneId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("GeoZoneId");
            }
        }
        private global::System.Nullable<global::System.Guid> _GeoZoneId;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long Position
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
        private long _Position;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime PlanTime
        {
            get
            {
                return _PlanTime;
            }
            set
            {
                ReportPropertyChanging("PlanTime");
                _PlanTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PlanTime");
            }
        }
        private global::System.DateTime _PlanTime;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long MinStopTime
        {
            get
            {
                return _MinStopTime;
            }
            set
            {
                ReportPropertyChanging("MinStopTime");
                _MinStopTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MinStopTime");
            }
        }
        private long _MinStopTime;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long MaxStopTime
        {
            get
            {
                return _MaxStopTime;
            }
            set
            {
                ReportPropertyChanging("MaxStopTime");
                _MaxStopTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MaxStopTime");
            }
        }
        private long _MaxStopTime;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime NormalDelay
        {
            get
            {
                return _NormalDelay;
            }
            set
            {
                ReportPropertyChanging("NormalDelay");
                _NormalDelay = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NormalDelay");
            }
        }
        private global::System.DateTime _NormalDelay;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime MaxDelay
        {
            get
            {
                return _MaxDelay;
            }
            set
            {
                ReportPropertyChanging("MaxDelay");
                _MaxDelay = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MaxDelay");
            }
        }
        private global::System.DateTime _MaxDelay;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime NormalEarlier
        {
            get
            {
                return _NormalEarlier;
            }
            set
            {
                ReportPropertyChanging("NormalEarlier");
                _NormalEarlier = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NormalEarlier");
            }
        }
        private global::System.DateTime _NormalEarlier;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime MaxEarlier
        {
            get
            {
                return _MaxEarlier;
            }
            set
            {
                ReportPropertyChanging("MaxEarlier");
                _MaxEarlier = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MaxEarlier");
            }
        }
        private global::System.DateTime _MaxEarlier;
    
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
