namespace ZalbeNex.Data.Interfaces.Options
{
	/// <summary>
	/// Credentials used when AuthUserNamePassword is on.
	/// </summary>
	public interface ISecuritySettings
	{
		/// <summary>
		/// Использовать ли авторизацию по имени пользователя и паролю
		/// </summary>
		bool AuthUserNamePassword { get; set; }

		/// <summary>
		/// Имя пользователя
		/// </summary>
		string UserName { get; set; }

		/// <summary>
		/// Пароль
		/// </summary>
		string Password { get; set; }

		/// <summary>
		/// Домен для авторизации
		/// </summary>
		string Domain { get; set; }
	}
}
