/*
 * Starts the map view asynchronously. Started supplies the IMapController, Completed gives a
 * latitude and longitude, and Failed gives an exception and a user message; Logger exposes the log
 * model.
 */
using System;
using Log;

namespace View
{
    public delegate void StartedHandler(object sender, IMapController mapController);
    public delegate void CompleteHandler(object sender, double lat, double lon);
    public delegate void FailedHandler(object sender, Exception e, string userMessage);

    public interface IStarter
    {
        ILoggerModel Logger { get; }
        event FailedHandler Failed;
        event StartedHandler Started;
        event CompleteHandler Completed;
        void StartAsync();
    }
}
