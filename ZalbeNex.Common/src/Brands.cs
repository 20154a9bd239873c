using System.Reflection;

namespace ZalbeNex.Common
{
    /// <summary>
    /// The Tetra brand of the program. It names no web site or support address: links to them open nothing.
    /// </summary>
    public static class Tetra
    {
        public const string ProdName = "Tetra";
        public const string WebSiteUrl = "";
        public const string Email = "";
        public const string CopyrightSignature = ProdName;
        public const string CopyrightText = "Copyright © " + CopyrightSignature;

        public static string ProdVersion
        {
            get { return Brand.Version; }
        }

        public static void EmailSupport()
        {
            Brand.EmailSupport(Email);
        }
    }

    /// <summary>
    /// The Ixnolia brand of the program. It names no web site or support address: links to them open nothing.
    /// </summary>
    public static class Ixnolia
    {
        public const string ProdName = "Ixnolia";
        public const string WebSiteUrl = "";
        public const string Email = "";
        public const string CopyrightSignature = ProdName;
        public const string CopyrightText = "Copyright © " + CopyrightSignature;

        public static string ProdVersion
        {
            get { return Brand.Version; }
        }

        public static void EmailSupport()
        {
            Brand.EmailSupport(Email);
        }
    }

    internal static class Brand
    {
        /// <summary>
        /// The version of the running program.
        /// </summary>
        public static string Version
        {
            get { return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString(); }
        }

        public static void EmailSupport(string email)
        {
            if (!string.IsNullOrEmpty(email))
            {
                Browser.OpenURL("mailto:" + email);
            }
        }
    }
}
