using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Microsoft.Practices.Unity.InterceptionExtension;
using Moq;
using Scout.Common.Libraries.MicrosoftUnity;
using Scout.Common.Libraries.Utils;
using Scout.Common.Security.Authorization.Static;
using Unity;
using Xunit;
using ZalbeNex.SkywaveMessaging.Client;
using ZalbeNex.SkywaveMessaging.ServiceReference;
using ZalbeNex.SkywaveMessaging.ViewModel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SkywaveMessaging.Tests
{
    /// <summary>
    /// The view models on the messaging service, through the client that the program registers (WcfClient through the
    /// LoginIfNeed interception) over a fake service proxy.
    /// </summary>
    public class ServiceTests
    {
        private readonly Mock<ISkywaveMessagingProxy> _service = new Mock<ISkywaveMessagingProxy>();
        private int _logins;

        public ServiceTests()
        {
            _service.Setup(s => s.State).Returns(CommunicationState.Opened);
            _service.Setup(s => s.Login("disp", "pw")).Returns(() => "session" + ++_logins);
            IoC.Container.RegisterInstance(_service.Object);
            IoC.Container.RegisterInstance(Intercept.ThroughProxy<IWcfClient>(new WcfClient("disp", "pw"), IoC.Container));
        }

        private static ServiceAnswer<T> Answer<T>(T value, string identity)
        {
            return identity != null
                       ? new ServiceAnswer<T> { Value = value }
                       : new ServiceAnswer<T> { Message = "Нужна авторизация", ErrorCode = ServiceErrorCode.AuthorizationNeed };
        }

        /// <summary>
        /// The service asks for a login at the first call; the client logs in and calls again. The dispatcher is
        /// offered the default profile's patterns that his access reaches, and sends a message to a terminal's serial.
        /// </summary>
        [Fact]
        public void TheSenderListsTheDefaultProfilesPatternsTheUserMaySendAndSendsToTheTerminal()
        {
            var patterns = new[] { UserAccess.Admin, UserAccess.Manager, UserAccess.Dispatcher, UserAccess.None }
                .Select(access => new SkywavePattern { Name = access.ToString(), MessageAccess = access }).ToList();
            _service.Setup(s => s.GetDefaultProfileId(It.IsAny<string>())).Returns((string id) => Answer<long?>(7, id));
            _service.Setup(s => s.GetShortProfiles("session1")).Returns(Answer(new List<Profile> { new Profile { Id = 5 }, new Profile { Id = 7 } }, "session1"));
            _service.Setup(s => s.GetProfile(7, "session1")).Returns(Answer(new Profile { Id = 7, SkywavePatterns = patterns }, "session1"));
            _service.Setup(s => s.SendSkywaveMessageBySerialNo("SN1", It.IsAny<SkywaveMessage>(), "session1")).Returns(Answer(new Nothing(), "session1"));

            var viewModel = new MessageListViewModel(UserAccess.Manager, "SN1");
            Assert.Equal(new[] { "Manager", "Dispatcher" }, viewModel.Patterns.Select(p => p.Name));
            Assert.Equal(1, _logins);

            var message = new SkywaveMessage { MessageContent = "STOP" };
            viewModel.SendMessage(message);
            _service.Verify(s => s.SendSkywaveMessageBySerialNo("SN1", message, "session1"));
        }

        /// <summary>
        /// The client logs in once and calls once more; a login asked again, or another error, reaches the user as
        /// the service's message; so does a failed login. No default profile is an error too.
        /// </summary>
        [Fact]
        public void TheClientLogsInOnceOnlyWhenTheServiceAsks()
        {
            _service.Setup(s => s.GetDefaultProfileId(It.IsAny<string>())).Returns(Answer<long?>(null, null));
            Assert.Equal("Нужна авторизация", Assert.Throws<UserInputException>(() => new MessageListViewModel(UserAccess.Admin, "SN1")).Message);
            Assert.Equal(1, _logins);

            _service.Setup(s => s.GetDefaultProfileId(It.IsAny<string>()))
                    .Returns(new ServiceAnswer<long?> { Message = "Нет доступа", ErrorCode = ServiceErrorCode.AccessDenies });
            Assert.Equal("Нет доступа", Assert.Throws<UserInputException>(() => new MessageListViewModel(UserAccess.Admin, "SN1")).Message);
            Assert.Equal(1, _logins);

            _service.Setup(s => s.GetDefaultProfileId(It.IsAny<string>())).Returns(Answer<long?>(null, "session1"));
            Assert.Contains("Не задан профиль по умолчанию", Assert.Throws<UserInputException>(() => new MessageListViewModel(UserAccess.Admin, "SN1")).Message);

            _service.Setup(s => s.GetDefaultProfileId(It.IsAny<string>())).Returns(Answer<long?>(null, null));
            _service.Setup(s => s.Login("disp", "pw")).Throws(new InvalidOperationException("Сервер недоступен"));
            Assert.Equal("Сервер недоступен", Assert.Throws<UserInputException>(() => new MessageListViewModel(UserAccess.Admin, "SN1")).Message);
        }

        /// <summary>
        /// The profiles' list marks the service's default profile; an unsaved profile can't become the default; a new
        /// one joins the list with the id the service gives, under a name no other profile has; an edit is saved and
        /// copied onto the listed profile.
        /// </summary>
        [Fact]
        public void TheProfilesListKeepsTheDefaultAndUniqueNames()
        {
            long defaultId = 2;
            _service.Setup(s => s.GetShortProfiles(It.IsAny<string>())).Returns((string id) => Answer(new List<Profile> { new Profile { Id = 1 }, new Profile { Id = 2 } }, id));
            _service.Setup(s => s.GetProfile(It.IsAny<long>(), "session1")).Returns((long id, string session) => Answer(new Profile { Id = id, Name = "P" + id }, session));
            _service.Setup(s => s.GetDefaultProfileId("session1")).Returns(() => Answer<long?>(defaultId, "session1"));
            _service.Setup(s => s.SetDefaultProfileId(1, "session1")).Returns(() => { defaultId = 1; return Answer(new Nothing(), "session1"); });
            _service.Setup(s => s.CreateProfileAndGetId(It.IsAny<Profile>(), "session1")).Returns(new ServiceAnswerAndTimestampOflong { Value = 3, Timestamp = new byte[] { 9 } });
            _service.Setup(s => s.UpdateProfile(It.IsAny<Profile>(), "session1")).Returns(new ServiceAnswerAndTimestampOfNothingew1HDtix { Timestamp = new byte[] { 8 } });

            var viewModel = new ProfileListViewModel();
            Assert.Equal(new[] { false, true }, viewModel.Profiles.Select(p => p.IsDefault));
            Assert.Throws<UserInputException>(() => viewModel.SetDefaultProfile(new Profile { Name = "new" }));
            viewModel.SetDefaultProfile(viewModel.Profiles[0]);
            Assert.Equal(new[] { true, false }, viewModel.Profiles.Select(p => p.IsDefault));

            Assert.Throws<UserInputException>(() => viewModel.AddProfile(new Profile { Name = "P2" }));
            viewModel.AddProfile(new Profile { Name = "P3" });
            Assert.Equal(3, viewModel.Profiles.Last().Id);

            var listed = viewModel.Profiles[1];
            var edited = listed.Clone();
            edited.Name = "P1";
            Assert.Throws<UserInputException>(() => viewModel.EditProfile(listed, edited));
            edited.Name = "Renamed";
            viewModel.EditProfile(listed, edited);
            Assert.Equal("Renamed", listed.Name);
            Assert.Equal(new byte[] { 8 }, listed.Timestamp);
        }
    }
}
