// Stand-in for Manco.Licensing: the provider that System.ComponentModel.LicenseManager asks for the licence of a
// type marked [LicenseProvider(typeof(LicenseProvider))]. It always refuses.
using System;
using System.ComponentModel;

namespace Manco.Licensing
{
    /// <summary>
    /// What a licensed type tells the provider about its licence.
    /// </summary>
    public interface ILicenseKeyProvider
    {
        string LicenseFileName { get; }
    }

    public class LicenseProvider : System.ComponentModel.LicenseProvider
    {
        public override System.ComponentModel.License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (allowExceptions)
            {
                var keyProvider = instance as ILicenseKeyProvider;
                throw new LicenseException(type, instance, string.Format("No valid licence for {0} ({1}).",
                    type.FullName, keyProvider == null ? "no licence file" : keyProvider.LicenseFileName));
            }
            return null;
        }
    }
}
