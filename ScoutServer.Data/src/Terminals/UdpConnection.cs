/*
 * Represents one remote UDP endpoint on a shared listener as a queue of received datagrams.
 * PushMessage adds packets. Readers either take them all at once with PopMessages or block in
 * ReadMessage, which checks the queue every 100 ms until data arrives or the timeout passes. Every
 * queue access locks on the Messages queue itself. Close aborts the handler thread and logs any
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NLog;

namespace ScoutServer.Data.Terminals
{
    public class UdpConnection
    {
        private readonly UdpListener _listener;
        private readonly IPEndPoint _ep;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public Thread HandleThread { get; set; }

        public DateTime ConnectDateTime { get; set; }
        
        public UdpConnectionHandler ConnectionHandlerMethod { get; set; }

        public UdpConnection(UdpConnectionHandler handler, UdpListener listener, IPEndPoint ep)
        {            
            ConnectionHandlerMethod = handler;
            _listener = listener;
            _ep = ep;
            Messages = new Queue<byte[]>();
        }

        public UdpListener Listener
        {
            get { return _listener; }
        }

        public IPEndPoint IpEndPoint
        {
            get { return _ep; }
        }

        public void PushMessage(byte[] receivedBytes)
        {
            lock(Messages)
            {
                Messages.Enqueue(receivedBytes);
            }            
        }

        public  Queue<byte[]> Messages { get; set; }

        public List<byte[]> PopMessages()
        {
            // Returns an empty list rather than null when nothing is queued; packets come out in
            // arrival order.
            List<byte[]> arr = new List<byte[]>();

            lock(Messages)
            {
                while(Messages.Count > 0)
                {
                    arr.Add(Messages.Dequeue());
                }
            }

            return arr;
        }

        // це блокуюча операція !!!!!
        // якщо повідомлення нема чекай 'timeout' часу
        // якщо хандл замкнувся то лови exception
        public byte[] ReadMessage()
        {
            byte[] data = null;

            // A fixed 30-second limit; with 100 ms sleeps this means roughly 300 checks of the
            // queue before the exception is thrown.
            TimeSpan timeout = TimeSpan.FromSeconds(30);
            DateTime dtBeginTimeout = DateTime.Now;

            while (true)
            {
                lock (Messages)
                {
                    if (Messages.Count > 0)
                        data = Messages.Dequeue();
                }

                if (data != null) break;

                if ((DateTime.Now - dtBeginTimeout) >= timeout)
                    throw new Exception("Udp listener read timeout.");

                // The lock is released before sleeping, so PushMessage can add data while this
                // reader waits.
                Thread.Sleep(100);                
            }

            return data;
        }

        public byte[] ReadMessage(TimeSpan timeOut)
        {
            byte[] data = null;

            TimeSpan timeout = timeOut;
            DateTime dtBeginTimeout = DateTime.Now;

            while (true)
            {
                lock (Messages)
                {
                    if (Messages.Count > 0)
                        data = Messages.Dequeue();
                }

                if (data != null) break;

                // A zero or negative timeOut checks the queue once and then throws if it was
                // empty.
                if ((DateTime.Now - dtBeginTimeout) >= timeout)
                    throw new Exception("Udp listener read timeout.");

                Thread.Sleep(100);                
            }

            return data;
        }

        public void Close()
        {
            try
            {
                // Thread.Abort throws on runtimes that do not support it, and that exception is
                // caught and logged below instead of leaving Close.
                if (HandleThread != null)
                    HandleThread.Abort();
            }
            catch(Exception exc)
            {
                _logger.Error(exc);
            }
        }
    }
}
