/*
 * Loads a map, either with no arguments or from a given path. It reports downloading and reading
 * progress separately and ends with Completed, or with Failed carrying an exception and a string.
 */
using System;
using MapData;
using MyLib;

namespace View.DataAccess
{
    public interface IMapLoader
    {
        void LoadAsync();
        void LoadAsync(string mapPath);

        // первичные данные
        event MyEventHandler<IMapLoader, MapHeader, MapObjects> Completed;

        event MyEventHandler<double>                ReadingProgressChanged;
        event MyEventHandler<IMapLoader, Exception, string> Failed;
        event MyEventHandler<double>                DownloadingProgressChanged;
    }
}
