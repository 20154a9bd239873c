/*
 * Builds the objects that fetch and parse map data: a stream receiver that locates the data and a
 * map reader that parses the received stream. Both use one static configuration, which
 * createDefaultReceiver rebuilds on every call and createMapReader only reads, so the receiver for
 * a map must be created before its reader. Until then the format keeps its default value and
 * creating a reader throws. Errors are raised as AssertException.
 */
using System.Windows.Resources;

namespace View.DataAccess
{
  using System;
  using System.Windows;

  using MapIO;
  using MapIO.MapskFormat;
  using MapIO.PolishFormat;

  using MyLib;
  using MyLib.IO;

  public class DataAccessSettings
  {
    private enum DataLocation
    {
      Unknown,
      Server,
      Local,
      Resource
    }

    private enum MapDataFormat
    {
      Unknonw,
      Mapsk,
      Polish
    }

    private struct DataAccessConfig
    {
      public string       MapUri;
      public string       ZippedFileName;
      public DataLocation DataLocation;
      public MapDataFormat MapDataFormat;
    }

    /// <summary>
    /// Shared by all callers; the most recent createDefaultReceiver call decides which format
    /// createMapReader uses.
    /// </summary>
    private static DataAccessConfig dataAccessConfig;

    /// <summary>
    /// A non-empty path gives Polish format, Resource location, the path as MapUri and no zipped
    /// name. An empty path leaves the struct at its defaults, which are the Unknown location and
    /// the Unknonw format.
    /// </summary>
    private static DataAccessConfig createDataAccessConfig(string mapPath)
    {
      DataAccessConfig result = new DataAccessConfig();

      if (mapPath != string.Empty)
      {
        result.MapDataFormat = MapDataFormat.Polish;
        result.MapUri = mapPath;
        result.DataLocation = DataLocation.Resource;
        result.ZippedFileName = "";
      }
      return result;
    }

    public static IMapReader CreateDefaultMapReader(System.IO.Stream mapStream)
    {
      return createMapReader(mapStream);
    }

    private static IStreamReceiver createDefaultReceiver(string mapPath)
    {
      dataAccessConfig = createDataAccessConfig(mapPath);

      switch (dataAccessConfig.DataLocation)
      {
        case DataLocation.Server:
          if (string.IsNullOrEmpty(dataAccessConfig.MapUri))
          {
            throw new AssertException("Не задан URL файла карты.");
          }

          Uri serverUri = new Uri(dataAccessConfig.MapUri, UriKind.Absolute);

          if (string.IsNullOrEmpty(dataAccessConfig.ZippedFileName))
          {
            return new WebStreamReceiver(serverUri);
          }
          else
          {
            return new WebStreamReceiver(serverUri, new Uri(dataAccessConfig.ZippedFileName, UriKind.Relative));
          }

        case DataLocation.Resource:
          if (string.IsNullOrEmpty(dataAccessConfig.MapUri))
          {
            throw new AssertException("Не задан путь к ресурсу карты.");
          }

          Uri resourceUri;

          if (mapPath != string.Empty)
          {
            resourceUri = new Uri("pack://siteoforigin:,,,/" + dataAccessConfig.MapUri);
          }
          else
          {
            resourceUri = new Uri("Settings/" + dataAccessConfig.MapUri, UriKind.Relative);
          }

          if (string.IsNullOrEmpty(dataAccessConfig.ZippedFileName))
          {
            return new ResourceStreamReceiver(resourceUri);
          }
          else
          {
            return new ResourceStreamReceiver(resourceUri, new Uri(dataAccessConfig.ZippedFileName, UriKind.Relative));
          }

        // An empty path ends up here because its config keeps the Unknown location, so the
        // parameterless CreateDefaultReceiver always throws this exception.
        case DataLocation.Local:
        default:
          throw new AssertException("Путь к файлу карты задан неверно, проверьте файл настроек.");
      }
    }

    public static IStreamReceiver CreateDefaultReceiver()
    {
      return createDefaultReceiver(string.Empty);
    }

    public static IStreamReceiver CreateDefaultReceiver(string mapPath)
    {
      return createDefaultReceiver(mapPath);
    }

    private static IMapReader createMapReader(System.IO.Stream mapStream)
    {
      switch (dataAccessConfig.MapDataFormat)
      {
        case MapDataFormat.Mapsk:
          IReader reader = new Reader(mapStream);

          return new MapskMapReader(new TypeReader(reader));

        case MapDataFormat.Polish:
          // Forces a full collection and waits for finalizers, so that memory held by earlier
          // objects is reclaimed before the Polish text reader is built.
          GC.Collect();
          GC.WaitForPendingFinalizers();
          TextReader tr = new TextReader(mapStream);
          return new PolishMapReader(tr);

        default:
          throw new AssertException("Формат файла карты задан неверно, проверьте файл настроек.");
      }
    }

    private static string readXmlSettings(string configPath)
    {
      // An empty argument falls back to the default settings file. The relative path is opened
      // through Application.GetRemoteStream, and the whole file is returned as one string.
      string fileName = (configPath == string.Empty) ? "Settings/DataAccess.xml" : configPath;
      StreamResourceInfo resourceInfo = Application.GetRemoteStream(new Uri(fileName, UriKind.Relative));

      if (resourceInfo == null || resourceInfo.Stream == null)
      {
        throw new AssertException("Файл '" + fileName + "' не найден.");
      }

      System.IO.StreamReader sr = new System.IO.StreamReader(resourceInfo.Stream);

      return sr.ReadToEnd();
    }
  }
}
