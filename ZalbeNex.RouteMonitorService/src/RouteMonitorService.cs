/*
 * Wraps a generated WCF client for a route monitoring server, used to read and write geo points,
 * routes, route tasks, geo zone groups and terminals. The constructor resolves the plugin host and
 * config from the IoC container, builds the endpoint URL from the current profile's host and the
 * configured port, and creates the client over a custom binding. Every method except Dispose
 * starts by calling Login with the profile's credentials and passes the returned session id (or a
 * client id derived from it) to the following calls, so no session is kept between calls. Most
 * read methods turn an empty result into null, and most log and rethrow failures. Host,
 * ServiceSettings and ProxySettings are static, so each new instance overwrites the values seen by
 * all others.
 */
using ZalbeNex.Data;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.RouteMonitorService.RouteMonitorReference;
using Scout.Common.Libraries.MicrosoftUnity;
using ScoutServer.MessageCompressor;
using Unity;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ZalbeNex.RouteMonitorService
{
   public class RouteMonitorService : IDisposable
   {
      #region Fields

      private readonly Logger _logger = LogManager.GetCurrentClassLogger();

      private readonly RouteMonitorServiceClient _service;

      #endregion

      #region Properties

      /// <summary>
      /// Static and set by the constructor, so the last constructed instance decides which host
      /// every instance and Profile read.
      /// </summary>
      public static IPluginHost Host { get; set; }
      public static ServiceSettings ServiceSettings { get; set; }

      /// <summary>
      /// Read from Host on every access; before any instance is constructed Host is null and
      /// reading this property throws NullReferenceException.
      /// </summary>
      public static IReplicatorOptionsProfile Profile
      {
         get
         {
            return Host.CurrentProfile;
         }
      }

      public static IProxySettings ProxySettings { get; private set; }

      #endregion

      #region Methods

      /// <summary>
      /// Host must be resolved before the Profile check below, because Profile dereferences Host.
      /// </summary>
      public RouteMonitorService()
      {
         Host = IoC.Container.Resolve<IPluginHost>();
         ServiceSettings = IoC.Container.Resolve<IConfig>().ServiceSettings;
         ProxySettings = IoC.Container.Resolve<IConfig>().ProxySettings;

         // Without a current profile there is no server address or credentials, so construction
         // fails before any client exists.
         if (Profile == null)
            throw new InvalidOperationException();

         var serverPath = string.Format("http://{0}:{1}/ScoutServer.Services/RouteMonitorService/", Profile.Host, ServiceSettings.RouteMonitorPort);
         var endpoint = new EndpointAddress(serverPath);
         ICollection<BindingElement> bindingElements = new List<BindingElement>();
         // 4194304 bytes is 4 MiB; larger responses are rejected by the transport, and streamed
         // mode avoids buffering the whole message.
         var transport = new HttpTransportBindingElement
         {
            MaxReceivedMessageSize = 4194304,
            TransferMode = TransferMode.Streamed
         };
         // The encoder is added before the transport because WCF requires the transport element to
         // be last in a custom binding stack.
         var encoders = new GZipMessageEncodingBindingElement();
         bindingElements.Add(encoders);
         bindingElements.Add(transport);
         var binding = new CustomBinding(bindingElements);
         _service = new RouteMonitorServiceClient(binding, endpoint);
      }

      // ReSharper disable once FunctionComplexityOverflow
      public List<GEO_POINT> GetGeoPoints()
      {
         try
         {
            // A fresh session is opened on every call; if GetGeoPoints returns a null array,
            // ToList throws ArgumentNullException, which the general catch logs and rethrows.
            var sessionId = _service.Login(Profile.Login, Profile.Password);
            var geoPoints = _service.GetGeoPoints(sessionId);
            var list = geoPoints.ToList();
            // An empty list becomes null, so callers have to test for null rather than for Count
            // == 0.
            return list.Count > 0 ? list : null;
         }
         catch (FaultException exc)
         {
            // Fault exceptions log their Reason, other exceptions their Message; the bare throw
            // keeps the original stack trace for the caller.
            _logger.Error("Не удалось получить контрольные точки с сервера FaultException: {0}", exc.Reason);
            throw;
         }
         catch (Exception exc)
         {
            _logger.Error("Не удалось получить контрольные точки с сервера Exception: {0}", exc.Message);
            throw;
         }
      }

      // ReSharper disable once FunctionComplexityOverflow
      public List<ROUTE> GetRoutes()
      {
         try
         {
            var sessionId = _service.Login(Profile.Login, Profile.Password);
            var routes = _service.GetRoutes(sessionId);
            var list = routes.ToList();
            return list.Count > 0 ? list : null;
         }
         catch (FaultException exc)
         {
            _logger.Error("Не удалось получить маршруты с сервера FaultException: {0}", exc.Reason);
            throw;
         }
         catch (Exception exc)
         {
            _logger.Error("Не удалось получить маршруты с сервера Exception: {0}", exc.Message);
            throw;
         }
      }

      public List<ROUTE_TASK> GetPlannedRouteTasks()
      {
         try
         {
            var sessionId = _service.Login(Profile.Login, Profile.Password);
            var routetasks = _service.GetPlannedRouteTasks(sessionId);
            var list = routetasks.ToList();
            return list.Count > 0 ? list : null;
         }
         catch (FaultException exc)
         {
            _logger.Error("Не удалось получить маршрутные задания с сервера FaultException: {0}", exc.Reason);
            throw;
         }
         catch (Exception exc)
         {
            _logger.Error("Не удалось получить маршрутные задания с сервера Exception: {0}", exc.Message);
            throw;
         }
      }
      /// <summary>
      /// The date range is passed through unchanged; the session id is the last argument of the
      /// service call.
      /// </summary>
      public List<ROUTE_TASK> GetRouteTasksByDate(DateTime startDate, DateTime finishDate)
      {
         try
         {
            var sessionId = _service.Login(Profile.Login, Profile.Password);
            var routetasks = _service.GetRouteTasksByDate(startDate, finishDate, sessionId);
            var list = routetasks.ToList();
            return list.Count > 0 ? list : null;
         }
         catch (FaultException exc)
         {
            _logger.Error("Не удалось получить маршрутные задания с сервера FaultException: {0}", exc.Reason);
            throw;
         }
         catch (Exception exc)
         {
            _logger.Error("Не удалось получить маршрутные задания с сервера Exception: {0}", exc.Message);
            throw;
         }
      }

      public List<ROUTE_TASK> GetActualRouteTasks()
      {
         try
         {
            var sessionId = _service.Login(Profile.Login, Profile.Password);
            var routetasks = _service.GetActualRouteTasks(sessionId);
            var list = routetasks.ToList();
            return list.Count > 0 ? list : null;
         }
         catch (FaultException exc)
         {
            _logger.Error("Не удалось получить актуальные маршрутные задания с сервера FaultException: {0}", exc.Reason);
            throw;
         }
         catch (Exception exc)
         {
            _logger.Error("Не удалось получить актуальные маршрутные задания с сервера Exception: {0}", exc.Message);
            throw;
         }
      }

      public List<ROUTE> GetRoutesForRouteTasks(List<int> ids)
      {
         try
         {
            var sessionId = _service.Login(Profile.Login, Profile.Password);
            // A null ids list throws ArgumentNullException here, after the login, and is logged
            // and rethrown like a service error.
            var routes = _service.GetRoutesForRouteTasks(ids.ToArray(), sessionId);
            var list = routes.ToList();
            return list.Count > 0 ? list : null;
         }
         catch (FaultException exc)
         {
            _logger.Error("Не удалось получить маршруты для маршрутных заданий с сервера FaultException: {0}", exc.Reason);
            throw;
         }
         catch (Exception exc)
         {
            _logger.Error("Не удалось получить маршруты для маршрутных заданий с сервера Exception: {0}", exc.Message);
            throw;
         }
      }

      public List<GEO_ZONE_GROUP> GetGeoZoneGroups()
      {
         try
         {
            var sessionId = _service.Login(Profile.Login, Profile.Password);
            var geoZoneGroups = _service.GetGeoZoneGroups(sessionId);
            var list = geoZoneGroups.ToList();
            return list.Count > 0 ? list : null;
         }

         catch (FaultException exc)
         {
            // Unlike most methods here, both failures are swallowed and control falls through to
            // return null, so null means either no groups or a failed request.
            _logger.Error("Не удалось получить группы гео зон с сервера FaultException: {0}", exc.Reason);
         }
         catch (Exception exc)
         {
            _logger.Error("Не удалось получить группы гео зон с сервера Exception: {0}", exc.Message);
         }
         return null;
      }

      /// <summary>
      /// Loads groups for the client, then fills each group's zones page by page instead of in one
      /// call; failures are logged and yield null like GetGeoZoneGroups.
      /// </summary>
      public List<GEO_ZONE_GROUP> GetGeoZoneGroupsByPage()
      {
         try
         {
            const int pageSize = 300;
            var geoZones = new List<GEO_ZONE>();
            var sessionId = _service.Login(Profile.Login, Profile.Password);
            var clientId = _service.GetClientId(sessionId);
            var geoZoneGroups = _service.GetGeoGroups(clientId).ToList();

            foreach (var geoZoneGroup in geoZoneGroups)
            {
               // The zone ids of one group; pages below are addressed by the ids found at the
               // page's first and last index.
               var zonesId = _service.GetZonesId(clientId, geoZoneGroup.ID_ON_SERVER).ToList();
               var zoneCount = zonesId.Count();
               // position is the index of the last id in the current page, kept pageSize ahead of
               // i.
               var position = pageSize - 1;

               for (var i = 0; i < zoneCount; i += pageSize)
               {
                  // Clamps the last page. For 650 ids: i=0 uses indexes 0..299, i=300 uses
                  // 300..599, i=600 has position 899 clamped to 649.
                  if (position >= zoneCount)
                     position = zoneCount - 1;
                  var geozones = _service.GetGeoZonesByPage(clientId, zonesId[i], zonesId[position]);
                  geoZones.AddRange(geozones);

                  position += pageSize;
               }
               // ToArray copies the shared buffer before it is cleared for the next group; a group
               // with no ids skips the loop and gets an empty array.
               geoZoneGroup.GEO_ZONES = geoZones.ToArray();
               geoZones.Clear();

            }
            return geoZoneGroups.Count > 0 ? geoZoneGroups : null;
         }

         catch (FaultException exc)
         {
            _logger.Error("Не удалось получить группы гео зон с сервера FaultException: {0}", exc.Reason);
         }
         catch (Exception exc)
         {
            _logger.Error("Не удалось получить группы гео зон с сервера Exception: {0}", exc.Message);
         }
         return null;
      }

      /// <summary>
      /// The whole array is sent in a single call, unlike UploadGeoZoneGroup, which splits zones
      /// into chunks.
      /// </summary>
      public void UploadGeoPoints(GEO_POINT[] points)
      {
         try
         {
            var sessionId = _service.Login(Profile.Login, Profile.Password);
            _service.SaveOrUpdateGeoPoints(points, sessionId);
         }
         catch (FaultException exc)
         {
            _logger.Error("Не удалось загрузить контрольные точки на сервер FaultException: {0}", exc.Reason);
            throw;
         }
         catch (Exception exc)
         {
            _logger.Error("Не удалось загрузить контрольные точки на сервер Exception: {0}", exc.Message);
            throw;
         }
      }
      /// <summary>
      /// Returns the route object sent back by the server rather than the argument.
      /// </summary>
      public ROUTE UploadRoute(ROUTE route)
      {
         try
         {
            var sessionId = _service.Login(Profile.Login, Profile.Password);
            return _service.SaveOrUpdateRoute(route, sessionId);
         }
         catch (FaultException exc)
         {
            _logger.Error("Не удалось создать маршрут FaultException: {0}", exc.Reason);
            throw;
         }
         catch (Exception exc)
         {
            _logger.Error("Не удалось создать маршрут Exception: {0}", exc.Message);
            throw;
         }
      }

      public void DeleteRoute(ROUTE route)
      {
         try
         {
            var sessionId = _service.Login(Profile.Login, Profile.Password);
            _service.DeleteRoute(route, sessionId);
         }
         catch (FaultException exc)
         {
            _logger.Error("Не удалось удалить маршрут FaultException: {0}", exc.Reason);
            throw;
         }
         catch (Exception exc)
         {
            _logger.Error("Не удалось удалить маршрут Exception: {0}", exc.Message);
            throw;
         }
      }

      public void DeleteRouteTask(ROUTE_TASK routeTask)
      {
         try
         {
            var sessionId = _service.Login(Profile.Login, Profile.Password);
            _service.DeleteRouteTask(routeTask, sessionId);
         }
         catch (FaultException exc)
         {
            _logger.Error("Не удалось удалить маршрутное задание FaultException: {0}", exc.Reason);
            throw;
         }
         catch (Exception exc)
         {
            _logger.Error("Не удалось удалить маршрутное задание Exception: {0}", exc.Message);
            throw;
         }
      }

      // ReSharper disable once FunctionComplexityOverflow
      public List<GEO_ZONE_GROUP> UploadGeoZoneGroup(GEO_ZONE_GROUP[] geoZoneGroups)
      {
         // Saves each group's zones in chunks of 100 and returns the groups rebuilt from the
         // server responses; groups whose GEO_ZONES is null are skipped and absent from the
         // result.
         List<GEO_ZONE_GROUP> returnList = null;

         const int sendCount = 100;
         try
         {
            returnList = new List<GEO_ZONE_GROUP>();
            foreach (var geoZoneGroup in geoZoneGroups)
            {
               if (geoZoneGroup.GEO_ZONES != null)
               {
                  // The zones are copied out and cleared on the group so the group itself can be
                  // resent with one chunk at a time; this mutates the caller's objects.
                  var oldListGeoZone = new List<GEO_ZONE>();
                  oldListGeoZone.AddRange(geoZoneGroup.GEO_ZONES);
                  geoZoneGroup.GEO_ZONES = null;
                  var list = new List<GEO_ZONE>();
                  var request = new GEO_ZONE_GROUP[1];
                  request[0] = geoZoneGroup;
                  var zoneCount = oldListGeoZone.Count();
                  for (var i = 0; i < zoneCount; i += sendCount)
                  {
                     // Logs in again for every chunk, not once per group.
                     var sessionId = _service.Login(Profile.Login, Profile.Password);
                     // i is always below zoneCount, so temp is the remaining zone count. For 250
                     // zones: 100 at i=0, 100 at i=100, then temp=50 at i=200.
                     var temp = Math.Abs(i - zoneCount);
                     request[0].GEO_ZONES = temp < sendCount ? oldListGeoZone.GetRange(i, temp).ToArray() : oldListGeoZone.GetRange(i, sendCount).ToArray();

                     var response = _service.SaveOrUpdateGeoZoneGroups(request, sessionId);
                     // A null response drops that chunk's zones from the result without raising an
                     // error.
                     if (response != null)
                     {
                        list.AddRange(response[0].GEO_ZONES);
                        // Later chunks of the same group are sent carrying the server id returned
                        // for the earlier ones.
                        request[0].ID_ON_SERVER = response[0].ID_ON_SERVER;
                     }
                  }
                  // The group ends up holding the zones returned by the server, not the ones
                  // passed in.
                  request[0].GEO_ZONES = list.ToArray();
                  returnList.Add(request[0]);
               }
            }

         }
         catch (FaultException exc)
         {
            _logger.Error("Не удалось сохранить группы гео зон FaultException {0}", exc.Reason);
            throw;
         }

         catch (Exception exc)
         {
            _logger.Error("Не удалось сохранить группы гео зон Exception {0}", exc.Message);
            throw;
         }
         return returnList;
      }

      public ROUTE_TASK UploadRouteTask(ROUTE_TASK routeTask)
      {
         try
         {
            var sessionId = _service.Login(Profile.Login, Profile.Password);
            // Returns the route task as sent back by the server.
            return _service.SaveOrUpdateRouteTask(routeTask, sessionId);
         }
         catch (FaultException exc)
         {
            _logger.Error("Не удалось сохранить маршрутные задания FaultException {0}", exc.Reason);
            throw;
         }
         catch (Exception exc)
         {
            _logger.Error("Не удалось сохранить маршрутные задания Exception {0}", exc.Message);
            throw;
         }
      }

      public List<Terminal> GetTerminals()
      {
         try
         {
            var sessionId = _service.Login(Profile.Login, Profile.Password);
            var terminalList = _service.GetTerminals(sessionId);
            List<Terminal> returnList = null;
            // A null or empty array yields null; otherwise the terminals are copied into a list
            // sized to the array.
            if (terminalList != null && terminalList.Length > 0)
            {
               returnList = new List<Terminal>(terminalList.Length);
               returnList.AddRange(terminalList);
            }
            return returnList;
         }
         catch (FaultException exc)
         {
            _logger.Error("Не удалось получить терминалы FaultException {0}", exc.Reason);
            throw;
         }
         catch (Exception exc)
         {
            _logger.Error("Не удалось получить терминалы Exception {0}", exc.Message);
            throw;
         }
      }


      /// <summary>
      /// Dispose
      /// </summary>
      public void Dispose()
      {
         // Closes the underlying WCF client channel.
         if (_service != null) _service.Close();
      }

      #endregion
   }
}
