/*
 * Typed, serializable list of ReplicatorDataQuery items with a binary form: an Int32 count
 * followed by each item's own encoding. ToStream writes that form, and FromBinaryReader reads it
 * back along with a flag that says whether all items decoded. It also declares a nested
 * ProgressEventArgs type and a delegate that takes it.
 */
using System;
using System.Collections;
using System.IO;

namespace ScoutServer.Data.Replication
{
   [Serializable ()]
   public class ReplicatorDataQueryCollection : CollectionBase
   {
      public class ProgressEventArgs : EventArgs
      {
         public int Serial { get; set; }

         public int Persent { get; set; }

         public object Data { get; set; }

         /// <summary>
         /// Arguments come in the order pers, ser, obj, which is not the order in which the
         /// properties are declared.
         /// </summary>
         public ProgressEventArgs(int pers, int ser, object obj)
         {
            Persent = pers;
            Serial = ser;
            Data = obj;
         }
      }
      public delegate void ProgressEventHandler (ProgressEventArgs e);


      public ReplicatorDataQuery this[int index]
      {
         get
         {
            return List[index] as ReplicatorDataQuery;
         }
      }

      public ReplicatorDataQuery Add(ReplicatorDataQuery value)
      {
         List.Add(value);
         return value;
      }

      public void AddRange(ReplicatorDataQuery[] values)
      {
         foreach (ReplicatorDataQuery item in values)
         {
               Add(item);
         }
      }

      public bool Contains(ReplicatorDataQuery value)
      {
         return List.Contains(value);
      }

      public int IndexOf(ReplicatorDataQuery value)
      {
         return List.IndexOf(value);
      }

      public void Insert(int index, ReplicatorDataQuery value)
      {
         List.Insert(index, value);
      }

      public void Remove(ReplicatorDataQuery value)
      {
         List.Remove(value);
      }

      /// <summary>
      /// Reads the count, then that many queries. result is true only when every query reads
      /// successfully, so a count of zero yields true. On any exception, result is false and the items read so far
      /// are returned.
      /// </summary>
      public static ReplicatorDataQueryCollection FromBinaryReader(BinaryReader br, out bool result)
      {
         ReplicatorDataQueryCollection list = new ReplicatorDataQueryCollection();
         try
         {
            int length = br.ReadInt32();

            bool r = true;

            // A negative count skips the loop and still reports true with an empty list.
            for (int i = 0; i < length; i++)
            {
               bool itemResult;
               ReplicatorDataQuery item = ReplicatorDataQuery.FromBinaryReader(br, out itemResult);
               // An item is added even when its own result is false. Later items are still read,
               // because FromBinaryReader is called before r is combined.
               list.Add(item);
               r = r && itemResult;
            }

            result = r;
         }
         catch
         {
            result = false;
         }

         return list;
      }

      public void ToStream(BinaryWriter bw)
      {

         // Count is written first so the reader knows how many items follow.
         bw.Write(Count);

         foreach (ReplicatorDataQuery item in this)
         {
            item.ToStream(bw);
         }
      }
   }
}
