/*
 * Event arguments whose only data is a settable Shutdown flag.
 */
using System;

namespace ScoutServer.Data.Devices
{
   public class DeviceDataCacheEventArgs : EventArgs
   {
       public bool Shutdown { get; set; }
   }
}
