// Stand-in for Microsoft.Ccr.Core (Concurrency and Coordination Runtime): a port, a thread-safe queue of
// messages that senders post and receivers take.
using System.Collections.Concurrent;

namespace Microsoft.Ccr.Core
{
    public class Port<T>
    {
        private readonly ConcurrentQueue<T> _items = new ConcurrentQueue<T>();

        public void Post(T item)
        {
            _items.Enqueue(item);
        }

        /// <summary>
        /// Takes the oldest message, if there is one.
        /// </summary>
        public bool Test(out T item)
        {
            return _items.TryDequeue(out item);
        }
    }
}
