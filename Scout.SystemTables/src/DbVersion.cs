/*
 * Entity Framework entity for the DbVersion row of SystemTablesModel: a long key, four nullable
 * version numbers and a description. Each setter notifies the change tracker before and after
 * storing the value, so edits made through the properties are picked up when changes are saved.
 */
namespace Scout.SystemTables
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// The version of the file's schema: one row, read by RepositoryFactory.GetDatabaseVersion.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName="SystemTablesModel", Name="DbVersion")]
    [DataContractAttribute(IsReference=true)]
    public class DbVersion : EntityObject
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
                // As the key, Id reports a change only when the value actually differs, so
                // assigning the same Id again does nothing; the tracker refuses a new key on an
                // entity it already tracks.
                if (_Id != value)
                {
                    // Changing is reported before the field is set and Changed after, so the
                    // tracker can capture the old value in between.
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> Major
        {
            get
            {
                return _Major;
            }
            set
            {
                // Unlike the key, this setter reports even an equal value, so any assignment marks
                // Major as modified.
                ReportPropertyChanging("Major");
                // Null is a valid value here, in keeping with IsNullable=true on the attribute.
                _Major = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Major");
            }
        }
        private global::System.Nullable<int> _Major;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> Minor
        {
            get
            {
                return _Minor;
            }
            set
            {
                ReportPropertyChanging("Minor");
                _Minor = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Minor");
            }
        }
        private global::System.Nullable<int> _Minor;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> Build
        {
            get
            {
                return _Build;
            }
            set
            {
                ReportPropertyChanging("Build");
                _Build = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Build");
            }
        }
        private global::System.Nullable<int> _Build;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> Revision
        {
            get
            {
                return _Revision;
            }
            set
            {
                ReportPropertyChanging("Revision");
                _Revision = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Revision");
            }
        }
        private global::System.Nullable<int> _Revision;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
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
                // The true argument lets Description be null; the string members that pass false
                // throw a ConstraintException for null instead.
                _Description = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
            }
        }
        private string _Description;
    }
}
