/*
 * Holds proxy settings for the proxy client and clones them for editing, together with a converter
 * that shows booleans as Russian yes/no words.
 */
using System;

using System.Xml.Serialization;
using CytaNex.ProxyClient;
using ZalbeNex.Data.Interfaces;
using System.ComponentModel;
using System.Globalization;

namespace ZalbeNex.Data {
    public class NetworkSettings: ICloneable, IProxySettings
    {
        public ProxyType ProxyType { get; set; }
        public string ProxyHost { get; set; }
        public int ProxyPort { get; set; }

        public string ProxyLogin { get; set; }
        public string ProxyPassword { get; set; }
        public bool ProxyAutority { get; set; }
        public bool PreAuthenticate { get; set; }

        public bool ProxyManual { get; set; }
        public bool ProxyDirect { get; set; }
        public bool ProxyAuto { get; set; }

        public NetworkSettings() {
            ProxyHost = "0.0.0.0";
            ProxyLogin = "";
            ProxyPassword = "";
            ProxyAutority = true;
            ProxyDirect = true;
        }

        /// <summary>
        /// A shallow copy is enough here, because every member is a value or an immutable string.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    class BooleanTypeConverter : BooleanConverter {

        /// <summary>
        /// Ignores culture and destType; value must be a bool, or the cast throws.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context,
           System.Globalization.CultureInfo culture, object value,
           Type destType) {

            string res = "Нет";
            if ( (bool)value == true )
                res = "Да";

            return res;
        }
        public override object ConvertFrom(ITypeDescriptorContext context,
           System.Globalization.CultureInfo culture, object value) {

            // Only the exact string Да gives true; anything else, including other spellings or
            // casing, gives false.
            return (((string)value) == "Да" ? true : false);
        }
    }

}
