/*
 * Static gateway to the route monitor service for current, planned and edited route tasks and
 * their routes. Every data method opens its own service instance, makes a single call, disposes
 * the instance, and logs then rethrows any exception, so callers see the service's own error.
 * GetNewService differs: it builds the service through the plugin owner form and leaves disposal
 * to the caller.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Data.Terminals;
using ZalbeNex.RouteMonitorService;
using ZalbeNex.RouteMonitorService.RouteMonitorReference;
using ZalbeNex.Wpf.RouteTaskEditor.ViewModels;

namespace ZalbeNex.Wpf.RouteTaskEditor.Models
{
    public class RouteTasksEditorDs : CommonDs
    {
        /// <summary>
        /// Despite its name, this delegate type returns a service instance; here it is used by
        /// GetNewService.
        /// </summary>
        public delegate RouteMonitorService.RouteMonitorService GetTerminalsDelegate();

        public static RouteMonitorService.RouteMonitorService GetNewService()
        {
            var gt = new GetTerminalsDelegate(CreateService);
            // Invoke runs CreateService through the host's owner form and hands back its result as
            // object, hence the cast; the returned instance is not disposed in this method.
            return (RouteMonitorService.RouteMonitorService)Host.PluginOwnerForm.Invoke(gt);
        }

        private static RouteMonitorService.RouteMonitorService CreateService()
        {
            return new RouteMonitorService.RouteMonitorService();
        }

        public static List<ROUTE_TASK> GetActualRouteTasks()
        {
            try
            {
                using (var service = new RouteMonitorService.RouteMonitorService())
                {
                    var routeTasks = service.GetActualRouteTasks();
                    return routeTasks;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка RouteMonitorService.GetActualRouteTasks: {0}", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// The id list goes to the service unchanged; no empty or null check is made here.
        /// </summary>
        public static List<ROUTE> GetRoutesForRouteTasks(List<int> ids)
        {
            try
            {
                using (var service = new RouteMonitorService.RouteMonitorService())
                {
                    var routes = service.GetRoutesForRouteTasks(ids);
                    return routes;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка RouteMonitorService.GetRoutesForRouteTasks: {0}", ex.Message);
                throw;
            }
        }

        public static List<ROUTE_TASK> DownloadPlannedRouteTasks()
        {
            try
            {
                using (var service = new RouteMonitorService.RouteMonitorService())
                {
                    var ret = service.GetPlannedRouteTasks();
                    return ret;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка RouteMonitorService.DownloadRoutes: {0}", ex.Message);
                throw;
            }
        }


        /// <summary>
        /// Returns what the service sends back for the task, not the argument passed in, so callers
        /// need the returned object.
        /// </summary>
        public static ROUTE_TASK UploadRouteTask(ROUTE_TASK routeTask)
        {
            try
            {
                using (var service = new RouteMonitorService.RouteMonitorService())
                {
                    var ret = service.UploadRouteTask(routeTask);
                    return ret;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка RouteMonitorService.UploadRoute: {0}", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Nothing is returned; success is known only by the absence of an exception.
        /// </summary>
        public static void DeleteRouteTask(ROUTE_TASK routeTask)
        {
            try
            {
                using (var service = new RouteMonitorService.RouteMonitorService())
                {
                    service.DeleteRouteTask(routeTask);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка RouteMonitorService.UploadRoute: {0}", ex.Message);
                throw;
            }

        }
    }
}
