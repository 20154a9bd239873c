/*
 * Entity Framework entity for one functionality row: a long key, a required name, a deleted flag
 * and a Guid UniqueId. Setters pass values through SetValidValue between the change-tracker
 * notifications, as the other system-table entities do.
 */
namespace Scout.SystemTables
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// A vehicle's functionality; a vehicle row points at it by its UniqueId.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName="SystemTablesModel", Name="Functionalities")]
    [DataContractAttribute(IsReference=true)]
    public class Functionalities : EntityObject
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
                // The key setter skips an equal value; the tracker will not accept a new key on a
                // tracked row.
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
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                // False makes a null Name throw a ConstraintException, while an empty string is
                // stored.
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private string _Name;
    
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
                // Reported as modified on every assignment, including setting the same value
                // again.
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
                // A Guid that is not the entity key, so it can be changed on a tracked row; every
                // assignment is reported.
                _UniqueId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UniqueId");
            }
        }
        private global::System.Guid _UniqueId;
    }
}
