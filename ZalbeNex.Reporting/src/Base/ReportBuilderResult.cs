/*
 * Holds the outcome of building one report: the builder that ran, a status, the produced report
 * object and its options. The status is one of four subclasses of an abstract ReportStatus, and
 * each carries a Message set either to a fixed Russian default or to text passed in by the caller.
 */
namespace ZalbeNex.Reporting.Base
{
    public class ReportBuilderResult
    {
        public IReportBuilder Builder { get; set; }
        public ReportStatus Status { get; set; }
        public ReportBaseObject ReportObject { get; set; }
        /// <summary>
        /// Typed as object, so a consumer has to cast it to the concrete options type before using
        /// its members.
        /// </summary>
        public object ReportOptions { get; set; }
    }

    public abstract class ReportStatus
    {
        public string Message { get; set; }
        /// <summary>
        /// Leaves Message null; every subclass shown calls the string overload instead, so their
        /// Message is always set.
        /// </summary>
        protected ReportStatus()
        {
        }
        protected ReportStatus(string message)
        {
            Message = message;
        }
    }
    public class EmptyReportStatus : ReportStatus
    {
        public EmptyReportStatus()
            : base("Нет данных для отчета")
        { }
        public EmptyReportStatus(string message)
            : base(message)
        { }
    }
    public class CancelledReportStatus : ReportStatus
    {
        public CancelledReportStatus()
            : base("Действие отменено")
        { }
        public CancelledReportStatus(string message)
            : base(message)
        { }
    }

    public class FinishedReportStatus : ReportStatus
    {
        public FinishedReportStatus()
            : base("Отчет успешно построен")
        { }
        public FinishedReportStatus(string message)
            : base(message)
        { }
    }

    public class ErrorReportStatus : ReportStatus
    {
        public ErrorReportStatus()
            : base("Ошибка при построении отчета")
        { }
        public ErrorReportStatus(string message)
            : base(message)
        { }
    }
}
