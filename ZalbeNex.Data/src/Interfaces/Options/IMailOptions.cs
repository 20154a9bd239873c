/*
 * Mail settings: SMTP host, port and SSL flag, login and password, sender address and name,
 * subject and body.
 */
namespace ZalbeNex.Data.Interfaces.Options
{
	public interface IMailOptions : IOptions
	{
		string SmtpHost { get; }

		string Login { get; }

		string Password { get; }

		string From { get; }

		string FromName { get; }

		string Subject { get; }

		string Body { get; }

		int Port { get; }

		bool SSL { get; }
	}
}
