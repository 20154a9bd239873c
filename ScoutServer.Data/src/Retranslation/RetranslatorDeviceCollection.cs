using ScoutServer.Data.Common;

namespace ScoutServer.Data.Retranslation
{
    /// <summary>
    /// Коллекция устройств ретранслятора.
    /// </summary>
    public class RetranslatorDeviceCollection : CollectionWithEvents
    {

        /// <summary>
        /// Добавляет новый объект в коллекцию.
        /// </summary>
        /// <param name="value">Значение, которое необходимо добавить
        /// к коллекции.</param>
        public void Add(RetranslatorDevice value)
        {
			// Every operation locks SyncRoot, so callers that lock the same object can run several
			// calls as one atomic sequence.
			lock (this.SyncRoot)
			{
				this.List.Add(value);
			}
        } // Add(DeviceData value)



		/// <summary>
		/// Индексатор
		/// </summary>
		public RetranslatorDevice this[int index]
		{
			get
			{
				RetranslatorDevice value;

				lock (this.SyncRoot)
				{
					// The "as" cast returns null for an element that is not a RetranslatorDevice,
					// so FindIndex and Exists would then throw on .Id.
					value = this.List[index] as RetranslatorDevice;
				}

				return value;
			}

			set
			{
				lock (this.SyncRoot)
				{
					this.List[index] = value;
				}
			}
		}


        /// <summary>
        /// Удаляет заданный объект из коллекции.
        /// </summary>
        /// <param name="value">Объект, который необходимо
        /// удалить из коллекции</param>
        public void Remove(object value)
        {
			lock (SyncRoot)
			{
				this.List.Remove(value);
			}
        } // Remove(object value)


        /// <summary>
        /// Позиция объекта в коллекции
        /// по заданному идентификатору
        /// </summary>
        /// <param name="id">Идентификатор объекта</param>
        /// <returns>Возвращает индекс объекта в коллекции,
        /// -1, если объект отсутствует</returns>
        public int FindIndex(string id)
        {
            // Отрицательное значение для возвращения,
            // если объект не найден
            int index = -1;

			lock (SyncRoot)
			{
				// Linear scan that returns the first match. Duplicate ids after the first are not
				// found.
				for (int i = 0; i < this.Count; i++)
				{
					if (this[i].Id == id)
					{
						index = i;
						break;
					}
				}
			}

            // Возвращаем результат
            return index;
        }


        /// <summary>
        /// Удаляет объект из коллекции
        /// по заданному идентификатору
        /// </summary>
        /// <param name="id">Идентификатор объекта</param>
        public void Delete(string id)
        {
            lock (SyncRoot)
            {
                // Получаем позицию объекта в списке
                int index = FindIndex(id);

                // Удаляем объекта из списка, если он присутствует
                if (index >= 0)
                {
                    RemoveAt(index);
                } // if
            }
        }


		/// <summary>
		/// Проверяет наличие объекта в 
		/// коллекции по заданному идентификатору.
		/// </summary>
		/// <param name="id">Идентификатор устр-ва для проверки</param>
		/// <returns>Возвращает true в случае, если объект
		/// присутствует в коллекции, false - если отсутствует.</returns>
		public bool Exists(string id)
		{
			// Результат проверки
			bool exists = false;

			// The indexer locks SyncRoot again inside this lock. Monitor locks are re-entrant, so
			// this does not deadlock.
			lock (SyncRoot)
			{
				for (int i = 0; i < this.Count; i++)
				{
					if (this[i].Id == id)
					{
						exists = true;
						break;
					}
				}
			}

			// Возвращаем результат
			return exists;
		}// Exists
    }
}
