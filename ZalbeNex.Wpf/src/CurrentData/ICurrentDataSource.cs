/*
 * Declares a source that raises DataReceived with Vehicle data after Subscribe is called.
 */
using System;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Wpf.CurrentData
{
    public interface ICurrentDataSource
    {
        event Action<Vehicle> DataReceived;

         void Subscribe(string gosNumber);
    }
}
