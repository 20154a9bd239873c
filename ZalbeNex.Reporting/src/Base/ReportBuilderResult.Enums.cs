/*
 * Outcome states of a report build, and the display styles for toolbar buttons.
 */
using ZalbeNex.Reporting.Objects;
using Stimulsoft.Report;
namespace ZalbeNex.Reporting.Base
{
    public enum StatusType
    {
        /// <summary>
        /// Finished has value zero, so it is the default.
        /// </summary>
        Finished,
        Empty,
        Cancelled,
        Error,
        InnerBuilderError
    }

    public enum ToolbarButtonStyle
    {
        Default,
        ImageAndText,
        OnlyText
    }
}
