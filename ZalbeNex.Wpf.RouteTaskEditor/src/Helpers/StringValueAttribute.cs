using System;

namespace ZalbeNex.Wpf.RouteTaskEditor.Helpers {
	/// <summary>
	/// Custom attribute to hold a String value
	/// </summary>
	public class StringValueAttribute : Attribute {

		#region Properties

		/// <summary>
		/// Holds the stored text value
		/// </summary>
		public string StringValue { get; protected set; }

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor used to init a StringValue Attribute
		/// </summary>
		/// <param name="value"></param>
		public StringValueAttribute(string value) {
			// Stored as given, null included; the protected setter lets derived attributes change
			// it later.
			StringValue = value;
		}

		#endregion

	}
}
