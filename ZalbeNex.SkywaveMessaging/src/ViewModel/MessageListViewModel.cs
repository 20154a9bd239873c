/*
 * Builds the list of message patterns a user may send to one terminal, and sends a message to that
 * terminal by serial number. The constructor loads the default profile from the service and keeps
 * only the patterns the user has access to. Any failure in either step is rethrown as a
 * UserInputException carrying the original message.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Scout.Common.Libraries.MicrosoftUnity;
using ZalbeNex.SkywaveMessaging.Client;
using ZalbeNex.SkywaveMessaging.ServiceReference;

namespace ZalbeNex.SkywaveMessaging.ViewModel {
    public class MessageListViewModel : CheckingViewModel {
        public readonly UserAccess CurrentUserAccess;
        public ObservableCollection<SkywavePattern> Patterns { get; private set; }

        readonly string _serialNo;

        public MessageListViewModel(UserAccess currentUserAccess, string serialNo) {
            CurrentUserAccess = currentUserAccess;
            _serialNo = serialNo;

            try {
                var wcfClient = IoC.Container.Resolve<IWcfClient>();
                // Without a default profile there is nothing to load, so construction fails.
                var defaultProfileId = wcfClient.GetDefaultProfileId();
                if (!defaultProfileId.HasValue) {
                    throw new InvalidDataException(
                        "Не задан профиль по умолчанию. Обратитесь к системному администратору, чтобы он задал профиль по умолчанию.");
                }

                var shortProfiles = wcfClient.GetShortProfiles();
                // Looking in the short list first means a default id with no matching profile is
                // caught before the full profile is requested.
                var profile = shortProfiles.FirstOrDefault(item => item.Id == defaultProfileId);
                if (profile == null) {
                    throw new InvalidDataException(
                        "Несуществующий профиль. Попробуйте отправить сообщение снова.");
                }
                var fullProfile = wcfClient.GetProfile(profile);
                // Patterns whose MessageAccess the user lacks are dropped here, so the list never
                // offers them.
                var patterns =
                    fullProfile.SkywavePatterns.Where(item => CurrentUserAccess.HasAccess(item.MessageAccess));

                Patterns = new ObservableCollection<SkywavePattern>(patterns);
            } catch (Exception x) {
                throw new Scout.Common.Libraries.Utils.UserInputException(x.Message);
            }
        }

        public void SendMessage(SkywaveMessage message) {
            try {
                var wcfClient = IoC.Container.Resolve<IWcfClient>();
                wcfClient.SendSkywaveMessageBySerialNo(_serialNo, message);
            } catch (Exception x) {
                throw new Scout.Common.Libraries.Utils.UserInputException(x.Message);
            }
        }
    }
}
