/*
 * Holds one batch of business objects with the firm guid and user hash it belongs to, all set only
 * in the constructor. TasksQueue queues these and passes the three values to the system table
 * write.
 */
using System;
using System.Collections.Generic;
using Scout.SystemTables.BusinessObjects;

namespace Scout.SystemTables
{
	public class BusinessObjectInfo
	{
		public List<BusinessObject> BusinessObjects { get; private set; }

		public Guid FirmGuid { get; private set; }

		public long UserHash { get; private set; }

		public BusinessObjectInfo(List<BusinessObject> businessObjects, Guid firmGuid, long userHash)
		{
			BusinessObjects = businessObjects;
			FirmGuid = firmGuid;
			UserHash = userHash;
		}
	}
}
