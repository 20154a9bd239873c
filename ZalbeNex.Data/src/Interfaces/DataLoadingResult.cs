using System.Collections.Generic;

namespace ZalbeNex.Data.Interfaces
{
    /// <summary>
    /// Результат запроса на загрузку данных
    /// </summary>
    /// <typeparam name="T">Тип данных</typeparam>
    public class DataLoadingResult<T>
    {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public DataLoadingResult()
        {
            // The default constructor means "nothing to load": the load is complete and the list
            // is empty, not null.
            IsAllPointsLoaded = true;
            Points = new List<T>(0);
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="isAllPointsLoaded">Флаг, указывающий что загружены все данные</param>
        /// <param name="points">список данных</param>
        public DataLoadingResult(bool isAllPointsLoaded, List<T> points)
        {
            IsAllPointsLoaded = isAllPointsLoaded;
            // Stores the given list without copying it. Null is stored as given.
            Points = points;
        }
        
        /// <summary>
        /// Флаг, указывающий что загружены все данные
        /// </summary>
        public bool IsAllPointsLoaded { get; private set; }

        /// <summary>
        /// Список данных
        /// </summary>
        public List<T> Points { get; private set; }
    }
}
