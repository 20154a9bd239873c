using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Scout.Common.Libraries.Utils
{
    /// <summary>
    /// Keeps one running copy of the program per user session. The first copy listens on a
    /// loopback port named by the program's title (named mutexes and file locks are not seen
    /// across processes under Mono); a later copy finds the port taken and asks the first to
    /// bring its window forward.
    /// </summary>
    public static class SingleApplication
    {
        private static TcpListener _listener;

        private static int Port
        {
            get
            {
                // A stable hash of the title, in 20000..32767: below the ports the system hands out to
                // outgoing connections (Linux from 32768, Windows from 49152), so no connection of
                // another program holds it and makes a lone copy think it runs twice.
                var hash = 0;
                foreach (var c in ProgramInfo.AssemblyTitle + Environment.UserName)
                {
                    hash = unchecked(hash * 31 + c);
                }
                return 20000 + (int)((uint)hash % 12768);
            }
        }

        /// <summary>
        /// True when another copy of the program runs; otherwise this copy becomes the running
        /// one until it exits.
        /// </summary>
        public static bool IsAlreadyRunning()
        {
            if (_listener != null) return false;
            try
            {
                var listener = new TcpListener(IPAddress.Loopback, Port);
                listener.Start();
                _listener = listener;
                _listener.BeginAcceptTcpClient(OnSwitchRequest, null);
                return false;
            }
            catch (SocketException)
            {
                return true;
            }
        }

        /// <summary>
        /// Asks the running copy to restore and activate its main window.
        /// </summary>
        public static void SwitchToCurrentInstance()
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, Port);
                }
            }
            catch (SocketException)
            {
                // The running copy has just exited: nothing to switch to.
            }
        }

        private static void OnSwitchRequest(IAsyncResult result)
        {
            try
            {
                _listener.EndAcceptTcpClient(result).Close();
                _listener.BeginAcceptTcpClient(OnSwitchRequest, null);
            }
            catch (ObjectDisposedException)
            {
                return;
            }

            var form = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (form == null) return;
            form.BeginInvoke(new MethodInvoker(() =>
            {
                if (form.WindowState == FormWindowState.Minimized)
                    form.WindowState = FormWindowState.Normal;
                form.Activate();
            }));
        }
    }
}
