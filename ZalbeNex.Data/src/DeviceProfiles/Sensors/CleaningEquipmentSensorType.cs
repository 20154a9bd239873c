/*
 * Kinds of cleaning equipment a sensor reports, numbered explicitly from zero to six.
 */
using System.Xml.Serialization;
using ZalbeNex.Data.Configuration;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
	public enum CleaningEquipmentSensorType
		: int
	{
		Pcc = 0,
		Solt = 1,
		Brine = 2,
		Brush = 3,
		Plough = 4,
		VacuumCleaner = 5,
		Others = 6,
	}
}
