/*
 * Monitoring options listing changed and removed monitoring objects, all groups, and a
 * string-to-string map of group names, with a SaveChanges call.
 */
using System.Collections.Generic;
using ZalbeNex.Database.DAO;
using ZalbeNex.Database.DAO.Entities;

namespace ZalbeNex.Data.Interfaces.Options
{
	public interface IMonitoringOptions : IOptions
	{
		void SaveChanges();

		List<MonitoringObjectDao> ChangedObjects { get; }

		List<MonitoringObjectDao> RemovedObjects { get; }

		List<Group> AllGroups { get; }

		Dictionary<string, string> GroupsNames { get; }
	}
}
