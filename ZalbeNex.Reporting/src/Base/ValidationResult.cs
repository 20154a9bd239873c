using System;

namespace ZalbeNex.Reporting.Base
{
	/// <summary>
	/// итог проверки
	/// </summary>
	public class ValidationResult
	{
		/// <summary>
		/// свяойство TAG
		/// </summary>
		public Object Tag { get; set; }
		
		/// <summary>
		/// сообщени об ошибке 
		/// </summary>
		public String Text { get; set; }

		/// <summary>
		/// Whether the parameters allow the report; Text tells why not.
		/// </summary>
		public Boolean IsSuccess { get; set; }

		public ValidationResult()
		{
			// Starts as empty text rather than null, so callers can read Text without a null
			// check.
			Text = "";
			IsSuccess = true;
		} 

		public ValidationResult(Boolean isSuccess, String text)
		{
			IsSuccess = isSuccess;
			Text = text;
		}
	}
}
