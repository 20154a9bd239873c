/*
 * Exposes the current user's name and access rule, and writes info log messages.
 */
using ZalbeNex.Common;

namespace ZalbeNex.Data.Interfaces
{
	public interface ILoginManager
	{
		string CurrentUserName { get; }

		UserAccessRule CurrentUserAccessRule { get; }

		void WriteInfoLog(string msg);
	}
}
