using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using Scout.Common.Libraries.Utils;

namespace ZalbeNex.SkywaveMessaging.ServiceReference
{
    /// <summary>
    /// The satellite messaging service. Every call but Login carries the identity that Login returned;
    /// an answer with a Message (and its ErrorCode) tells of a failed call.
    /// </summary>
    [ServiceContract(Name = "SkywaveMessaging")]
    public interface ISkywaveMessaging
    {
        [OperationContract]
        string Login(string userName, string password);

        [OperationContract]
        int Logout(string identity);

        [OperationContract]
        ServiceAnswer<Nothing> SendSkywaveMessageBySerialNo(string terminalSerialNo, SkywaveMessage message, string identity);

        [OperationContract]
        ServiceAnswer<Nothing> SendSkywaveMessage(long terminalId, SkywaveMessage message, string identity);

        [OperationContract]
        ServiceAnswer<MessageStatus> GetMessageStatus(long terminalId, string identity);

        /// <summary>
        /// The profiles without their patterns.
        /// </summary>
        [OperationContract]
        ServiceAnswer<List<Profile>> GetShortProfiles(string identity);

        [OperationContract]
        ServiceAnswer<Profile> GetProfile(long id, string identity);

        [OperationContract]
        ServiceAnswerAndTimestampOflong CreateProfileAndGetId(Profile profile, string identity);

        [OperationContract]
        ServiceAnswerAndTimestampOfNothingew1HDtix UpdateProfile(Profile profile, string identity);

        [OperationContract]
        ServiceAnswer<Nothing> DeleteProfile(long id, string identity);

        [OperationContract]
        ServiceAnswerAndTimestampOflong CreateTerminalAndGetId(Terminal terminal, string identity);

        [OperationContract]
        ServiceAnswer<List<Terminal>> GetTerminals(string identity);

        [OperationContract]
        ServiceAnswerAndTimestampOfNothingew1HDtix UpdateTerminal(Terminal terminal, string identity);

        [OperationContract]
        ServiceAnswer<Nothing> DeleteTerminal(long id, string identity);

        [OperationContract]
        ServiceAnswer<long?> GetDefaultProfileId(string identity);

        [OperationContract]
        ServiceAnswer<Nothing> SetDefaultProfileId(long id, string identity);
    }

    /// <summary>
    /// The service's client as WcfClient holds it: the service's calls on a channel that it opens and
    /// replaces once faulted or closed.
    /// </summary>
    public interface ISkywaveMessagingProxy : ISkywaveMessaging, ICommunicationObject
    {
    }

    /// <summary>
    /// A service answer: Message is null when the call succeeded, else it and ErrorCode say why not.
    /// </summary>
    [DataContract]
    public class ServiceAnswer<T>
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public ServiceErrorCode ErrorCode { get; set; }

        [DataMember]
        public T Value { get; set; }
    }

    /// <summary>
    /// The value of an answer that carries none.
    /// </summary>
    [DataContract]
    public class Nothing
    {
    }

    /// <summary>
    /// The answer of a create: the new id and the record's timestamp.
    /// </summary>
    [DataContract]
    public class ServiceAnswerAndTimestampOflong : ServiceAnswer<long>
    {
        [DataMember]
        public byte[] Timestamp { get; set; }
    }

    /// <summary>
    /// The answer of an update: the record's new timestamp.
    /// </summary>
    [DataContract]
    public class ServiceAnswerAndTimestampOfNothingew1HDtix : ServiceAnswer<Nothing>
    {
        [DataMember]
        public byte[] Timestamp { get; set; }
    }
}
