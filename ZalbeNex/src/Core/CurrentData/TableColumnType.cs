/*
 * Kinds of content a table column can hold: text, date-time or image.
 */
namespace ZalbeNex.Core.CurrentData
{
    public enum TableColumnType
    {
        Text,
        DateTime,
        Image
    }
}
