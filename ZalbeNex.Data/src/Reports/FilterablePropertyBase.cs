/*
 * Gives a property grid a filtered set of the object's properties. GetProperties reads the full
 * set from the class's own metadata and drops each property whose DynamicPropertyFilter condition
 * fails. The other descriptor members pass their queries straight back to TypeDescriptor for this
 * object.
 */
namespace ZalbeNex.Data.Reports
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Base of the report options shown in a property grid: a property marked with
    /// DynamicPropertyFilter is shown only while the property it names has the value ShowOn.
    /// </summary>
    [Serializable]
    public abstract class FilterablePropertyBase : ICustomTypeDescriptor
    {
        #region ICustomTypeDescriptor

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Passing true skips this custom descriptor, so the call reads the class's own
            // properties instead of coming back into this method.
            PropertyDescriptorCollection all = TypeDescriptor.GetProperties(this, attributes, true);
            var shown = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor property in all)
            {
                var filter = (DynamicPropertyFilterAttribute)property.Attributes[typeof(DynamicPropertyFilterAttribute)];
                if (filter != null)
                {
                    // The named property is looked up in the unfiltered set, so a condition still
                    // works when that property is itself hidden. A missing name or a null value
                    // hides the filtered property.
                    PropertyDescriptor other = all[filter.PropertyName];
                    object value = other != null ? other.GetValue(this) : null;
                    // The value is compared as text. With ShowOn "Daily", an enum property holding
                    // Daily gives "Daily" and keeps the filtered property, while Weekly hides it.
                    if (value == null || value.ToString() != filter.ShowOn)
                        continue;
                }
                shown.Add(property);
            }
            return new PropertyDescriptorCollection(shown.ToArray(), true);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// The grid reads and writes every shown property on this object.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion
    }
}
