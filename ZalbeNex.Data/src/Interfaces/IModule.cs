namespace ZalbeNex.Data.Interfaces
{
	/// <summary>
	/// A hideable piece of content.
	/// </summary>
	public interface IModule
	{
		/// <summary>
		/// Visibility flag kept beside HideContent and ShowContent.
		/// </summary>
		bool IsVisible { get; set; }

		/// <summary>
		/// Метод обязан прятать контент.
		/// </summary>
		void HideContent();

		/// <summary>
		/// Метод обязан отображать контент.
		/// </summary>
		void ShowContent();
	}
}
