/*
 * A property attribute pairing the name of another property with a value string, kept as
 * PropertyName and ShowOn; both are set only by the constructor.
 */
namespace ZalbeNex.Data.Reports
{
    using System;

    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    internal class DynamicPropertyFilterAttribute : Attribute
    {
        #region Properties

        public string PropertyName { get; private set; }
        public string ShowOn { get; private set; }

        #endregion

        #region Constructors and Destructors

        public DynamicPropertyFilterAttribute(string propertyName, string value)
        {
            this.PropertyName = propertyName;
            this.ShowOn = value;
        }

        #endregion
    }
}
