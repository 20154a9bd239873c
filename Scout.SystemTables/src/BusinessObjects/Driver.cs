/*
 * Holds a driver's personal, contact and licence record as a change-notifying business object.
 * Every property setter stores its field and then raises OnPropertyChanged with the property's
 * name, so bound views see each edit, including the assignments the constructor makes. Equality
 * and hashing cover the scalar fields only and leave out the vehicle lists and UniqueId. Vehicles
 * is excluded from XML, so FillVehivleGuids copies the vehicles' UniqueIds into VehicleGuids, the
 * list that serialization carries; it must run once the vehicle list is final. Clone builds a
 * separate Driver that shares the same Vehicle objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Scout.SystemTables.BusinessObjects
{
    public class Driver : BusinessObject
    {
        #region Fields

        private long _id;
        private string _name;
        private string _sirname;
        private string _familyName;
        private DateTime _birthDate;
        private string _phone;
        private string _addPhone;
        private string _passportData;
        private string _homeAddress;
        private string _position;
        private string _teamName;
        private long _number;
        private string _driverLicenseNumber;
        private string _categoryType;
        private byte _driverClass;
        private string _photo;
        private bool _isDeleted;

        /// <summary>
        /// Vehicle objects assigned to the driver; only FillVehivleGuids brings _vehicleGuids in
        /// line with this list.
        /// </summary>
        private List<Vehicle> _vehicles;

        /// <summary>
        /// Serializable snapshot of the vehicles' UniqueIds; it stays null until FillVehivleGuids
        /// runs or the setter is called, because the constructor does not set it.
        /// </summary>
        private List<Guid> _vehicleGuids;

        #endregion

        #region Equals and Hash

        /// <summary>
        /// Compares every scalar field, with strings compared ordinally: two nulls are equal, but
        /// null does not equal an empty string. Vehicles, VehicleGuids and UniqueId take no part,
        /// so a clone with a new UniqueId still compares equal.
        /// </summary>
        protected bool Equals(Driver other)
        {
            return _id == other._id &&
                   string.Equals(_name, other._name) && 
                   string.Equals(_sirname, other._sirname) &&
                   string.Equals(_familyName, other._familyName) && 
                   _birthDate.Equals(other._birthDate) &&
                   string.Equals(_phone, other._phone) && 
                   string.Equals(_addPhone, other._addPhone) &&
                   string.Equals(_passportData, other._passportData) && 
                   string.Equals(_homeAddress, other._homeAddress) &&
                   string.Equals(_position, other._position) && 
                   string.Equals(_teamName, other._teamName) &&
                   _number == other._number && 
                   string.Equals(_driverLicenseNumber, other._driverLicenseNumber) &&
                   string.Equals(_categoryType, other._categoryType) &&
                   _driverClass == other._driverClass &&
                   string.Equals(_photo, other._photo) &&
                   _isDeleted.Equals(other._isDeleted);
        }

        /// <summary>
        /// Requires the exact same runtime type, so a Driver never equals an instance of a derived
        /// class, and then defers to the field comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((Driver)obj);
        }

        /// <summary>
        /// Folds the fields Equals uses, in the same order, by multiplying by 397 and XORing each
        /// field's hash, with 0 for a null string, so equal drivers hash alike. The hash changes
        /// whenever a field changes, so a Driver must not be edited while it is a dictionary key or
        /// a set member.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = _id.GetHashCode();
            hashCode = (hashCode * 397) ^ (_name != null ? _name.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (_sirname != null ? _sirname.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (_familyName != null ? _familyName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ _birthDate.GetHashCode();
            hashCode = (hashCode * 397) ^ (_phone != null ? _phone.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (_addPhone != null ? _addPhone.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (_passportData != null ? _passportData.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (_homeAddress != null ? _homeAddress.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (_position != null ? _position.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (_teamName != null ? _teamName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ _number.GetHashCode();
            hashCode = (hashCode * 397) ^ (_driverLicenseNumber != null ? _driverLicenseNumber.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (_categoryType != null ? _categoryType.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ _driverClass.GetHashCode();
            hashCode = (hashCode * 397) ^ (_photo != null ? _photo.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ _isDeleted.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Goes through the static object.Equals, which gives true for two nulls and false for one
        /// null before calling the override, so comparing against null does not throw.
        /// </summary>
        public static bool operator ==(Driver left, Driver right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Driver left, Driver right)
        {
            return !Equals(left, right);
        }
        
        #endregion

        #region Constructors

        /// <summary>
        /// Every string field except Photo starts empty, so Photo stays null, and BirthDate keeps
        /// DateTime's default. Each assignment goes through a setter and so raises a change
        /// notification. Each instance draws its own new UniqueId.
        /// </summary>
        public Driver()
        {
            AddPhone = string.Empty;
            Name = string.Empty;
            Sirname = string.Empty;
            FamilyName = string.Empty;
            HomeAddress = string.Empty;
            DriverLicenseNumber = string.Empty;
            PassportData = string.Empty;
            Phone = string.Empty;
            Position = string.Empty;
            TeamName = string.Empty;
            CategoryType = string.Empty;

            Vehicles = new List<Vehicle>();

            UniqueId = Guid.NewGuid();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Идентификатор
        /// </summary>
        public long Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Built on each read from the family name, the name and the sirname, joined by single
        /// spaces: "A", "B" and "C" give "A B C". Empty parts leave extra spaces, so a new Driver
        /// yields two spaces. No notification is raised for FullName when one of its parts changes.
        /// </summary>
        public string FullName
        {
            get { return FamilyName + " " + Name + " " + Sirname; }
        }

        /// <summary>
        /// Имя
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Отчество
        /// </summary>
        public string Sirname
        {
            get { return _sirname; }
            set
            {
                _sirname = value;
                OnPropertyChanged("Sirname");
            }
        }

        /// <summary>
        /// Фамилия
        /// </summary>
        public string FamilyName
        {
            get { return _familyName; }
            set
            {
                _familyName = value;
                OnPropertyChanged("FamilyName");
            }
        }

        /// <summary>
        /// Дата рождения
        /// </summary>
        public DateTime BirthDate
        {
            get { return _birthDate; }
            set
            {
                _birthDate = value;
                OnPropertyChanged("BirthDate");
            }
        }

        /// <summary>
        /// Телефон
        /// </summary>
        public string Phone
        {
            get { return _phone; }
            set
            {
                _phone = value;
                OnPropertyChanged("Phone");
            }
        }

        /// <summary>
        /// Дополнительный телефон
        /// </summary>
        public string AddPhone
        {
            get { return _addPhone; }
            set
            {
                _addPhone = value;
                OnPropertyChanged("AddPhone");
            }
        }

        /// <summary>
        /// Паспортные данные
        /// </summary>
        public string PassportData
        {
            get { return _passportData; }
            set
            {
                _passportData = value;
                OnPropertyChanged("PassportData");
            }
        }

        /// <summary>
        /// Домашний адрес
        /// </summary>
        public string HomeAddress
        {
            get { return _homeAddress; }
            set
            {
                _homeAddress = value;
                OnPropertyChanged("HomeAddress");
            }
        }

        /// <summary>
        /// Должность
        /// </summary>
        public string Position
        {
            get { return _position; }
            set
            {
                _position = value;
                OnPropertyChanged("Position");
            }
        }

        /// <summary>
        /// Название команды
        /// </summary>
        public string TeamName
        {
            get { return _teamName; }
            set
            {
                _teamName = value;
                OnPropertyChanged("TeamName");
            }
        }

        /// <summary>
        /// Регистрационный номер
        /// </summary>
        public long Number
        {
            get { return _number; }
            set
            {
                _number = value;
                OnPropertyChanged("Number");
            }
        }

        /// <summary>
        /// Номер водительского удостоверения
        /// </summary>
        public string DriverLicenseNumber
        {
            get { return _driverLicenseNumber; }
            set
            {
                _driverLicenseNumber = value;
                OnPropertyChanged("DriverLicenseNumber");
            }
        }
        /// <summary>
        /// Категория водительского удостоверения
        /// </summary>
        public string CategoryType
        {
            get { return _categoryType; }
            set
            {
                _categoryType = value;
                OnPropertyChanged("CategoryType");
            }
        }

        /// <summary>
        /// Редакция водительского удостоверения
        /// </summary>
        public byte DriverClass
        {
            get { return _driverClass; }
            set
            {
                _driverClass = value;
                OnPropertyChanged("DriverClass");
            }
        }

        /// <summary>
        /// Фотокарточка
        /// </summary>
        public string Photo
        {
            get { return _photo; }
            set
            {
                _photo = value;
                OnPropertyChanged("Photo");
            }
        }

        public override bool IsDeleted
        {
            set
            {
                _isDeleted = value;
                OnPropertyChanged("IsDeleted");
            }
            get { return _isDeleted; }
        }

        /// <summary>
        /// Left out of XML output; VehicleGuids carries the link to the vehicles instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        /// <summary>
        /// Автомобили
        /// </summary>
        public List<Vehicle> Vehicles
        {
            set
            {
                _vehicles = value;
                OnPropertyChanged("Vehicles");
            }
            get { return _vehicles; }
        }

        /// <summary>
        /// Replaces VehicleGuids with a new list holding each vehicle's UniqueId in list order, and
        /// raises a change notification. Vehicles must be non-null, because Select throws on a null
        /// source. Later edits to Vehicles show up in VehicleGuids only after this runs again.
        /// </summary>
        public void FillVehivleGuids()
        {
            VehicleGuids = Vehicles.Select(vehicle => vehicle.UniqueId).ToList();
        }

        public List<Guid> VehicleGuids
        {
            set
            {
                _vehicleGuids = value;
                OnPropertyChanged("VehicleGuids");
            }
            get { return _vehicleGuids; }
        }

        #endregion

        #region Methods


        /// <summary>
        /// Lets the base class's generic id accessors reach Id; SetId writes through the property,
        /// so the change notification still fires.
        /// </summary>
        public override long GetId()
        {
            return Id;
        }

        public override void SetId(long id)
        {
            Id = id;
        }

        #region [.Clone.]

        /// <summary>
        /// Copies each scalar property through its setter into a fresh Driver, so the copy gets a
        /// new UniqueId from the constructor instead of the original's. The vehicle list is new but
        /// holds the same Vehicle instances. VehicleGuids is not copied and stays null. Equals
        /// ignores all of these, so the clone still equals the original.
        /// </summary>
        public Driver Clone()
        {
            var newInstance = new Driver
                              {
                                  AddPhone = AddPhone,
                                  BirthDate = BirthDate,
                                  DriverClass = DriverClass,
                                  DriverLicenseNumber = DriverLicenseNumber,
                                  Name = Name,
                                  Sirname = Sirname,
                                  FamilyName = FamilyName,
                                  HomeAddress = HomeAddress,
                                  Id = Id,
                                  IsDeleted = IsDeleted,
                                  Number = Number,
                                  PassportData = PassportData,
                                  Phone = Phone,
                                  Position = Position,
                                  TeamName = TeamName,
                                  Vehicles = new List<Vehicle>(),
                                  CategoryType = CategoryType,
                                  Photo=Photo
                              };
            newInstance.Vehicles.AddRange(Vehicles);

            return newInstance;
        }

        #endregion

        #endregion
    }
}
