/*
 * General options: update checking, logging and log deletion flags, log lifetime, a culture, and a
 * current date beside a UseSystemTime flag.
 */
using System.Globalization;

namespace ZalbeNex.Data.Interfaces.Options
{
	public interface IGeneralOptions : IOptions
	{
		bool CheckForUpdates { get; }

		bool UseLogging { get; }

		bool DeleteLog { get; }

		int LogAliveTime { get; }

		CultureInfo Culture { get; }

		System.DateTime CurrentDate { get; }

		bool UseSystemTime { get; }
	}
}
