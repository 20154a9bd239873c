/*
 * Holds the profiles shown for editing and keeps them in step with the service. Each change goes
 * first to the IWcfClient resolved from the container. Only after that call returns is the change
 * applied to the local Profiles collection and announced with a property change. The IsDefault
 * flags are rebuilt from the service's default id after loading and after the default changes. Any
 * service failure is rethrown as a UserInputException with the original message.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Scout.Common.Libraries.MicrosoftUnity;
using ZalbeNex.SkywaveMessaging.Client;
using ZalbeNex.SkywaveMessaging.ServiceReference;

namespace ZalbeNex.SkywaveMessaging.ViewModel {
    public class ProfileListViewModel : CheckingViewModel {
        public ObservableCollection<Profile> Profiles { get; private set; }

        public ProfileListViewModel() {
            try {
                var wcfClient = IoC.Container.Resolve<IWcfClient>();
                var shortProfiles = wcfClient.GetShortProfiles();
                // The short list is expanded by one GetProfile call per entry, so loading costs
                // one service round trip per profile.
                var profiles = shortProfiles.Select(wcfClient.GetProfile).ToList();
                Profiles = new ObservableCollection<Profile>(profiles);
                UpdateDefaultProfile(wcfClient);
            } catch (Exception x) {
                throw new Scout.Common.Libraries.Utils.UserInputException(x.Message);
            }
        }

        void UpdateDefaultProfile(IWcfClient wcfClient) {
            var defaultId = wcfClient.GetDefaultProfileId();
            // If the default id is null or matches no profile, none is flagged and the loop below
            // clears every flag.
            var defaultProfile = Profiles.Where(item => item.Id == defaultId).FirstOrDefault();
            if (defaultProfile != null)
                defaultProfile.IsDefault = true;
            foreach (var profile in Profiles.Where(item => item.Id != defaultId)) {
                profile.IsDefault = false;
            }
        }

        public void AddProfile(Profile profile) {
            // Names must be unique; this check runs locally against the loaded profiles before any
            // service call.
            if (Profiles.Any(item => item.Name == profile.Name))
                throw new Scout.Common.Libraries.Utils.UserInputException("Элемент с таким именем уже есть. Измените имя и попробуйте снова.");

            try {
                var wcfClient = IoC.Container.Resolve<IWcfClient>();
                wcfClient.CreateProfileAndUpdateId(profile);
                // The profile is added only after the service call returns, so a failed create
                // leaves the collection unchanged.
                Profiles.Add(profile);
                OnPropertyChanged("Profiles");
            } catch (Exception x) {
                throw new Scout.Common.Libraries.Utils.UserInputException(x.Message);
            }
        }

        public void DeleteProfile(Profile profile) {
            try {
                var wcfClient = IoC.Container.Resolve<IWcfClient>();
                wcfClient.DeleteProfile(profile);
                Profiles.Remove(profile);
                OnPropertyChanged("Profiles");
            } catch (Exception x) {
                throw new Scout.Common.Libraries.Utils.UserInputException(x.Message);
            }
        }

        public void EditProfile(Profile oldProfile, Profile newProfile) {
            // A profile keeping its own name passes: renaming A to A is allowed, but renaming A to
            // B fails while another profile is named B.
            if (Profiles.Any(item => item.Name == newProfile.Name && item.Name != oldProfile.Name))
                throw
                    new Scout.Common.Libraries.Utils.UserInputException("Элемент с таким именем уже есть. Измените имя и попробуйте снова.");

            try {
                var wcfClient = IoC.Container.Resolve<IWcfClient>();
                wcfClient.UpdateProfile(newProfile);
                // oldProfile, the instance held in Profiles, is passed to CopyTo rather than
                // swapped for newProfile, so the collection keeps the same item.
                newProfile.CopyTo(oldProfile);
                OnPropertyChanged("Profiles");
            } catch (Exception x) {
                throw new Scout.Common.Libraries.Utils.UserInputException(x.Message);
            }
        }

        public void SetDefaultProfile(Profile profile) {
            // An Id of zero is refused before any service call.
            if (profile.Id == 0)
                throw
                    new Scout.Common.Libraries.Utils.UserInputException("Нельзя назначить профилем по умолчанию еще не сохраненный на сервере профиль. Сохраните профиль и попробуйте снова.");
            SetDefaultProfile(profile.Id);
        }

        public long? GetDefaultProfile() {
            try {
                var wcfClient = IoC.Container.Resolve<IWcfClient>();
                var defaultProfileId = wcfClient.GetDefaultProfileId();
                return defaultProfileId;
            } catch (Exception x) {
                throw new Scout.Common.Libraries.Utils.UserInputException(x.Message);
            }
        }

        public void SetDefaultProfile(long id) {
            try {
                var wcfClient = IoC.Container.Resolve<IWcfClient>();
                wcfClient.SetDefaultProfileId(id);
                UpdateDefaultProfile(wcfClient);
            } catch (Exception x) {
                throw new Scout.Common.Libraries.Utils.UserInputException(x.Message);
            }
            // Raised only when the try block completed, since every failure rethrows.
            OnPropertyChanged("Profiles");
        }
    }
}
