/*
 * Moves geozone data between a local database manager, resolved from the IoC container, and a
 * remote route-monitor service. Groups are downloaded from the service, and deletes and updates go
 * only to the local manager. The bulk Save sends groups, zones and points to the service, then
 * writes the returned server IDs back and saves each object locally. Every local call is skipped
 * when the manager could not be resolved.
 */
namespace ZalbeNex.Wpf.GeoZoneEditor.Models
{
  using System;
  using System.Collections.Generic;

  using NLog;

  using Scout.Common.Libraries.MicrosoftUnity;

  using ZalbeNex.ClientAccessService;
  using ZalbeNex.Data.Interfaces;
  using ZalbeNex.Database.DAO.Entities;
  using ZalbeNex.GIS;
  using ZalbeNex.GIS.Interface;
  using ZalbeNex.RouteMonitorService;
  using ZalbeNex.RouteMonitorService.RouteMonitorReference;
  using ZalbeNex.Wpf.GeoZoneEditor.ViewModels;

  public class GeoZoneDataSource
  {
    public static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    public static IDatabaseManager DbManager { get; set; }

    public static IGisManager GisManager { get; set; }

    /// <summary>
    /// Resolved from the container again on every read, so it reflects the plugin host's current
    /// profile.
    /// </summary>
    public static IReplicatorOptionsProfile Profile
    {
      get
      {
        var pluginHost = IoC.Container.Resolve<IPluginHost>();

        return pluginHost.CurrentProfile;
      }
    }

    /// <summary>
    /// If either resolution throws, the exception is swallowed and the property stays null. This is
    /// why each member below checks DbManager before using it.
    /// </summary>
    static GeoZoneDataSource()
    {
      try
      {
        DbManager = IoC.Container.Resolve<IDatabaseManager>();
      }
      catch (Exception)
      {
      }


      try
      {
        GisManager = IoC.Container.Resolve<IGisManager>();
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Without a DbManager this returns a new empty list each time, so anything added to it is not
    /// persisted.
    /// </summary>
    public static IList<GeoZoneGroup> Model
    {
      get
      {
        if (DbManager != null)
          return DbManager.GeoZoneGroups;

        return new List<GeoZoneGroup>();
      }
    }

    #region Загрузка

    /// <summary>
    /// Asks the server for its version and fetches the groups unpaged from older servers and by
    /// page from the rest. Any failure is logged with its message and rethrown to the caller.
    /// </summary>
    public static List<GEO_ZONE_GROUP> DownloadGeoZoneGroups()
    {
      try
      {
        using (var routeMonitorService = new RouteMonitorService())
        using (var accessService = AccessServiceFactory.CreateService(RouteMonitorService.Host.CurrentProfile, RouteMonitorService.ProxySettings, RouteMonitorService.ServiceSettings))
        {
          // Servers whose version compares below this one get the unpaged GetGeoZoneGroups call.
          var minCompatibleVersion = new Version(3, 0, 123, 432);

          var serverVersion = accessService.ServerVersion;

          var result = serverVersion.CompareTo(minCompatibleVersion) < 0 ? routeMonitorService.GetGeoZoneGroups() : routeMonitorService.GetGeoZoneGroupsByPage();

          return result;
        }
      }
      catch (Exception ex)
      {
        Logger.Error("Ошибка RouteMonitorService.UploadRoute: {0}", ex.Message);
        throw;
      }
    }

    #endregion

    /// <summary>
    /// Builds a service-side copy of the group → zone → point tree, with each child pointing back
    /// to its parent. After the upload it copies the returned server IDs onto the local objects and
    /// saves them through DbManager.
    /// </summary>
    public static void Save(IList<GeoZoneGroup> geoZoneGroups)
    {
      var updatedGroups = new GEO_ZONE_GROUP[geoZoneGroups.Count];
      var index = 0;

      foreach (var geoZoneGroup in geoZoneGroups)
      {
        var updatedGeoZoneGroup = new GEO_ZONE_GROUP
        {
          ID_ON_SERVER = geoZoneGroup.IdOnServer != 0 ? geoZoneGroup.IdOnServer : (int?)null,
          NAME = geoZoneGroup.Name,
          ZOOM_LEVEL = geoZoneGroup.ZoomLevel,
          IS_VISIBLE = (int)geoZoneGroup.Visible,
          ADDRESS_SEARCH = (int)geoZoneGroup.AddressSearch,
          ARGB_COLOR = geoZoneGroup.ArgbColor
        };

        // A group without zones leaves GEO_ZONES unset. The same applies to a zone without points
        // and GEO_ZONE_POINTS.
        if (geoZoneGroup.GeoZones.Count > 0)
        {
          updatedGeoZoneGroup.GEO_ZONES = new GEO_ZONE[geoZoneGroup.GeoZones.Count];
          var zoneIndex = 0;

          foreach (var geoZone in geoZoneGroup.GeoZones)
          {
            var updatedGeozone = new GEO_ZONE()
            {
              ID_ON_SERVER = geoZone.IdOnServer != 0 ? geoZone.IdOnServer : null,
              GEO_ZONE_GROUP = updatedGeoZoneGroup,
              NAME = geoZone.Name,
              SHAPE_TYPE = geoZone.ShapeType,
              SOUTH_LAT = geoZone.SouthLat,
              WEST_LON = geoZone.WestLon,
              NORTH_LAT = geoZone.NorthLat,
              EAST_LON = geoZone.EastLon,
              ZOOM_LEVEL = geoZone.ZoomLevel,
              SIGNATURE_ZOOM_LEVEL = geoZone.SignatureZoomLevel,
              IS_VISIBLE = (int)geoZone.Visible,
              ADDRESS_SEARCH = (int)geoZone.AddressSearch,
              ARGB_COLOR = geoZone.ArgbColor
            };

            if (geoZone.GeoPoints.Count > 0)
            {
              updatedGeozone.GEO_ZONE_POINTS = new GEO_ZONE_POINT[geoZone.GeoPoints.Count];

              var pointIndex = 0;

              foreach (var geoPoint in geoZone.GeoPoints)
              {
                var updatedGeoPoint = new GEO_ZONE_POINT()
                {
                  ID_ON_SERVER = geoPoint.IdOnServer != 0 ? geoPoint.IdOnServer : (int?)null,
                  GEO_ZONE = updatedGeozone,
                  LAT = geoPoint.Lat,
                  LON = geoPoint.Lon
                };

                updatedGeozone.GEO_ZONE_POINTS[pointIndex] = updatedGeoPoint;

                pointIndex++;
              }
            }

            updatedGeoZoneGroup.GEO_ZONES[zoneIndex] = updatedGeozone;

            zoneIndex++;
          }
        }

        updatedGroups[index] = updatedGeoZoneGroup;

        index++;
      }

      // Any exception from the upload propagates. A null result ends the method before any local
      // save.
      var updated = UploadGeoZoneGroup(updatedGroups);

      if (updated == null)
        return;

      if (DbManager != null)
      {
        var updatedIndex = 0;

        // Walks the local groups in order. Each returned group is read at updatedIndex, and each
        // returned zone and point at the same positions k and j as the local ones.
        for (int i = 0; i < geoZoneGroups.Count; i++)
        {
          var geoZoneGroup = geoZoneGroups[i];

          // Groups with no zones are neither saved nor given an ID, and they do not advance
          // updatedIndex.
          if (geoZoneGroup.GeoZones.Count == 0)
            continue;

          // Convert.ToInt32 turns a null ID into 0.
          var id = Convert.ToInt32(updated[updatedIndex].ID_ON_SERVER);

          geoZoneGroup.IdOnServer = id;

          // The group is saved before its zones, and each zone before its points, with every
          // object carrying its new server ID.
          DbManager.Save((object)geoZoneGroup);

          for (int k = 0; k < geoZoneGroup.GeoZones.Count; k++)
          {
            var geoZone = geoZoneGroup.GeoZones[k];
            id = Convert.ToInt32(updated[updatedIndex].GEO_ZONES[k].ID_ON_SERVER);
            geoZone.IdOnServer = id;

            DbManager.Save((object)geoZone);

            for (int j = 0; j < geoZone.GeoPoints.Count; j++)
            {
              var geoPoint = geoZone.GeoPoints[j];
              id = Convert.ToInt32(updated[updatedIndex].GEO_ZONES[k].GEO_ZONE_POINTS[j].ID_ON_SERVER);
              geoPoint.IdOnServer = id;

              DbManager.Save((object)geoPoint);
            }
          }

          updatedIndex++;
        }
      }
    }

    /// <summary>
    /// Returns whatever DbManager.Save gives back, or null when no DbManager was resolved.
    /// </summary>
    public static GeoZoneGroup Save(GeoZoneGroup geoZoneGroup)
    {
      if (DbManager != null)
        return DbManager.Save(geoZoneGroup);
      return null;
    }

    public static void Save(GeoZone geoZone)
    {
      if (DbManager != null)
        DbManager.Save(geoZone);
    }

    /// <summary>
    /// Sends the whole array in one service call and returns the service's list. Failures are
    /// logged with their message and rethrown.
    /// </summary>
    public static List<GEO_ZONE_GROUP> UploadGeoZoneGroup(GEO_ZONE_GROUP[] geoZoneGroups)
    {
      try
      {
        using (var service = new RouteMonitorService())
        {
          var result = service.UploadGeoZoneGroup(geoZoneGroups);

          return result;
        }
      }
      catch (Exception ex)
      {
        Logger.Error("Ошибка RouteMonitorService.UploadRoute: {0}", ex.Message);
        throw;
      }
    }

    /// <summary>
    /// Deletes and the update below touch only the local manager and do nothing when it is missing.
    /// </summary>
    public static void Delete(GeoZoneGroup geoZoneGroup)
    {
      if (DbManager != null)
        DbManager.Delete(geoZoneGroup);
    }

    public static void Delete(GeoZone geoZone)
    {
      if (DbManager != null)
        DbManager.Delete(geoZone);
    }

    public static void Update(GeoZoneGroup geoZoneGroup)
    {
      if (DbManager != null)
        DbManager.Update((object)geoZoneGroup);
    }
  }
}
