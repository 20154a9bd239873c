/*
 * Entity Framework link row pairing a driver's Guid with a vehicle's Guid; the two together form
 * the entity key.
 */
namespace Scout.SystemTables
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Links a driver to a vehicle, both by UniqueId.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName="SystemTablesModel", Name="DriverVehicles")]
    [DataContractAttribute(IsReference=true)]
    public class DriverVehicles : EntityObject
    {
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid DriverId
        {
            get
            {
                return _DriverId;
            }
            set
            {
                // Both Guids are key parts, so each setter reports only a real change; a new value
                // on a tracked row would change its identity, which the tracker does not allow.
                if (_DriverId != value)
                {
                    ReportPropertyChanging("DriverId");
                    _DriverId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DriverId");
                }
            }
        }
        private global::System.Guid _DriverId;
    
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid VechicleId
        {
            get
            {
                return _VechicleId;
            }
            set
            {
                if (_VechicleId != value)
                {
                    ReportPropertyChanging("VechicleId");
                    _VechicleId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("VechicleId");
                }
            }
        }
        private global::System.Guid _VechicleId;
    }
}
