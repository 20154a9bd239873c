/*
 * Gathers device profiles into one collection, one at a time or from a sequence, and Update then
 * passes each gathered profile to Helpers.Common.UpdateOldProfile; only profiles added before
 * Update is called are reached.
 */
using System.Collections.Generic;
using ZalbeNex.Data.Interfaces;

namespace ZalbeNex.Data.DeviceProfiles
{
    /// <summary>
    /// Collects device profiles and brings each up to the latest version of its settings.
    /// </summary>
    public class DeviceProfileUpdater : IDeviceProfileUpdater
    {
        public DeviceProfileUpdater()
        {
            Profiles = new DeviceProfileCollection();
        }

        public DeviceProfileCollection Profiles { get; set; }

        public void AddProfile(DeviceProfile profile)
        {
            Profiles.Add(profile);
        }

        public void AddProfiles(IEnumerable<DeviceProfile> profiles)
        {
            // Adds in the sequence's order; a null sequence throws at the foreach.
            foreach (DeviceProfile profile in profiles)
                Profiles.Add(profile);
        }

        public void Update()
        {
            foreach (DeviceProfile profile in Profiles)
                Helpers.Common.UpdateOldProfile(profile);
        }
    }
}
