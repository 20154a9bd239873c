using System.Collections;
using System;
using ScoutServer.Data.Terminals;
using System.Threading;

namespace ScoutServer.Terminals
{
    /// <summary>
    /// Add and Remove lock on Sync, but the indexer does not lock. Replacing Sync while other
    /// threads hold the old lock breaks mutual exclusion.
    /// </summary>
    public class DeviceServerConnectionCollection : System.Collections.CollectionBase
    {

		/// <summary>
		/// Синхронизация коллекции при добавлении и удалении объектов
		/// </summary>
		private object sync = new object();


		public object Sync
		{
			get { return sync; }
			set { sync = value; }
		}


        public TerminalServerConnection this[int index]
        {
            get
            {
                return (TerminalServerConnection)List[index];
            }
            set
            {
                List[index] = value;
            }
        }


        /// <summary>
        /// Добавление соединения с устройством в коллекцию
        /// </summary>
        /// <param name="conn">Соединение, которое необходимо 
        /// добавить к коллекции</param>
        public void Add(TerminalServerConnection conn)
        {
            lock (sync)
			{
				List.Add(conn);
			}
        }


        /// <summary>
        /// Удаление соединения с устройством
        /// из коллекции
        /// </summary>
        /// <param name="conn">Объект соединения,
        /// который необходимо удалить из коллекции</param>
        public void Remove(TerminalServerConnection conn)
        {
			lock (sync)
			{
				// The Contains check makes removing a connection that is not in the list a no-op.
				if (List.Contains(conn))
				{
					List.Remove(conn);
				} // if
			} // Monitor
        }

    }
}
