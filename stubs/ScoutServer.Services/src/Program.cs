// Stand-in for the tracking server's service host (ScoutServer.Services), another maker's server: a console
// program that hosts, on this machine only, the client access service that the program's clients (ZalbeNex.ClientAccessService) call,
// and answers from the terminals and track points in a data folder.
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using ZalbeNex.ClientAccessService.ClientServiceReference;
using ZalbeNex.ClientAccessService.HttpClientServiceReference;
using ZalbeNex.Data;

namespace ScoutServer.Services
{
    internal static class Program
    {
        /// <summary>
        /// ScoutServer.Services.exe data-folder [net.tcp-port [HTTP-port]]; the ports default to the program's
        /// service settings (6666, 6667). Runs until a line is entered (or, without input, until it is ended).
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("ScoutServer.Services.exe data-folder [net.tcp-port [HTTP-port]]");
                return 1;
            }
            var settings = new ServiceSettings();
            var tcpPort = args.Length > 1 ? int.Parse(args[1]) : settings.MainTcpPort;
            var httpPort = args.Length > 2 ? int.Parse(args[2]) : settings.MainHttpPort;

            var host = Open(new ClientAccessService(new ServerData(args[0])), tcpPort, httpPort);
            Console.WriteLine("ScoutServer.Services ready: net.tcp port {0}, HTTP port {1}, data {2}", tcpPort, httpPort, args[0]);
            if (Console.ReadLine() == null)
            {
                Thread.Sleep(Timeout.Infinite);
            }
            host.Close();
            return 0;
        }

        /// <summary>
        /// Hosts the service: the net.tcp contract, streamed as the client asks, and the HTTP one. Mono's net.tcp
        /// listener takes one request on a streamed connection, so it listens on a free loopback port behind a
        /// relay on the settings' port, which hands each request of a client's connection to it on a connection
        /// of its own.
        /// </summary>
        private static ServiceHost Open(ClientAccessService service, int tcpPort, int httpPort)
        {
            var innerPort = FreePort();
            var host = new ServiceHost(service);
            var tcp = new NetTcpBinding(SecurityMode.None) { TransferMode = TransferMode.Streamed, MaxReceivedMessageSize = int.MaxValue, ReaderQuotas = XmlDictionaryReaderQuotas.Max };
            host.AddServiceEndpoint(typeof(IClientAccessService), tcp, Address("net.tcp", tcpPort, "ClientAccessService"),
                                    new Uri(Address("net.tcp", innerPort, "ClientAccessService")));
            var http = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, ReaderQuotas = XmlDictionaryReaderQuotas.Max };
            host.AddServiceEndpoint(typeof(IHttpClientAccessService), http, Address("http", httpPort, "HttpClientAccessService"));
            host.Open();
            FramingRelay.Start(tcpPort, innerPort);
            return host;
        }

        private static string Address(string scheme, int port, string service)
        {
            return string.Format("{0}://localhost:{1}/ScoutServer.Services/{2}/", scheme, port, service);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
