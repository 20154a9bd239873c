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

		public ValidationResult()
		{
			// Starts as empty text rather than null, so callers can read Text without a null
			// check.
			Text = "";
		} 
	}
}
