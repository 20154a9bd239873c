/*
 * Reads and writes one record in a 34-byte layout: Int16 serial, Int64 time, lon, lat and speed as
 * floats, then six Int16 fields. Time is stored as whole seconds since 1970-01-01, not as DateTime
 * ticks.
 */
using System;
using System.IO;

namespace ScoutServer.Data.Retranslation
{
    [Serializable]
   public class RetranslatorPack
   {
      public short serial;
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

      public static RetranslatorPack FromStream (Stream s)
      {
         RetranslatorPack result = new RetranslatorPack ();

         // The reader is not disposed, which leaves the caller's stream open for later data;
         // ToStream does the same with its writer.
         BinaryReader br = new BinaryReader (s);

         result.serial = br.ReadInt16();
         long ticks = br.ReadInt64();
         // 621355968000000000 is the tick count of 1970-01-01, and one second is 10000000 ticks;
         // the result has DateTimeKind Unspecified.
         ticks = ticks * 10000000 + 621355968000000000;
         result.datetime = new DateTime (ticks);
         result.lon = br.ReadSingle ();
         result.lat = br.ReadSingle ();
         result.speed = br.ReadSingle ();
         result.course = br.ReadInt16 ();
         result.dig_io = br.ReadInt16 ();
         result.adc0 = br.ReadInt16 ();
         result.adc1 = br.ReadInt16 ();
         result.stat0 = br.ReadInt16 ();
         result.stat1 = br.ReadInt16 ();

         return result;
      }

      public void ToStream (Stream s)
      {
         BinaryWriter bw = new BinaryWriter (s);

         bw.Write (serial);
         // Integer division drops the fractional second. For example, 00:01:05.7 after the epoch
         // is written as 65 and reads back as 00:01:05.
         long ticks = (datetime.Ticks - 621355968000000000)/10000000;
         bw.Write (ticks);
         bw.Write (lon);
         bw.Write (lat);
         bw.Write (speed);
         bw.Write (course);
         bw.Write (dig_io);
         bw.Write (adc0);
         bw.Write (adc1);
         bw.Write (stat0);
         bw.Write (stat1);
      }
   }
}
