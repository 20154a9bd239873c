// Stand-in for the update server (another maker's server): answers each GET with the file of its folder that
// the path names, or 404.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace UpdateServer
{
    public sealed class FolderServer : IDisposable
    {
        private readonly string _folder;
        private readonly HttpListener _listener = new HttpListener();
        private readonly Thread _thread;

        public FolderServer(string folder, int port)
        {
            _folder = Path.GetFullPath(folder);
            Url = string.Format("http://localhost:{0}/", port);
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>
        /// The address to give the program's settings (AutoUpdateUrl).
        /// </summary>
        public string Url { get; private set; }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                using (var response = context.Response)
                {
                    var path = Path.GetFullPath(Path.Combine(_folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/'))));
                    if (!path.StartsWith(_folder) || !File.Exists(path))
                    {
                        response.StatusCode = 404;
                        continue;
                    }
                    var bytes = File.ReadAllBytes(path);
                    response.ContentLength64 = bytes.Length;
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
