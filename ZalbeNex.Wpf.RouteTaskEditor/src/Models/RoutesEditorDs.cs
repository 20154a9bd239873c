/*
 * Two static gateways to the route monitor service: one loads, saves and deletes routes, the other
 * loads geo points and saves them in bulk. Each method opens a short-lived service instance inside
 * a using block, makes one call, and on failure logs the exception message and rethrows it
 * unchanged.
 */
using System;
using System.Collections.Generic;
using NLog;
using ZalbeNex.RouteMonitorService;
using ZalbeNex.RouteMonitorService.RouteMonitorReference;

namespace ZalbeNex.Wpf.RouteTaskEditor.Models
{
	public class RoutesEditorDs : CommonDs
	{
		public static List<ROUTE> DownloadRoutes()
		{
			try
			{
				using (var service = new RouteMonitorService.RouteMonitorService())
				{
					var routes = service.GetRoutes();
					return routes;
				}
			}
			catch (Exception ex)
			{
				Logger.Error("Ошибка RouteMonitorService.DownloadRoutes: {0}", ex.Message);
				throw;
			}
		}


		/// <summary>
		/// Returns the route as sent back by the service, not the argument passed in.
		/// </summary>
		public static ROUTE UploadRoute(ROUTE route)
		{
			try
			{
				using (var service = new RouteMonitorService.RouteMonitorService())
				{
					var ret = service.UploadRoute(route);
					return ret;
				}
			}
			catch (Exception ex)
			{
				Logger.Error("Ошибка RouteMonitorService.UploadRoute: {0}", ex.Message);
				throw;
			}
		}
		public static void DeleteRoute(ROUTE route)
		{
			try
			{
				using (var service = new RouteMonitorService.RouteMonitorService())
				{
					service.DeleteRoute(route);
				}
			}
			catch (Exception ex)
			{
				Logger.Error("Ошибка RouteMonitorService.UploadRoute: {0}", ex.Message);
				throw;
			}

		}
	}

    /// <summary>
    /// Unlike RoutesEditorDs, this class offers only download and bulk upload.
    /// </summary>
    public class GeoPointsEditorDs : CommonDs
    {
        public static List<GEO_POINT> DownloadGeoPoints()
        {
            try
            {
                using (var service = new RouteMonitorService.RouteMonitorService())
                {
                    var routePoints = service.GetGeoPoints();
                    return routePoints;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка RouteMonitorService.GetControlPointsByBranch: {0}", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// The whole array goes out in a single service call; nothing is returned, so success means
        /// no exception was thrown.
        /// </summary>
        public static void UploadGeoPoints(GEO_POINT[] points)
        {
            try
            {
                using (var service = new RouteMonitorService.RouteMonitorService())
                {
                    service.UploadGeoPoints(points);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка RouteMonitorService.UploadControlPoints: {0}", ex.Message);
                throw;
            }
        }
    }
}
