/*
 * Holds a database file's raw bytes with its id for transfer.
 */
using System;
using System.Runtime.Serialization;

namespace Scout.SystemTables
{
	[DataContract]
	public class DbInfo
	{
		/// <summary>
		/// Not a DataMember, so it is never transferred.
		/// </summary>
		public long Index { get; set; }
		[DataMember]
		public byte[] DbFileContent { get; set; }
		[DataMember]
		public Guid DataBaseId { get; set; }
		[DataMember]
		public DateTime LastChangeDate { get; set; }

		public DbInfo(byte[] dbFileContent, Guid dataBaseId)
		{
			DbFileContent = dbFileContent;
			DataBaseId = dataBaseId;
		}
	}
}
