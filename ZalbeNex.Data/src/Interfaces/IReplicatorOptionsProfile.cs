using System;
using System.Xml.Serialization;

using ZalbeNex.Data.Configuration;

namespace ZalbeNex.Data.Interfaces
{
	/// <summary>
	/// One replicator connection profile stored as XML.
	/// </summary>
	public interface IReplicatorOptionsProfile
	{
		/// <summary>
		/// Описание профиля
		/// </summary>
		string Description { get; set; }

		/// <summary>
		/// Хост
		/// </summary>
		string Host { get; set; }

		/// <summary>
		/// Порт
		/// </summary>
		int Port { get; set; }

		/// <summary>
		/// Логин
		/// </summary>
		string Login { get; set; }

		/// <summary>
		/// Пароль
		/// </summary>
		string Password { get; set; }

		/// <summary>
		/// Интервал запуска репликатора
		/// </summary>
		[XmlIgnore]
		TimeSpan Interval { get; set; }

		/// <summary>
		/// Хранение тика интервала репликатора 
		/// </summary>
		long IntervalTick { get; set; }

		/// <summary>
		/// Read only here; how it is set is up to the implementer.
		/// </summary>
		bool AutoStart { get; }

		/// <summary>
		/// Тип сервера
		/// </summary>
		ServerType ServerType { get; set; }
	}
}
