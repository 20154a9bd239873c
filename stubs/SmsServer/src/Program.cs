// Stand-in for the SMS server (another maker's server) that the program's SMS relay (SmsTranslator) sends
// its messages through: a console program on this machine's loopback that takes the relay's requests and, having
// no GSM modem, writes each message it accepts to sent.txt in its folder instead of sending it.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SmsServer
{
    internal static class Program
    {
        private static readonly object Sync = new object();
        private static int _lastId;

        /// <summary>
        /// SmsServer.exe folder [port [user password]]: listens on the loopback port (any free one by default)
        /// and, with a user, asks the relay to log in. Runs until a line is entered (or, without input, until it
        /// is ended).
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("SmsServer.exe folder [port [user password]]");
                return 1;
            }
            var folder = args[0];
            var user = args.Length > 3 ? args[2] : null;
            var password = args.Length > 3 ? args[3] : null;
            var listener = new TcpListener(IPAddress.Loopback, args.Length > 1 ? int.Parse(args[1]) : 0);
            listener.Start();
            new Thread(() => Accept(listener, folder, user, password)) { IsBackground = true }.Start();
            Console.WriteLine("SmsServer ready: port {0}, folder {1}", ((IPEndPoint)listener.LocalEndpoint).Port, folder);
            if (Console.ReadLine() == null)
            {
                Thread.Sleep(Timeout.Infinite);
            }
            listener.Stop();
            return 0;
        }

        private static void Accept(TcpListener listener, string folder, string user, string password)
        {
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client, folder, user, password)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// One line a request, one line an answer: "AUTH user password" logs in; "SEND phone encoding hex"
        /// (encoding UCS2, or a code page's number) takes a message, answered "OK id"; errors are "ERR reason".
        /// </summary>
        private static void Serve(TcpClient client, string folder, string user, string password)
        {
            using (client)
            using (var stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.ASCII))
            using (var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
            {
                var loggedIn = user == null;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var parts = line.Split(' ');
                    if (parts[0] == "AUTH" && parts.Length == 3)
                    {
                        loggedIn = user == null || (parts[1] == user && parts[2] == password);
                        writer.WriteLine(loggedIn ? "OK" : "ERR Access denied");
                    }
                    else if (parts[0] == "SEND" && parts.Length == 4)
                    {
                        writer.WriteLine(loggedIn ? "OK " + Save(folder, parts[1], Decode(parts[2], parts[3])) : "ERR Not logged in");
                    }
                    else
                    {
                        writer.WriteLine("ERR Unknown request");
                    }
                }
            }
        }

        private static string Decode(string encoding, string hex)
        {
            var bytes = new byte[hex.Length / 2];
            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber);
            }
            return (encoding == "UCS2" ? Encoding.BigEndianUnicode : Encoding.GetEncoding(int.Parse(encoding))).GetString(bytes);
        }

        /// <summary>
        /// Writes the message as a line of sent.txt: "id;yyyy-MM-dd HH:mm:ss;phone;text".
        /// </summary>
        private static int Save(string folder, string phone, string text)
        {
            lock (Sync)
            {
                var id = ++_lastId;
                File.AppendAllText(Path.Combine(folder, "sent.txt"),
                                   string.Format("{0};{1:yyyy-MM-dd HH:mm:ss};{2};{3}{4}", id, DateTime.Now, phone, text.Replace("\r", " ").Replace("\n", " "), Environment.NewLine),
                                   Encoding.UTF8);
                return id;
            }
        }
    }
}
