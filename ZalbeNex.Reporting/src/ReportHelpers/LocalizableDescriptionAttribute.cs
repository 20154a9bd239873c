using System;
using System.ComponentModel;
using System.Resources;

namespace ZalbeNex.Reporting.ReportHelpers
{
    /// <summary>
    /// The description of an enum member, read from a resource of the given resources class by its key, so
    /// that it follows the program's language.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _resourceKey;
        private readonly Type _resourceType;

        public LocalizableDescriptionAttribute(string resourceKey, Type resourceType)
        {
            _resourceKey = resourceKey;
            _resourceType = resourceType;
        }

        /// <summary>
        /// The resource's text; null when the resources class has no such text.
        /// </summary>
        public override string Description
        {
            get
            {
                var property = _resourceType.GetProperty("ResourceManager", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                var manager = property == null ? null : property.GetValue(null, null) as ResourceManager;
                return manager == null ? null : manager.GetString(_resourceKey);
            }
        }
    }
}
