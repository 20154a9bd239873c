/*
 * Entity Framework entity for one driver row: a long key, personal and licence details, a deleted
 * flag and a Guid UniqueId. Every setter passes the value through StructuralObject.SetValidValue
 * between the two change-tracker calls. Every string member except Photo passes false there, so
 * assigning null to one throws a ConstraintException, while Photo accepts null. Only the key
 * setter skips equal values; each of the others marks its member modified on any assignment.
 */
namespace Scout.SystemTables
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// A driver; the vehicles assigned to them are in DriverVehicles.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName="SystemTablesModel", Name="Drivers")]
    [DataContractAttribute(IsReference=true)]
    public class Drivers : EntityObject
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
                // Re-setting the current Id is silently skipped; a different Id on a tracked
                // driver is refused by the tracker.
                if (_Id != value)
                {
                    // Notifies the tracker first so it can keep the original Id before the field
                    // is overwritten.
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
                // Name must not be null; an empty string passes, since only null is checked.
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private string _Name;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Sirname
        {
            get
            {
                return _Sirname;
            }
            set
            {
                ReportPropertyChanging("Sirname");
                // Sirname is used as it is spelled; like Name, it rejects null and accepts an
                // empty string.
                _Sirname = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Sirname");
            }
        }
        private string _Sirname;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string FamilyName
        {
            get
            {
                return _FamilyName;
            }
            set
            {
                ReportPropertyChanging("FamilyName");
                // FamilyName is the third required name part and follows the same null rule as
                // Name and Sirname.
                _FamilyName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("FamilyName");
            }
        }
        private string _FamilyName;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime BirthDate
        {
            get
            {
                return _BirthDate;
            }
            set
            {
                ReportPropertyChanging("BirthDate");
                // BirthDate is a non-nullable DateTime, so a driver created without one keeps
                // DateTime.MinValue rather than null.
                _BirthDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BirthDate");
            }
        }
        private global::System.DateTime _BirthDate;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Phone
        {
            get
            {
                return _Phone;
            }
            set
            {
                ReportPropertyChanging("Phone");
                // Phone is required (null throws), while an empty string is accepted, so a driver
                // without a number needs an empty string.
                _Phone = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Phone");
            }
        }
        private string _Phone;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string AddPhone
        {
            get
            {
                return _AddPhone;
            }
            set
            {
                ReportPropertyChanging("AddPhone");
                // AddPhone is also declared non-nullable, so it needs at least an empty string
                // even when there is no second number.
                _AddPhone = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AddPhone");
            }
        }
        private string _AddPhone;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string HomeAddress
        {
            get
            {
                return _HomeAddress;
            }
            set
            {
                ReportPropertyChanging("HomeAddress");
                _HomeAddress = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("HomeAddress");
            }
        }
        private string _HomeAddress;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string PassportData
        {
            get
            {
                return _PassportData;
            }
            set
            {
                ReportPropertyChanging("PassportData");
                // PassportData is held as free text, and nothing here checks its format.
                _PassportData = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("PassportData");
            }
        }
        private string _PassportData;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string DriverLicenseNumber
        {
            get
            {
                return _DriverLicenseNumber;
            }
            set
            {
                ReportPropertyChanging("DriverLicenseNumber");
                // DriverLicenseNumber is stored as a string, so leading zeros and letters are
                // kept.
                _DriverLicenseNumber = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DriverLicenseNumber");
            }
        }
        private string _DriverLicenseNumber;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte DriverClass
        {
            get
            {
                return _DriverClass;
            }
            set
            {
                ReportPropertyChanging("DriverClass");
                // A byte, so DriverClass holds only 0 to 255.
                _DriverClass = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DriverClass");
            }
        }
        private byte _DriverClass;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string CategoryType
        {
            get
            {
                return _CategoryType;
            }
            set
            {
                ReportPropertyChanging("CategoryType");
                _CategoryType = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CategoryType");
            }
        }
        private string _CategoryType;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long Number
        {
            get
            {
                return _Number;
            }
            set
            {
                ReportPropertyChanging("Number");
                // Number is a required long, distinct from the Id key; it is stored as given.
                _Number = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Number");
            }
        }
        private long _Number;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Photo
        {
            get
            {
                return _Photo;
            }
            set
            {
                ReportPropertyChanging("Photo");
                // True here is what lets Photo alone among the strings be null.
                _Photo = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Photo");
            }
        }
        private string _Photo;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Position
        {
            get
            {
                return _Position;
            }
            set
            {
                ReportPropertyChanging("Position");
                // Position, like TeamName below it, rejects null.
                _Position = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Position");
            }
        }
        private string _Position;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string TeamName
        {
            get
            {
                return _TeamName;
            }
            set
            {
                ReportPropertyChanging("TeamName");
                _TeamName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("TeamName");
            }
        }
        private string _TeamName;
    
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
                // Any assignment, even of the current value, marks the flag modified, so it is
                // written on the next save.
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
                // UniqueId is not the entity key, so the tracker lets it change on a tracked row,
                // unlike Id.
                _UniqueId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UniqueId");
            }
        }
        private global::System.Guid _UniqueId;
    }
}
