using System;
using ZalbeNex.Data.Interfaces.Options;

namespace ZalbeNex.GSM
{
    /// <summary>
    /// The SMS relay's authorisation (SmsTranslatorSettings.SecuritySettings); SmsOptionsView edits a
    /// clone of it.
    /// </summary>
    public class SecuritySettings : ISecuritySettings, ICloneable
    {
        public bool AuthUserNamePassword { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string Domain { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
