/*
 * Contract for a map reader: ReadAcync starts it, it reports progress, and it ends with a header
 * and objects or an exception.
 */
using System;
using MapData;
using MyLib;

namespace MapIO
{
    public interface IMapReader
    {
        event MyEventHandler<IMapReader, MapHeader, MapObjects> Completed;
        event MyEventHandler<IMapReader, Exception> Failed;

        event MyEventHandler<double> ProgressChanged;
        void ReadAcync();
    }
    
}
