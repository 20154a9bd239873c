namespace ZalbeNex.Data.Interfaces.Options
{
	/// <summary>
	/// Настройки для SMS
	/// </summary>
	public interface ISmsOptions : IOptions
	{
		/// <summary>
		/// Доступен ли модуль SMS
		/// </summary>
		bool IsEnabled { get; }

		/// <summary>
		/// Адрес сервера
		/// </summary>
		string ServerAddress { get; }

		/// <summary>
		/// Порт сервера
		/// </summary>
		int ServerPort { get; }

		/// <summary>
		/// Телефон для отправки сообщений
		/// </summary>
		string Phone { get; }

		/// <summary>
		/// Используется ли удаленная безопасность
		/// </summary>
		bool RemoteSecurity { get; }

		/// <summary>
		/// Использует ли юникод
		/// </summary>
		bool Unicode { get; }

		/// <summary>
		/// Настройки безопасности
		/// </summary>
		ISecuritySettings Security { get; }
	}
}
