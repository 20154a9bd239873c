/*
 * Supplies map data through the stream-receiver interface by opening the given URI with
 * Application.GetRemoteStream, doing all its work synchronously inside ReceiveAsync. If the
 * resource is missing, ReceiveAsync throws. Otherwise it reports progress as 100 and passes the
 * stream to Completed, and the stream is disposed as soon as the handlers return.
 */
namespace View.DataAccess
{
  using System;
  using System.IO;
  using System.Windows;

  using MyLib;
  using System.Windows.Resources;

  public class ResourceStreamReceiver : IStreamReceiver
  {
    readonly Uri _packageUri;

    Uri _zippedDataUri;

    public ResourceStreamReceiver(Uri packageUri)
    {
      _packageUri = packageUri;
    }

    public ResourceStreamReceiver(Uri packageUri, Uri zippedDataUri) : this(packageUri)
    {
      _zippedDataUri = zippedDataUri;
    }

    public event MyEventHandler<IStreamReceiver, Stream> Completed;
    public event MyEventHandler<IStreamReceiver, Exception, string> Failed;
    public event MyEventHandler<int> ReceivingProgressChanged;

    private void onFailed(Exception e, string userMessage)
    {
      if (this.Failed != null)
      {
        this.Failed(this, e, userMessage);
      }
    }

    public void ReceiveAsync()
    {
      StreamResourceInfo resourceInfo = Application.GetRemoteStream(_packageUri);

      if (resourceInfo == null || resourceInfo.Stream == null)
      {
        throw new AssertException("Ресурс '" + _packageUri + "' не найден.");
      }

      if (this.ReceivingProgressChanged != null)
      {
        this.ReceivingProgressChanged(100);
      }

      using (resourceInfo.Stream)
      {
        if (this.Completed != null)
        {
          this.Completed(this, resourceInfo.Stream);
        }
      }
    }

    /// <summary>
    /// Has nothing to release, since the stream was already disposed at the end of ReceiveAsync.
    /// </summary>
    public void Dispose()
    {

    }
  }
}
