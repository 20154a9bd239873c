namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// A two-state sensor read from one bit of a terminal's digital ports, with texts for each
    /// state and the rules for when a change is reported.
    /// </summary>
    public interface IDigitalSensor
    {
        /// <summary>
        /// When set, the raw bit is presumably taken as its opposite before the state is used.
        /// </summary>
        bool Inverted { get; set; }

        bool EnableMessage { get; set; }

        /// <summary>
        /// Состояние до изменения
        /// </summary>
        bool OldState { get; set; }

        /// <summary>
        /// Состояние датчика
        /// </summary>
        bool State { get; set; }
        bool ShowMessageDialog { get; set; }

        /// <summary>
        /// Текст состояния активного
        /// </summary>
        string ActiveString { get; set; }

        /// <summary>
        /// Текст состояния неактивного
        /// </summary>
        string PassiveString { get; set; }

        /// <summary>
        /// Номер контакта, с которого считывается сигнал баинарной секции терминала
        /// </summary>
        int DIN { get; set; }

        bool EnableMessageOnEnabled { get; set; }
        bool EnableMessageOnDisabled { get; set; }

        string GetStateString(bool state);
        string GetStateString(int index, ushort data);


        /// <summary>
        /// Декодирует значение состояния датчика 
        /// </summary>
        /// <remarks>
        /// Перегруженная версия.
        /// </remarks>
        /// <param name="value">Закодированное значение состояния</param>
        /// <returns>Значение состояния</returns>
        bool DecodeState(ushort value);


        /// <summary>
        /// Декодирует значение состояния датчика 
        /// </summary>
        /// <remarks>
        /// Перегруженная версия.
        /// </remarks>
        /// <param name="value">Закодированное значение состояния</param>
        /// <param name="index">Индекс для перевода порт (0-7/8-15) в индекс в массиве DIG_IO,
        /// где содержаться старшие 8 бит информации о состоянии дискретных каналов терминала</param>
        /// <returns>Значение состояния</returns>
        bool DecodeState(ushort value, int index);


        /// <summary>
        /// Получить строковое представление состояния датчика
        /// </summary>
        /// <returns>Строковое представление состояния</returns>
        string GetStateString();

        /// <summary>
        /// Сравнивает состояние после обработки и предыдущее.
        /// Если разница — сигнал изменения состояния
        /// </summary>
        /// <param name="newState"></param>
        /// <returns>
        /// true — разница
        /// </returns>
        bool DetectSignalChange(bool newState);
    }
}
