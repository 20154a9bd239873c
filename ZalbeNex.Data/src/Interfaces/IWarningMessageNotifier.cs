/*
 * Warning notifier with a Visible flag, write-only string MessageCount and click event.
 */
using System;

namespace ZalbeNex.Data.Interfaces
{
	public interface IWarningMessageNotifier
	{
		bool Visible { get; set; }

		string MessageCount { set; }

		event Action OnNotifierClick;
	}
}
