/*
 * Storage contract for terminal data kept at a Path. It holds a device table that can be loaded or
 * updated from a date-time, and saves lists of DatabasePack records. It reads them back by date
 * range, capped by a maximum point count, or as a first or last point.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using Scout.Common.Data;

namespace ZalbeNex.Data.Interfaces
{
	public interface ITerminalDatabase
	{
		[XmlIgnore]
		DataTable DeviceTable { get; set; }

		string Path { get; set; }

		void SetLastDateTime(System.DateTime dateTime);

		void LoadDeviceTable();

		void UpdateDeviceTable(System.DateTime lastDateTime);

		string ToString();

		void SaveData(List<DatabasePack> data);

		List<DatabasePack> LoadData(System.DateTime beginDateTime, System.DateTime endDateTime);

		DatabasePack LoadLastPoint(System.DateTime beginDateTime, System.DateTime endDateTime);

		DatabasePack LoadLastPoint();

		DatabasePack LoadFirstPoint();

		DataLoadingResult<DatabasePack> LoadData(System.DateTime beginDateTime, System.DateTime endDateTime, long maxPointsCount);
	}
}
