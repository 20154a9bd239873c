/*
 * Carries a set of changed objects together with the database id, the last change time and a user
 * hash, in a form DataContractSerializer can transfer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Scout.SystemTables
{
	[DataContract]
	public class DbChangesInfo
	{
		[DataMember]
		public List<ChangedObject> ChangedObjects { get; private set; }
		[DataMember]
		public DateTime LastChangeDate { get; set; }
		[DataMember]
		public bool HasChanges { get; set; }
		[DataMember]
		public Guid DataBaseId { get; set; }
		[DataMember]
		public long UserHash { get; set; }

		public DbChangesInfo()
		{
			ChangedObjects = new List<ChangedObject>();
			// DateTime.MinValue stands until a caller sets a real change time.
			LastChangeDate = DateTime.MinValue;
		}
	}

	[DataContract]
	public struct ChangedObject
	{
		[DataMember]
		public string TypeName;
		[DataMember]
		public string Content;
		[DataMember]
		public Guid ObjectId;

		public ChangedObject(string typeName, string content, Guid objectId)
		{
			TypeName = typeName;
			Content = content;
			ObjectId = objectId;
		}
	}
}
