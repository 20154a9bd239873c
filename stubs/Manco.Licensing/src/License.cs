// Stand-in for Manco.Licensing: the licence authority. It always refuses: no licence is ever valid, every
// activation and unlock fails, and no file, setting, date or key changes that. It reads and decodes nothing.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Web;

namespace Manco.Licensing
{
    public enum LicenseStatus { OK, Expired, Invalid }

    public enum LicenseType { FloatingLicense }

    public class License : System.ComponentModel.License
    {
        private License()
        {
            Status = LicenseStatus.Invalid;
            Attributes = new LicenseAttributes();
        }

        /// <summary>
        /// The licence of an assembly: never a valid one.
        /// </summary>
        public static License Load(Assembly assembly)
        {
            return new License { LicensedAssembly = assembly };
        }

        public LicenseStatus Status { get; private set; }
        public bool Valid { get { return Status == LicenseStatus.OK; } }
        public DateTime ExpirationDate { get; private set; }
        public DateTime Expiration { get; private set; }
        public LicenseHeader Header { get; private set; }
        public string DataBlock { get; private set; }
        public LicenseAttributes Attributes { get; private set; }
        public string SystemCode { get { return string.Empty; } }
        public Assembly CallingAssembly { get; set; }
        public Assembly LicensedAssembly { get; set; }
        public HttpServerUtility HttpServer { get; set; }

        public override string LicenseKey { get { return string.Empty; } }

        /// <summary>
        /// Online activation: always refused.
        /// </summary>
        public void Activate()
        {
            throw Refusal();
        }

        /// <summary>
        /// Activation with a key sent by e-mail: always refused.
        /// </summary>
        public void Activate(string activationKey)
        {
            throw Refusal();
        }

        /// <summary>
        /// Unlocking with a key: always refused.
        /// </summary>
        public void Unlock(string unlockKey)
        {
            throw Refusal();
        }

        /// <summary>
        /// Undoes a failed activation; as none ever changes the licence, nothing is to undo.
        /// </summary>
        public void Revert()
        {
        }

        /// <summary>
        /// Forgets the activation stored for this computer; as none is ever stored, nothing is to forget.
        /// </summary>
        public void Reset()
        {
        }

        public override void Dispose()
        {
        }

        private LicenseException Refusal()
        {
            return new LicenseException(typeof(License), this, "The licence was refused.");
        }
    }

    public class LicenseHeader
    {
        public DateTime Expiration { get; private set; }
        public LicenseLock Lock { get; private set; }
    }

    public class LicenseLock
    {
        public string Code { get; private set; }
    }

    /// <summary>
    /// The named values a licence carries: none.
    /// </summary>
    public class LicenseAttributes
    {
        public string this[string name] { get { return null; } }

        public bool Contains(string name)
        {
            return false;
        }
    }
}
