/*
 * A BackgroundWorker carrying a FIFO buffer of ReplicatorDataEvent items: callers Push single
 * events and the worker takes them with Pop or PopAll, each under _sync. IsDone and WaitForData
 * are plain flags kept without the lock.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ZalbeNex.Core.Replication
{
    public class DatabaseBackgroundWriter : BackgroundWorker
    {
        private readonly object _sync = new object();
        private readonly Queue<ReplicatorDataEvent> _buffer = new Queue<ReplicatorDataEvent>();
        private bool _isDone;
        private bool _waitForData;

        public bool IsDone { get { return _isDone; } set { _isDone = value; } }

        public bool WaitForData { get { return _waitForData; } set { _waitForData = value; } }

        /// <summary>
        /// Reads Count without taking _sync, so the value may already be out of date by the time it
        /// is used.
        /// </summary>
        public int BufferCount { get { return _buffer.Count; } } 

        public void Push(ReplicatorDataEvent query)
        {
            lock (_sync)
                _buffer.Enqueue(query);
        }

        /// <summary>
        /// Throws InvalidOperationException when the buffer is empty; PopAll returns an empty list
        /// in that case instead.
        /// </summary>
        public ReplicatorDataEvent Pop()
        {
            lock (_sync)
                return _buffer.Dequeue();
        }

        public List<ReplicatorDataEvent> PopAll()
        {
            lock (_sync)
            {
                var resultList = new List<ReplicatorDataEvent>();

                while (_buffer.Count > 0)
                    resultList.Add(_buffer.Dequeue());

                return resultList;
            }
        }
    }
}
