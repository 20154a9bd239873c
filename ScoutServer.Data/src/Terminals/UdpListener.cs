/*
 * Binds a UdpClient to a given address and port and sends datagrams asynchronously, ignoring
 * socket errors when each send completes. It also exposes a ManualResetEvent that starts
 * unsignaled, a received-bytes buffer, and Enabled and Shutdown flags as settable properties.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ScoutServer.Data.Terminals
{
    public class UdpListener
   {
      public bool Enabled        { get; set; }

      public IPEndPoint ListenerEndPoint { get; set; }

      public UdpClient UdpClient   { get; set; }

      public ManualResetEvent ReceivedEvent { get; set; }

      public byte[] ReceivedBytes { get; set; }

      public bool Shutdown { get; set; }

      public UdpListener (IPAddress ipAddress, int port)
      {
         ListenerEndPoint = new IPEndPoint (ipAddress, port);
         // Binding happens in the constructor, so a port already in use fails here with
         // SocketException.
         UdpClient        = new UdpClient (ListenerEndPoint);

         Enabled = true;
         ReceivedEvent = new ManualResetEvent(false);
      }

      public void Start ()
      {
      }

      public void SendMessage (byte [] message, IPEndPoint ep)
      {
          // Locking on UdpClient keeps BeginSend calls from different threads from overlapping.
          // The listener itself is passed as the state that SendCallback reads back.
          lock (UdpClient)
          {
              UdpClient.BeginSend(message, message.Length, ep, SendCallback, this);
          }
      }

      /// <summary>
      /// Any send failure surfaces as the exception thrown by EndSend on that thread, and is caught here.
      /// </summary>
      private void SendCallback (IAsyncResult ar)
      {
         UdpListener u = (UdpListener) ar.AsyncState;

         try
         {
            u.UdpClient.EndSend (ar);
         }
         catch (SocketException)
         {
         }
         catch (ObjectDisposedException)
         {
         }
      }
   }
}
