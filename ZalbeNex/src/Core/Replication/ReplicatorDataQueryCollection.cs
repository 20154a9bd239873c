/*
 * A typed CollectionBase of ReplicatorDataQuery that sends its queries over a network stream in
 * batches. ToStream writes up to 31 queries at a time, closes each batch with a 255 byte, and
 * removes every query it sends, so the collection is empty afterwards. FromStream reads one such
 * batch. Each query in a batch starts with the 0 byte that ReplicatorDataQuery.ToStream writes,
 * and FromStream consumes that byte as its loop test.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Net.Sockets;

namespace ZalbeNex.Core.Replication
{
    [Serializable]
    public class ReplicatorDataQueryCollection : CollectionBase
    {
        // Add

        public ReplicatorDataQuery Add(ReplicatorDataQuery  value)
        {
            this.List.Add(value);

            return value;
        }

        public void AddRange(ReplicatorDataQuery [] values)
        {
            // Goes through InnerList, so CollectionBase's OnInsert and OnValidate hooks run for
            // Add and Insert but not for items added here.
            this.InnerList.AddRange(values);
        }

        // Contains

        public bool Contains(ReplicatorDataQuery  value)
        {
            return this.List.Contains(value);
        }


        // IndexOf

        public  int IndexOf(ReplicatorDataQuery  value)
        {
            return List.IndexOf(value);
        }


        // Insert
        public void Insert(int index, ReplicatorDataQuery value)
        {
            this.List.Insert(index, value);
        }


        // Remove

        public void Remove(ReplicatorDataQuery  value)
        {
            // Going through List, a value that is not in the collection throws ArgumentException
            // instead of being ignored.
            this.List.Remove(value);
        }


        // Item (indexer)
        public  ReplicatorDataQuery  this[int index] { get { return (ReplicatorDataQuery ) (this.List[index]); } }


        public static ReplicatorDataQueryCollection FromStream(BinaryReader br, out bool result)
        {
            ReplicatorDataQueryCollection resultCol = new ReplicatorDataQueryCollection();

            // Each pass reads one byte: 255 ends the batch, and any other value (the 0 each query
            // writes) is taken as the start of a query; a stream that ends before the 255 throws
            // EndOfStreamException.
            while (br.ReadByte() != 255)
            {
                bool itemResult;
                ReplicatorDataQuery item = ReplicatorDataQuery.FromStream(br, out itemResult);

                if (itemResult)
                    resultCol.Add(item);
       
            }

            // True for every batch that reaches its terminator, including one that carries no
            // queries.
            result = true;

            return resultCol;
        }

        public void ToStream(NetworkStream networkStream)
        {
            List<ReplicatorDataQuery> itemsList = new List<ReplicatorDataQuery>();

            bool first;

            do
            {
                // The loop breaks after the 31st item because the test is Count > 30; for example,
                // 70 queries go out as batches of 31, 31 and 8, each followed by 255.
                foreach (ReplicatorDataQuery item in this.List)
                {
                    itemsList.Add(item);

                    if (itemsList.Count > 30)
                    {
                        break;
                    }
                }

                // An empty collection leaves on the first pass and writes nothing at all, not even
                // a 255.
                first = itemsList.Count == 0;

                if (first)
                    break;

                // The queries and the 255 terminator are written straight to networkStream;
                // FromStream reads a batch up to the terminator and takes no count.
                BinaryWriter bw = new BinaryWriter(networkStream);

                foreach (ReplicatorDataQuery item in itemsList)
                {
                    item.ToStream(networkStream);
                }

                bw.Write((byte)255);

                // Removing the sent items is what makes the next pass's foreach start at unsent
                // ones; the loop ends on the first pass that finds the collection empty.
                foreach (ReplicatorDataQuery item in itemsList)
                {
                    this.List.Remove(item);
                }


                itemsList.Clear();
            } while (first == false);


        }

        public static ReplicatorDataQueryCollection FromStreamExt(BinaryReader br, out bool result)
		{

            result = false;

            return null;
        }

        public void ToStreamExt(NetworkStream networkStream)
        {
            // The body runs once: Clear empties the list, so the while test is false afterwards.
            do
            {
                  foreach (ReplicatorDataQuery item in this.List)
                  {
                      item.ToStreamExt(networkStream);
                  }

                  List.Clear();
            }
            while (List.Count > 0);
        }

        /// <summary>
        /// Public fields, set once from the constructor's three arguments in the same order.
        /// </summary>
        public class ProgressEventArgs : EventArgs
        {
            public int Persent;
            public int Serial;
            public object Data;

            public ProgressEventArgs(int pers, int ser, object obj)
            {
                Persent = pers;
                Serial = ser;
                Data = obj;
            }
        }

    }
}
