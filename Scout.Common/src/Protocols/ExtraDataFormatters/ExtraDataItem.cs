/*
 * Base extra-data value: an item kind and an integer value, both XML attributes, printed as "Type
 * : Value" such as "AnalogData : 12".
 */
using System;
using System.Xml.Serialization;

namespace Scout.Common.Protocols.ExtraDataFormatters
{
    [Serializable]
    public class ExtraDataItem
    {
        [XmlAttribute]
        public ExtraDataItemType Type { get; set; }

        [XmlAttribute]
        public int Value { get; set; }

        public override string ToString()
        {
            return string.Format("{0} : {1}", Type, Value);
        }
    }
}
