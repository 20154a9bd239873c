/*
 * Contract for collecting device profiles one at a time, in bulk or as a whole collection, and
 * then applying Update.
 */
using System.Collections.Generic;
using ZalbeNex.Data.DeviceProfiles;

namespace ZalbeNex.Data.Interfaces
{
	public interface IDeviceProfileUpdater
	{
		void AddProfile(DeviceProfile profile);

		DeviceProfileCollection Profiles { get; set; }

		void AddProfiles(IEnumerable<DeviceProfile> profiles);

		void Update();
	}
}
