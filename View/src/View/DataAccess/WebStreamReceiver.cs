/*
 * Downloads map data from a URL, using a new WebClient for each request. It passes download
 * percentages on and hands the opened response stream to Completed. Errors go through Failed, with
 * a user message that depends on whether any progress had arrived before the failure.
 */
namespace View.DataAccess
{
  using System;
  using System.IO;
  using System.Net;

  using MyLib;

  public class WebStreamReceiver : IStreamReceiver
  {
    /// <summary>
    /// Reset at the start of each request and set by every progress event. It separates a broken
    /// connection from a server that was never reached.
    /// </summary>
    bool _isAnyDataGot;
    readonly Uri _packageUri;
    Uri _zippedDataUri;
    public WebStreamReceiver(Uri packageUri)
    {
      _packageUri = packageUri;
    }

    public WebStreamReceiver(Uri packageUri, Uri zippedDataUri) : this(packageUri)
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

    private void openAsync(Uri uri)
    {
      _isAnyDataGot = false;

      WebClient client = new WebClient();
      client.OpenReadCompleted += this.webClient_OpenReadCompleted;
      client.DownloadProgressChanged += this.webClient_DownloadProgressChanged;
      client.OpenReadAsync(uri);
    }

    public void ReceiveAsync()
    {
      this.openAsync(_packageUri);
    }

    private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
      _isAnyDataGot = true;

      if (this.ReceivingProgressChanged != null)
      {
        this.ReceivingProgressChanged(e.ProgressPercentage);
      }
    }

    private void webClient_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
    {
      string userMessage;

      if (e.Error != null)
      {
        // For example, a failure after at least one progress event gets the broken-connection
        // message, and a failure before any data gets the cannot-reach-server message.
        userMessage = (_isAnyDataGot ? 
          "Произошел разрыв соединения, проверьте Интернет-соединени и презапустите приложение." : 
          "Невозможно получить данные с сервера, проверьте Интернет-соединение и перезапустите приложение.");
        this.onFailed(e.Error, userMessage);

        return;
      }

      // The stream is not disposed here, so the Completed handler takes ownership of it.
      Stream stream = e.Result;

      if (this.Completed != null)
      {
        this.Completed(this, stream);
      }
    }

    #region Члены IDisposable

    /// <summary>
    /// Only suppresses finalization; the WebClient and any request still running are left alone.
    /// </summary>
    public void Dispose()
    {
      GC.SuppressFinalize(this);
    }

    #endregion
  }
}
