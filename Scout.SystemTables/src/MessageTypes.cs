/*
 * Entity Framework entity for a message-type row, carrying only its byte key; Messages reaches it
 * through its MessageTypes navigation member.
 */
namespace Scout.SystemTables
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// The kinds of message (BusinessObjects.MessageType).
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName="SystemTablesModel", Name="MessageTypes")]
    [DataContractAttribute(IsReference=true)]
    public class MessageTypes : EntityObject
    {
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
                // A byte key allows at most 256 ids; assigning the current one is skipped.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private byte _Id;
    }
}
