/*
 * Holds the service's port numbers; a new instance starts with TCP 6666, HTTP 6667, route monitor
 * 8050 and message service 6668.
 */
namespace ZalbeNex.Data
{
	public class ServiceSettings
	{
		public int MainTcpPort { get; set; }

		public int MainHttpPort { get; set; }

		public int RouteMonitorPort { get; set; }

		public int ScoutMessageServicePort { get; set; }

		public ServiceSettings()
		{
			MainTcpPort = 6666;
			MainHttpPort = 6667;
		    RouteMonitorPort = 8050;
            ScoutMessageServicePort = 6668;
		}
	}
}
