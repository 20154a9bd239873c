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

    /// <summary>
    /// This is the common contract for all protocol formatters: building the string and parsing it
    /// back.
    /// </summary>
    public interface IExtraDataFormatter
    {
        /// <summary>
        /// Получение отформатированной строки дополнительных данных
        /// </summary>
        string FormattedString { get; }

        /// <summary>
        /// Парсинг данных из строки
        /// </summary>
        List<ExtraDataItem> Parse(string hexString);
    }
}
