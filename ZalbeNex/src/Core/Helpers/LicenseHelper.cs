/*
 * Reads a license's edition and passes the main license to a module validator, but only when the
 * license carries an attribute named after that module.
 */
using Manco.Licensing;
using ZalbeNex.Data.Interfaces;
using System;
using System.Linq;

namespace ZalbeNex.Core.Helpers
{
    public class LicenseHelper
    {       
        public static string GetEdition(License lic)
        {
            return lic.Attributes["Edition"];
        }

        public static void ValidateModuleLicense(License mainLicense, IModuleValidator validator)
        {            
            if(mainLicense.Attributes.Contains(validator.ModuleName))
            {
                var attr = mainLicense.Attributes[validator.ModuleName];

                // The part before the first '#' becomes the module's edition; for a value like
                // "Pro#x" that is "Pro".
                validator.LicenseEdition = attr.Split('#')[0];
                   
                var exp = attr.Split('#')[1];

                validator.Validate(mainLicense);
            }
        }
    }
}
