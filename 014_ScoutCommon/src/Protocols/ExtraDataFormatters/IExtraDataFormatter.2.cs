using System;
using System.Collections.Generic;

namespace Scout.Common.Protocols.ExtraDataFormatters
{
    /// <summary>
    /// Starts at 1, so a zero byte matches no type.
    /// </summary>
    public enum ExtraDataItemType : byte
    {
        AnalogData = 1,
        CountData,
        DigitData,
        BinaryData
    }

    public interface IExtraDataFormatter
    {
        /// <summary>
        /// Parses the raw extra data string from a stored pack into items.
        /// </summary>
        List<ExtraDataItem> Parse(String str);
        string FormattedString { get; }
    }
}
