/*
 * Queues replication events under one lock so producers on any thread can Push them and the
 * ZoneMonitor loop can take them in batches with PopAll; the class is also the BackgroundWorker
 * that runs that loop. IsDone and IsPaused are plain fields outside the lock.
 */
using System.Collections.Generic;
using System.ComponentModel;

using ZalbeNex.Core.Replication;

namespace ZalbeNex.Core.ZoneMonitoring
{
    public class ZoneMonitorDataProcessor : BackgroundWorker
    {
        private readonly object _sync = new object();

        private readonly Queue<ReplicatorDataEvent> _buffer = new Queue<ReplicatorDataEvent>();

        private bool _isDone;

        private bool _isPaused;

        public bool IsDone
        {
            get
            {
                return _isDone;
            }
            set
            {
                _isDone = value;
            }
        }

        public bool IsPaused
        {
            get
            {
                return _isPaused;
            }
            set
            {
                _isPaused = value;
            }
        }

        public void Push(ReplicatorDataEvent query)
        {
            lock (_sync)
            {
                _buffer.Enqueue(query);
            }
        }

        public ReplicatorDataEvent Pop()
        {
            lock (_sync)
            {
                // Throws InvalidOperationException when the queue is empty.
                return _buffer.Dequeue();
            }
        }

        public void Push(List<ReplicatorDataEvent> argsList)
        {
            if (argsList != null)
            {
                lock (_sync)
                {
                    // While paused, the whole list is dropped rather than held; the single-event
                    // Push ignores IsPaused.
                    if (!IsPaused)
                    {
                        for (int i = 0; i < argsList.Count; i++)
                        {
                            _buffer.Enqueue(argsList[i]);
                        }
                    }
                }
            }
        }

        public List<ReplicatorDataEvent> PopAll()
        {
            lock (_sync)
            {
                // Copies and clears under the same lock, so no event pushed in between is lost;
                // the list keeps queue order.
                List<ReplicatorDataEvent> result = new List<ReplicatorDataEvent>(_buffer);
                _buffer.Clear();
                return result;
            }
        }
    }
}
