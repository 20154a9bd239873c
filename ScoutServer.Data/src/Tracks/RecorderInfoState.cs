/*
 * Lists the states a recorder can be in: stopped, recording or completed.
 */
using ScoutServer.Data.Devices;
using ScoutServer.Common;
using ScoutServer.CommonDao.Entities;

namespace ScoutServer.Data.Tracks
{
	public enum RecorderInfoState
	{
		Stopped,
		Recording,
		Completed
	}
}
