/*
 * Task contract with a time, an interval and a DoTask method.
 */
using System;

namespace ZalbeNex.Data.Interfaces
{
	public interface ITask
	{
		DateTime TaskTime { get; set; }

		TimeSpan Interval { get; set; }

		void DoTask();
	}
}
