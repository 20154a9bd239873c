/*
 * Plain serializable record of one device reading. It has the same fields as RetranslatorPack
 * except serial, plus an extra ctrl value.
 */
using System;

namespace ScoutServer.Data.Devices
{
    [Serializable]
   public class DeviceData
   {
      public DateTime datetime;
      public float lon;
      public float lat;
      public float speed;
      public short course;
      public short dig_io;
      public short adc0;
      public short adc1;
      public short stat0;
      public short stat1;
      public short ctrl;
   }
}
