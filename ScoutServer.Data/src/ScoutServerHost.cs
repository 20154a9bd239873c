/*
 * Static holder for the process-wide IServer instance and a Shutdown flag.
 */
using ScoutServer.Data.Interfaces;

namespace ScoutServer.Data
{
    public static class ScoutServerHost
    {
        public static IServer Server
        {
            set; 
            get;
        }

        public static bool Shutdown { get; set; }
    }
}
