using System;

namespace ZalbeNex.Reporting.Base
{
	/// <summary>
	/// Щелчок по отчету
	/// </summary>
	public class ReportClickEventArgs : EventArgs
	{
		/// <summary>
		/// Результат построения отчета
		/// </summary>
		public ReportBuilderResult ReportResult { get; set; }

		/// <summary>
		/// Строковое значение аттрибута
		/// </summary>
		public String Message { get; set; }

		/// <summary>
		/// Имя атрибута, по которому щелкнули
		/// </summary>
		public String AttributeName { get; set; }

		/// <summary>
		/// Текст ссылки
		/// </summary>
		public String Text { get; set; }

		/// <summary>
		/// Конструктор
		/// </summary>
		public ReportClickEventArgs(ReportBuilderResult result, String message, String attributeName, String text)
		{
			ReportResult = result;
			Message = message;
			AttributeName = attributeName;
			Text = text;
		}
	}
}
