// Stand-in for the update server (another maker's server), on this machine only: a console program that serves
// the update list (update.xml) and the update's files from a folder, over HTTP on a loopback port.
using System;
using System.Threading;

namespace UpdateServer
{
    internal static class Program
    {
        /// <summary>
        /// UpdateServer.exe folder [port]; the port defaults to 8090. Runs until a line is entered (or, without
        /// input, until it is ended).
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("UpdateServer.exe folder [port]");
                return 1;
            }
            using (var server = new FolderServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 8090))
            {
                Console.WriteLine("UpdateServer ready: {0} serves {1}", server.Url, args[0]);
                if (Console.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
            return 0;
        }
    }
}
