using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Scout.Common.Libraries.Utils;

namespace ZalbeNex.SkywaveMessaging.ServiceReference
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class SkywaveMessagingClient : ClientBase<ISkywaveMessaging>, ISkywaveMessagingProxy
    {
        public SkywaveMessagingClient()
        {
        }

        public SkywaveMessagingClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public SkywaveMessagingClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public SkywaveMessagingClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public SkywaveMessagingClient(Binding binding, EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        public SkywaveMessagingClient(ServiceEndpoint endpoint) :
            base(endpoint)
        {
        }

        public ServiceAnswer<Nothing> SendSkywaveMessageBySerialNo(string terminalSerialNo, SkywaveMessage message,
            string identity)
        {
            return Channel.SendSkywaveMessageBySerialNo(terminalSerialNo, message, identity);
        }

        public ServiceAnswer<Nothing> SendSkywaveMessage(long terminalId, SkywaveMessage message, string identity)
        {
            return Channel.SendSkywaveMessage(terminalId, message, identity);
        }

        public ServiceAnswer<MessageStatus> GetMessageStatus(long terminalId, string identity)
        {
            return Channel.GetMessageStatus(terminalId, identity);
        }

        public ServiceAnswer<System.Collections.Generic.List<Profile>> GetShortProfiles(string identity)
        {
            return Channel.GetShortProfiles(identity);
        }

        public ServiceAnswer<Profile> GetProfile(long id, string identity)
        {
            return Channel.GetProfile(id, identity);
        }

        public ServiceAnswerAndTimestampOflong CreateProfileAndGetId(Profile profile, string identity)
        {
            return Channel.CreateProfileAndGetId(profile, identity);
        }

        public ServiceAnswerAndTimestampOfNothingew1HDtix UpdateProfile(Profile profile, string identity)
        {
            return Channel.UpdateProfile(profile, identity);
        }

        public ServiceAnswer<Nothing> DeleteProfile(long id, string identity)
        {
            return Channel.DeleteProfile(id, identity);
        }

        public ServiceAnswerAndTimestampOflong CreateTerminalAndGetId(Terminal terminal, string identity)
        {
            return Channel.CreateTerminalAndGetId(terminal, identity);
        }

        public ServiceAnswer<System.Collections.Generic.List<Terminal>> GetTerminals(string identity)
        {
            return Channel.GetTerminals(identity);
        }

        public ServiceAnswerAndTimestampOfNothingew1HDtix UpdateTerminal(Terminal terminal, string identity)
        {
            return Channel.UpdateTerminal(terminal, identity);
        }

        public ServiceAnswer<Nothing> DeleteTerminal(long id, string identity)
        {
            return Channel.DeleteTerminal(id, identity);
        }

        public ServiceAnswer<long?> GetDefaultProfileId(string identity)
        {
            return Channel.GetDefaultProfileId(identity);
        }

        public ServiceAnswer<Nothing> SetDefaultProfileId(long id, string identity)
        {
            return Channel.SetDefaultProfileId(id, identity);
        }

        public int Logout(string identity)
        {
            return Channel.Logout(identity);
        }

        public string Login(string userName, string password)
        {
            return Channel.Login(userName, password);
        }
    }
}
