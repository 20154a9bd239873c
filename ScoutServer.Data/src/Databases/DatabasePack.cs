/*
 * Holds one position and sensor record as XML-serializable properties. It converts the record to
 * and from a fixed binary layout and to a RetranslatorPack. The binary form is 32 bytes: an 8-byte
 * DateTime.ToBinary value, then Lat, Lon and Speed as 4-byte floats, then six Int16 fields from
 * Course to STAT1.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using ScoutServer.Data.Retranslation;

namespace ScoutServer.Data.Databases
{
   [Serializable()]
   public class DatabasePack : ICloneable
   {
      [XmlAttribute()]
      public DateTime DateTime  { get; set; }

      [XmlAttribute()]
      public double Lon { get; set; }

      [XmlAttribute()]
      public double Lat { get; set; }

      [XmlAttribute()]
      public double Speed { get; set; }

      [XmlAttribute()]
      public short Course { get; set; }

      [XmlAttribute()]
      public short DIO { get; set; }

      [XmlAttribute()]
      public short ADC0 { get; set; }

      [XmlAttribute()]
      public short ADC1 { get; set; }

      [XmlAttribute()]
      public short STAT0 { get; set; }

      [XmlAttribute()]
      public short STAT1 { get; set; }

      [XmlAttribute()]
      public string Data { get; set; }

      #region Члены ICloneable

      /// <summary>
      /// MemberwiseClone makes a shallow copy, but every member is a value type or an immutable
      /// string, so the copy shares no mutable state.
      /// </summary>
      public object Clone()
      {
         return MemberwiseClone();
      }

      #endregion

      public DatabasePack()
      {
         Data = "";
      }

      /// <summary>
      /// Data is not written and the doubles are narrowed to float. A round trip therefore keeps
      /// only single precision and brings Data back as an empty string.
      /// </summary>
      public void ToStream(BinaryWriter bw)
      {
          bw.Write(DateTime.ToBinary());         
          bw.Write((float)Lat);
          bw.Write((float)Lon);
          bw.Write((float)Speed);
          bw.Write(Course);
          bw.Write(DIO);
          bw.Write(ADC0);
          bw.Write(ADC1);
          bw.Write(STAT0);
          bw.Write(STAT1);
      }

      public static DatabasePack FromBinaryReader(BinaryReader br)
      {
         DatabasePack p = new DatabasePack();

         // Fields are read in ToStream's order, with Lat before Lon. ToBinary and FromBinary also
         // carry the DateTime Kind across.
         p.DateTime = DateTime.FromBinary(br.ReadInt64());
         p.Lat = br.ReadSingle();
         p.Lon = br.ReadSingle();
         p.Speed = br.ReadSingle();
         p.Course = br.ReadInt16();
         p.DIO = br.ReadInt16();
         p.ADC0 = br.ReadInt16();
         p.ADC1 = br.ReadInt16();
         p.STAT0 = br.ReadInt16();
         p.STAT1 = br.ReadInt16();

         return p;
      }
      
      public RetranslatorPack ToRetranslatorPack(string id)
      {
         // short.Parse throws FormatException for a non-numeric id and OverflowException outside
         // -32768..32767, as for "40000".
         RetranslatorPack result = new RetranslatorPack
         {
            serial = short.Parse(id), 
            datetime = DateTime, 
            lon = (float)Lon, 
            lat = (float)Lat, 
            speed = (float)Speed, 
            course = Course, 
            dig_io = DIO, 
            adc0 = ADC0, 
            adc1 = ADC1, 
            stat0 = STAT0, 
            stat1 = STAT1
         };

         return result;
      }
   }
}
