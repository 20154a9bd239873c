/*
 * Converts enum values to and from strings for property editors, using each member's Description
 * attribute as its text where there is one and the member name otherwise.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace ZalbeNex.Data.Reports {
    class EnumTypeConverter : EnumConverter {

        private Type _enumType;

        /// <summary>
        /// The enum type is kept so that both conversions can look up its fields by reflection.
        /// </summary>
        public EnumTypeConverter(Type type) : base(type) {
            this._enumType = type;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            return destinationType == typeof(string);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            return sourceType == typeof(string);
        }

        public override object ConvertTo(
            ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {

            // A value with no named member makes Enum.GetName return null, and GetField then
            // throws.
            FieldInfo fi = this._enumType.GetField(Enum.GetName(this._enumType, value));
            DescriptionAttribute dna =
                (DescriptionAttribute)Attribute.GetCustomAttribute(
                    fi, typeof(DescriptionAttribute));

            if (dna != null)
                return dna.Description;
            else
                return value.ToString();
        }

        // Overrides the ConvertFrom method of TypeConverter.
        public override object ConvertFrom(
            ITypeDescriptorContext context, CultureInfo culture, object value) {
            // GetFields also returns the enum's instance value field, which has no Description and
            // is skipped. Description matching is exact and case-sensitive, and the first match
            // wins.
            foreach (FieldInfo fi in this._enumType.GetFields()) {
                DescriptionAttribute dna =
                    (DescriptionAttribute)Attribute.GetCustomAttribute(
                        fi, typeof(DescriptionAttribute));

                if ((dna != null) && ((string)value == dna.Description))
                    return Enum.Parse(this._enumType, fi.Name);
            }

            // The fallback accepts member names, so if Weighted carries the description Weighted
            // method, both texts parse to Weighted; unknown text makes Enum.Parse throw
            // ArgumentException.
            return Enum.Parse(this._enumType, (string)value);
        }

        private DescriptionAttribute GetAttribute(MemberInfo memberInfo) {
            return (DescriptionAttribute)Attribute.GetCustomAttribute(memberInfo, typeof(DescriptionAttribute));
        }

    }
}
