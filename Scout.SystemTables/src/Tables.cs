/*
 * An Entity Framework entity for a lookup row made of a byte key and a required name. Its setters
 * report each change so that the owning context tracks edits, and the data-contract attribute
 * keeps shared references intact when the entity is serialized.
 */
namespace Scout.SystemTables
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// The tables that History names, one row per member of BusinessObjects.Table.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName="SystemTablesModel", Name="Tables")]
    [DataContractAttribute(IsReference=true)]
    public class Tables : EntityObject
    {
        /// <summary>
        /// The key is a byte, so the table can hold at most 256 rows, with ids 0 to 255.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public byte Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only the key setter skips an assignment of the same value; without this guard,
                // setting an unchanged key would still raise change notifications for the key.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private byte _Id;
    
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
                // Passing false marks the column as not nullable, so Entity Framework's
                // SetValidValue throws on null instead of storing it; an empty string passes.
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private string _Name;
    }
}
