using Manco.Licensing;

namespace ZalbeNex.Data.Interfaces
{
	/// <summary>
	/// Validates a module license against the main application license.
	/// </summary>
	public interface IModuleValidator
	{
		License License { get; }
		string UnlockKeyPrefix { get; }
		string ModuleName { get; }
		string ModuleDescription { get; }
		/// <summary>
		/// The edition that the main licence grants this module.
		/// </summary>
		string LicenseEdition { get; set; }
		/// <summary>
		/// Returns whether this module is allowed under the given main license.
		/// </summary>
		bool Validate(License mainLicense);
	}
}
