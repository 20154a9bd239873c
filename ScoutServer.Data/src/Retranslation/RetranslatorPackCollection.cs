/*
 * Keeps packs waiting for retranslation in a bounded FIFO protected by a lock. Push adds at the
 * tail and drops the oldest items once the count passes MaxCount. Pop, PopData and PopAllData take
 * items from the head. ToStream writes a count followed by each pack, and FromStream reads that
 * layout back into a new collection whose limit is 25000.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using ScoutServer.Data.Retranslation;

namespace ScoutServer.Data.Retranslation
{
    [Serializable]
    public class RetranslatorPackCollection
    {
        /// <summary>
        /// ToStream casts every item to RetranslatorPack, so a collection that is serialized must
        /// hold only packs.
        /// </summary>
        private Queue<object> _dataFifo;

        int _maxCount;
        /// <summary>
        /// A new limit takes effect only on the next Push. Items above a lowered limit stay until
        /// then.
        /// </summary>
        public int MaxCount
        {
            get { return _maxCount; }
            set { _maxCount = value; }
        }

        public int Count
        {
            get { return _dataFifo.Count; }
        }

        /// <summary>
        /// Guards _dataFifo in every member that changes or walks it. Count and FromStream read
        /// without it.
        /// </summary>
        private readonly object _thisLock = new object();


        public RetranslatorPackCollection(int max)
        {
            _maxCount = 0;
            _maxCount = max;
            _dataFifo = new Queue<object>();
        }

        /// <summary>
        /// Deserializes pack collection from stream
        /// </summary>
        /// <param name="s">Input stream</param>
        /// <returns>Restored pack collection</returns>
        public static RetranslatorPackCollection FromStream(Stream s)
        {
            // The limit of 25000 applies only to later pushes, so a loaded count above it is not
            // trimmed here.
            RetranslatorPackCollection pc = new RetranslatorPackCollection(25000);

            BinaryReader reader = new BinaryReader(s);

            // Reads the count prefix that ToStream writes. Each pack then reads its own bytes
            // directly from s.
            int count = reader.ReadInt32();

            Queue<object> stack = new Queue<object>();
            for (int i = 0; i < count; i++)
            {
                RetranslatorPack pack = RetranslatorPack.FromStream(s);
                stack.Enqueue(pack);
            }

            // Replaces the empty queue that the constructor created.
            pc._dataFifo = stack;

            return pc;
        }

        /// <summary>
        /// Serializes pack collection into stream
        /// </summary>
        /// <param name="s">Output stream</param>
        public void ToStream(Stream s)
        {
            BinaryWriter writer = new BinaryWriter(s);
            lock (this._thisLock)
            {
                writer.Write(_dataFifo.Count);
                // Flushes the count into s before the packs write to s directly, so the prefix
                // comes first in the stream.
                writer.Flush();

                foreach (RetranslatorPack item in _dataFifo)
                {
                    item.ToStream(s);
                }
            }
        }

        /// <summary>
        /// Pushes data into queue. Thread safe method
        /// </summary>
        /// <param name="pack">Pushed pack</param>
        public void Push(object pack)
        {
            lock (this._thisLock)
            {
                _dataFifo.Enqueue(pack);

                // With MaxCount 3 and A, B, C queued, pushing D leaves B, C, D. A MaxCount of zero
                // or less empties the queue after every push.
                while (_dataFifo.Count > this._maxCount)
                {
                    _dataFifo.Dequeue();
                }
            }
        }

        /// <summary>
        /// Pops data from queue
        /// </summary>
        /// <returns>Poped object</returns>
        public object Pop()
        {
            lock (this._thisLock)
            {
                // Queue.Dequeue throws InvalidOperationException when the queue is empty, so
                // callers must check Count first.
                return _dataFifo.Dequeue();
            }
        }

        /// <summary>
        /// returns all data from queue
        /// </summary>
        public List<object> PopAllData()
        {
            List<object> res = new List<object>();
            lock (this._thisLock)
            {
                while (this.Count > 0)
                {
                    res.Add(this._dataFifo.Dequeue());
                }
            }
            return res;
        }

        /// <summary>
        /// Returns up to max items from the head. For example, with 5 queued and max 2 it returns
        /// the first two and leaves three. The check comes after the add, so a max of zero or less
        /// still takes one item when any exist.
        /// </summary>
        public List<object> PopData(int max)
        {
            List<object> res = new List<object>();
            lock (this._thisLock)
            {
                while (this.Count > 0)
                {
                    res.Add(this._dataFifo.Dequeue());
                    if (res.Count >= max)
                        break;
                }
            }
            return res;
        }

        public void Clear()
        {
            lock (this._thisLock)
            {
                this._dataFifo.Clear();
            }
        }
    }
}
