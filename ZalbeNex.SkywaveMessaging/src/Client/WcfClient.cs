/*
 * Calls the Skywave messaging WCF service on behalf of one user. Login stores the identity string
 * the service returns, and every other call sends that identity along. Each service answer carries
 * a Message. A non-null Message is thrown as a WcfException with the answer's ErrorCode, which is
 * what LoginIfNeedCallHandler inspects on methods marked LoginIfNeed to decide whether to log in
 * and retry. The proxy is resolved lazily from IoC.Container and replaced whenever its channel can
 * no longer be used.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Scout.Common.Libraries.MicrosoftUnity;
using Scout.Common.Libraries.Utils;
using ZalbeNex.SkywaveMessaging.ServiceReference;

namespace ZalbeNex.SkywaveMessaging.Client
{
    public class WcfClient : IWcfClient
    {
        /// <summary>
        /// Set and cleared by LoginIfNeedCallHandler during a login retry. It is internal so the
        /// handler, in the same assembly, can reach it.
        /// </summary>
        internal bool _isLoginning;

        private readonly string _userName;
        private readonly string _password;

        /// <summary>
        /// Null until Login has run. Login replaces it each time it succeeds.
        /// </summary>
        private string _identity;

        private ISkywaveMessagingProxy _messageConstructorProxy;

        public WcfClient(string userName, string password)
        {
            _userName = userName;
            _password = password;
        }

        /// <summary>
        /// A new proxy is resolved when none exists or when the current one is Faulted, Closing or
        /// Closed, because a WCF channel in those states cannot be reused. Any proxy not yet
        /// Opened, whether new or, for example, still Created, is opened before being returned.
        /// </summary>
        private ISkywaveMessagingProxy MessageConstructorProxy
        {
            get
            {
                if (_messageConstructorProxy == null)
                {
                    _messageConstructorProxy = IoC.Container.Resolve<ISkywaveMessagingProxy>();
                }
                else if (_messageConstructorProxy.State == CommunicationState.Faulted ||
                         _messageConstructorProxy.State == CommunicationState.Closing ||
                         _messageConstructorProxy.State == CommunicationState.Closed)
                {
                    _messageConstructorProxy = IoC.Container.Resolve<ISkywaveMessagingProxy>();
                }

                if (_messageConstructorProxy.State != CommunicationState.Opened)
                {
                    _messageConstructorProxy.Open();
                }

                return _messageConstructorProxy;
            }
        }

        /// <summary>
        /// Login has no LoginIfNeed attribute, so its failures reach the caller directly. Inside
        /// the handler they are caught and returned as the call's exception.
        /// </summary>
        public void Login()
        {
            _identity = MessageConstructorProxy.Login(_userName, _password);
        }

        /// <summary>
        /// Sends the current identity, which is null if Login never ran, and returns the service's
        /// integer answer unchanged.
        /// </summary>
        public int Logout()
        {
            return MessageConstructorProxy.Logout(_identity);
        }

        [LoginIfNeed]
        public void SendSkywaveMessageBySerialNo(string terminalSerialNo, SkywaveMessage message)
        {
            // A non-null Message marks failure. The WcfException thrown here is what the retry
            // handler checks for AuthorizationNeed.
            ServiceAnswer<Nothing> asw = MessageConstructorProxy.SendSkywaveMessageBySerialNo(terminalSerialNo, message, _identity);
            if (asw.Message != null)
                throw new WcfException(asw.Message, asw.ErrorCode);
        }

        [LoginIfNeed]
        public void SendSkywaveMessage(Terminal terminal, SkywaveMessage message)
        {
            // Only terminal.Id is sent. A null terminal throws NullReferenceException before the
            // service is contacted.
            ServiceAnswer<Nothing> asw = MessageConstructorProxy.SendSkywaveMessage(terminal.Id, message, _identity);
            if (asw.Message != null)
                throw new WcfException(asw.Message, asw.ErrorCode);
        }

        [LoginIfNeed]
        public MessageStatus GetMessageStatus(Terminal terminal)
        {
            ServiceAnswer<MessageStatus> asw = MessageConstructorProxy.GetMessageStatus(terminal.Id, _identity);
            if (asw.Message != null)
                throw new WcfException(asw.Message, asw.ErrorCode);

            return asw.Value;
        }

        [LoginIfNeed]
        public List<Profile> GetShortProfiles()
        {
            ServiceAnswer<List<Profile>> asw = MessageConstructorProxy.GetShortProfiles(_identity);
            if (asw.Message != null)
                throw new WcfException(asw.Message, asw.ErrorCode);

            return asw.Value;
        }

        [LoginIfNeed]
        public Profile GetProfile(Profile profileWithoutPatterns)
        {
            ServiceAnswer<Profile> asw = MessageConstructorProxy.GetProfile(profileWithoutPatterns.Id, _identity);
            if (asw.Message != null)
                throw new WcfException(asw.Message, asw.ErrorCode);

            return asw.Value;
        }

        [LoginIfNeed]
        public void CreateProfileAndUpdateId(Profile profile)
        {
            // On success, the server-assigned Id and Timestamp are written back into the same
            // profile object the caller passed in.
            ServiceAnswerAndTimestampOflong asw = MessageConstructorProxy.CreateProfileAndGetId(profile, _identity);
            if (asw.Message != null)
                throw new WcfException(asw.Message, asw.ErrorCode);

            profile.Id = asw.Value;
            profile.Timestamp = asw.Timestamp;
        }

        [LoginIfNeed]
        public void UpdateProfile(Profile profile)
        {
            // Only the Timestamp is written back; the profile's Id is left as it was.
            ServiceAnswerAndTimestampOfNothingew1HDtix asw = MessageConstructorProxy.UpdateProfile(profile, _identity);
            if (asw.Message != null)
                throw new WcfException(asw.Message, asw.ErrorCode);
            
            profile.Timestamp = asw.Timestamp;
        }

        [LoginIfNeed]
        public void DeleteProfile(Profile profile)
        {
            ServiceAnswer<Nothing> asw = MessageConstructorProxy.DeleteProfile(profile.Id, _identity);
            if (asw.Message != null)
                throw new WcfException(asw.Message, asw.ErrorCode);
        }

        [LoginIfNeed]
        public void CreateTerminalAndUpdateId(Terminal terminal)
        {
            // As with profiles, the new Id and Timestamp are copied into the caller's terminal
            // object.
            ServiceAnswerAndTimestampOflong asw = MessageConstructorProxy.CreateTerminalAndGetId(terminal, _identity);
            if (asw.Message != null)
                throw new WcfException(asw.Message, asw.ErrorCode);

            terminal.Id = asw.Value;
            terminal.Timestamp = asw.Timestamp;
        }

        [LoginIfNeed]
        public List<Terminal> GetTerminals()
        {
            ServiceAnswer<List<Terminal>> asw = MessageConstructorProxy.GetTerminals(_identity);
            if (asw.Message != null)
                throw new WcfException(asw.Message, asw.ErrorCode);

            return asw.Value;
        }

        [LoginIfNeed]
        public void UpdateTerminal(Terminal terminal)
        {
            ServiceAnswerAndTimestampOfNothingew1HDtix asw = MessageConstructorProxy.UpdateTerminal(terminal, _identity);
            if (asw.Message != null)
                throw new WcfException(asw.Message, asw.ErrorCode);

            terminal.Timestamp = asw.Timestamp;
        }

        [LoginIfNeed]
        public long? GetDefaultProfileId()
        {
            // The result type is long?, so the returned Value can be null.
            ServiceAnswer<long?> asw = MessageConstructorProxy.GetDefaultProfileId(_identity);
            if (asw.Message != null)
                throw new WcfException(asw.Message, asw.ErrorCode);

            return asw.Value;
        }

        [LoginIfNeed]
        public void SetDefaultProfileId(long id)
        {
            ServiceAnswer<Nothing> asw = MessageConstructorProxy.SetDefaultProfileId(id, _identity);
            if (asw.Message != null)
                throw new WcfException(asw.Message, asw.ErrorCode);
        }
    }
}
