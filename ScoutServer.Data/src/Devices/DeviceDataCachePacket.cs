/*
 * Pairs a long identifier with one DatabasePack record; the constructor sets both, and both stay
 * settable.
 */
namespace ScoutServer.Data.Devices
{
   public class DeviceDataCachePacket
   {
       public long Id { get; set; }

       public Databases.DatabasePack Data { get; set; }

       public DeviceDataCachePacket(long id, Databases.DatabasePack data)
       {
           Id = id;
           Data = data;
       }
   }
}
