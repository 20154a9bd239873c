/*
 * Reads identity attributes from the entry assembly, the executable that started the process,
 * rather than from this library.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Scout.Common.Libraries.Utils
{
    public static class ProgramInfo
    {
        public static string AssemblyGuid
        {
            get
            {
                // Returns an empty string when the entry assembly has no GuidAttribute; otherwise
                // it returns the first one's Value.
                var attributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(GuidAttribute), false);
                if (attributes.Length == 0)
                {
                    return String.Empty;
                }
                return ((GuidAttribute)attributes[0]).Value;
            }
        }

        public static string AssemblyTitle
        {
            get
            {
                var attributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    var titleAttribute = (AssemblyTitleAttribute)attributes[0];

                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }

                // Used when there is no title attribute or its Title is empty: a CodeBase ending
                // in Scout.exe yields Scout.
                return Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().CodeBase);
            }
        }
    }
}
