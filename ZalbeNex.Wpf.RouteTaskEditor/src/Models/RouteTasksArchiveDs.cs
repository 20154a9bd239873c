/*
 * Fetches archived route tasks for a date range from the route monitor service.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.RouteMonitorService;
using ZalbeNex.RouteMonitorService.RouteMonitorReference;

namespace ZalbeNex.Wpf.RouteTaskEditor.Models
{
    public class RouteTasksArchiveDs : CommonDs
    {
        public static List<ROUTE_TASK> DownloadRouteTasks(DateTime startDate, DateTime finishDate)
        {
            try
            {
                // A new service instance is opened for this call and disposed by the using block;
                // any failure, disposal included, is logged with its message and rethrown by a
                // bare throw, so the stack trace is kept.
                using (var service = new RouteMonitorService.RouteMonitorService())
                {
                    var routeTasks = service.GetRouteTasksByDate(startDate, finishDate);
                    return routeTasks;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка RouteMonitorService.DownloadRoutes: {0}", ex.Message);
                throw;
            }
        }
    }
}
