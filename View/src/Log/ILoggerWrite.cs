namespace Log
{
    /// <summary>
    /// Интерфейс записи в логе событий.
    /// </summary>
    public interface ILoggerWrite
    {
        /// <summary>
        /// Показать окно лога.
        /// </summary>
        /// <param name="title"> Заголовок окна лога.</param>
        void Show(string title);

        /// <summary>
        /// Добавить сообщение в лог.
        /// </summary>
        /// <param name="message"> Сообщение. </param>
        void AddMessage(string message);

        /// <summary>
        /// Добавить предупреждение в лог.
        /// </summary>
        /// <param name="message"> Сообщение. </param>
        void AddWarning(string message);

        /// <summary>
        /// Закрыть окно лога.
        /// </summary>
        void Close();

        /// <summary>
        /// Добавить сообщение об ошибке в лог.
        /// </summary>
        /// <param name="sender"> Отправитель сообщения об ошибке. </param>
        /// <param name="message"> Сообщение. </param>
        void AddError(object sender, string message);

        /// <summary>
        /// Изменить сообщение в нижней строке лога.
        /// </summary>
        /// <param name="message"> Сообщение. </param>
        void ReplaceButtomMessage(string message);

        /// <summary>
        /// Активирует кнопку закрытия лога.
        /// </summary>
        void ActivateBtnClose();
    }
}
