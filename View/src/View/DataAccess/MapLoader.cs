/*
 * Loads a map in two stages and reports progress and results through its own events. A stream
 * receiver from DataAccessSettings fetches the data, and a map reader then parses the received
 * stream into a header and map objects. Control goes from LoadAsync to DownloadData, then
 * ReceiverCompleted, then ReadData, then MapReaderCompleted, which raises Completed. A failure at
 * any stage raises Failed with the exception and a user message. Each stage's handlers unsubscribe
 * from their source once it completes or fails, so later events from a finished source are not
 * handled.
 */
using System.IO;

namespace View.DataAccess
{
  using System;

  using MapData;
  using MapIO;
  using MyLib;

  public class MapLoader : IMapLoader
  {
    public event MyEventHandler<IMapLoader, MapHeader, MapObjects> Completed;
    public event MyEventHandler<double> DownloadingProgressChanged;
    public event MyEventHandler<IMapLoader, Exception, string> Failed;
    public event MyEventHandler<double> ReadingProgressChanged;

    /// <summary>
    /// Creating the receiver without a path always throws, because the empty path leaves the
    /// location unknown; the exception is caught here and reported through Failed as a settings
    /// error.
    /// </summary>
    private void DownloadData()
    {
      IStreamReceiver dataReceiver;
      try
      {
        dataReceiver = DataAccessSettings.CreateDefaultReceiver();
      }
      catch (Exception e)
      {
        this.OnFailed(this, e, "Ошибка доступа к настройкам.");
        return;
      }

      try
      {
        dataReceiver.Completed += ReceiverCompleted;
        dataReceiver.Failed += ReceiverFailed;
        dataReceiver.ReceivingProgressChanged += ReceiverReceivingProgressChanged;

        dataReceiver.ReceiveAsync();
      }
      catch (Exception e)
      {
        ReceiverFailed(dataReceiver, e, "Ошибка доступа к настройкам.");
      }
      finally
      {
        // Runs as soon as ReceiveAsync returns. With the resource receiver, the Completed handler
        // has already run inside that call.
        dataReceiver.Dispose();
      }
    }

    private void DownloadData(string mapPath)
    {
      // Unlike the parameterless overload, this one does not catch an exception thrown while
      // creating the receiver, so the exception reaches the caller of LoadAsync(mapPath).
      IStreamReceiver dataReceiver = DataAccessSettings.CreateDefaultReceiver(mapPath);

      try
      {
        dataReceiver.Completed += ReceiverCompleted;
        dataReceiver.Failed += ReceiverFailed;
        dataReceiver.ReceivingProgressChanged += ReceiverReceivingProgressChanged;

        dataReceiver.ReceiveAsync();
      }
      catch (Exception e)
      {
        ReceiverFailed(dataReceiver, e, "Ошибка доступа к настройкам.");
      }
      finally
      {
        dataReceiver.Dispose();
      }
    }

    private void loadAsync()
    {
      this.DownloadData();
    }

    private void loadAsync(string mapPath)
    {
      this.DownloadData(mapPath);
    }

    public void LoadAsync()
    {
      loadAsync();
    }

    public void LoadAsync(string mapPath)
    {
      loadAsync(mapPath);
    }

    private void MapReaderCompleted(IMapReader sender, MapHeader e1, MapObjects e2)
    {
      this.onCompleted(this, e1, e2);
      sender.Completed -= this.MapReaderCompleted;
      sender.Failed -= this.MapReaderFailed;
      sender.ProgressChanged -= this.MapReaderProgressChanged;
    }

    private void MapReaderFailed(IMapReader sender, Exception e)
    {
      this.OnFailed(this, e, "Ошибка чтения файла карты.");
      sender.Completed -= this.MapReaderCompleted;
      sender.Failed -= this.MapReaderFailed;
      sender.ProgressChanged -= this.MapReaderProgressChanged;
    }

    private void MapReaderProgressChanged(double e)
    {
      if (this.ReadingProgressChanged != null)
      {
        this.ReadingProgressChanged(e);
      }
    }

    private void onCompleted(IMapLoader sender, MapHeader mapHeader, MapObjects mapObjects)
    {
      if (this.Completed != null)
      {
        this.Completed(sender, mapHeader, mapObjects);
      }
    }

    private void OnFailed(IMapLoader sender, Exception e, string userMessage)
    {
      if (this.Failed != null)
      {
        this.Failed(sender, e, userMessage);
      }
    }

    /// <summary>
    /// The map reader has to be created after the receiver, because its format is read from the
    /// static configuration that creating the receiver set.
    /// </summary>
    private void ReadData(Stream stream)
    {
      IMapReader mapReader = DataAccessSettings.CreateDefaultMapReader(stream);

      mapReader.Completed += this.MapReaderCompleted;
      mapReader.Failed += this.MapReaderFailed;
      mapReader.ProgressChanged += this.MapReaderProgressChanged;
      GC.Collect();
      GC.WaitForPendingFinalizers();      
      mapReader.ReadAcync();
    }

    private void ReceiverCompleted(IStreamReceiver sender, Stream e)
    {
      this.ReadData(e);
      // ReadData runs before these unsubscriptions, while the receiver's Completed call is still
      // in progress.
      sender.Completed -= this.ReceiverCompleted;
      sender.Failed -= this.ReceiverFailed;
      sender.ReceivingProgressChanged -= this.ReceiverReceivingProgressChanged;
    }

    private void ReceiverFailed(IStreamReceiver sender, Exception e, string userMessage)
    {
      this.OnFailed(this, e, userMessage);
      sender.Completed -= this.ReceiverCompleted;
      sender.Failed -= this.ReceiverFailed;
      sender.ReceivingProgressChanged -= this.ReceiverReceivingProgressChanged;
    }

    /// <summary>
    /// The receiver reports whole percentages, which are passed on as double; the resource receiver
    /// sends a single value of 100.
    /// </summary>
    private void ReceiverReceivingProgressChanged(int e)
    {
      if (this.DownloadingProgressChanged != null)
      {
        this.DownloadingProgressChanged(e);
      }
    }
  }
}
