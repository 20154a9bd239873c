/*
 * A BackgroundWorker that also carries a FIFO buffer of ReplicatorDataEvent items. Producers call
 * either Push overload and the worker drains the buffer with Pop or PopAll. Every buffer access
 * takes _sync, so producers and the draining thread can run at the same time; IsDone is a plain
 * flag read and written without the lock.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ZalbeNex.Core.Replication
{
    public class CurrentDataUpdater : BackgroundWorker
    {
        private readonly object _sync = new object();
        private readonly Queue<ReplicatorDataEvent> _buffer = new Queue<ReplicatorDataEvent>();
        private bool _isDone;

        public bool IsDone { get { return _isDone; } set { _isDone = value; } }

        public void Push(ReplicatorDataEvent query)
        {
            lock (_sync)
                _buffer.Enqueue(query);
        }

        /// <summary>
        /// Queue.Dequeue throws InvalidOperationException on an empty buffer, so only call this
        /// when an item is known to be waiting.
        /// </summary>
        public ReplicatorDataEvent Pop()
        {
            lock (_sync)
                return _buffer.Dequeue();
        }

        /// <summary>
        /// Enqueues the whole list under one lock, in list order, so no other Push can interleave
        /// with it; a null list throws.
        /// </summary>
        public void Push(List<ReplicatorDataEvent> argsList)
        {
            lock (_sync)
                argsList.ForEach(_buffer.Enqueue);
        }

        /// <summary>
        /// Drains everything under a single lock, so a concurrent Push lands either wholly before
        /// or wholly after; returns an empty list when nothing is queued.
        /// </summary>
        public List<ReplicatorDataEvent> PopAll()
        {
            lock (_sync)
            {
                List<ReplicatorDataEvent> resultList = new List<ReplicatorDataEvent>();

                while (_buffer.Count > 0)
                    resultList.Add(_buffer.Dequeue());

                return resultList;
            }
        }
    }
}
