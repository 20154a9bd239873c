/*
 * Account options exposing the login manager settings as an untyped object.
 */
namespace ZalbeNex.Data.Interfaces.Options
{
	public interface IAccountsOptions : IOptions
	{
		object LoginManagerSettings { get; }
	}
}
