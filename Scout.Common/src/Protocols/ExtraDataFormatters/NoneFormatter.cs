/*
 * Formatter that carries no extra data: Format ignores its input and returns an empty string, and
 * Parse returns an empty list.
 */
using System.Collections.Generic;

namespace Scout.Common.Protocols.ExtraDataFormatters
{
    public class NoneFormatter : IExtraDataFormatter
    {
        public string Format(IEnumerable<ExtraDataItem> collection)
        {
            return "";
        }

        public List<ExtraDataItem> Parse(string str)
        {
            return new List<ExtraDataItem>(0);
        }

        public string FormattedString { get { return string.Empty; } }
    }
}
