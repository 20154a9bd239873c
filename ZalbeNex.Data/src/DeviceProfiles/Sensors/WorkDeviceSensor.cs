/*
 * Plain settings holders for a work-device sensor: input number, work type (Plow by default), tool
 * width and norm spend, plus a list of per-work-type entries carrying the same three values.
 */
using System.Xml.Serialization;
using ZalbeNex.Data.Properties;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using System.Collections.Generic;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
	public class WorkDeviceSensor : SensorBase
	{
		public WorkDeviceSensor()
		{
			Name = Resources.WorkDeviceSensor_Name;
			WorkType = WorkDeviceSensorType.Plow;
		}

		public int Din { get; set; }


        public WorkDeviceSensorType WorkType { get; set; }


        public float WidthTools { get; set; }


        public double NormSpent { get; set; }

        /// <summary>
        /// Stays null until assigned.
        /// </summary>
        public List<InfoWorkDevice> InfoWorkDevice { get; set; }

	}

    public class InfoWorkDevice
    {
        public WorkDeviceSensorType WorkType;

        public float WidthTools { get; set; }

        public double NormSpent { get; set; }

    }
}
