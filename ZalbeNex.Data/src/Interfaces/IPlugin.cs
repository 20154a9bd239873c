namespace ZalbeNex.Data.Interfaces
{
	public interface IPlugin
	{
		/// <summary>
		/// Gets the name of the plugin.
		/// </summary>
		/// <value>The name.</value>
		string Name { get; }

		/// <summary>
		/// Gets the name of the author.
		/// </summary>
		/// <value>The author.</value>
		string Author { get; }

		/// <summary>
		/// Gets the plugin version.
		/// </summary>
		/// <value>The version.</value>
		string Version { get; }

		/// <summary>
		/// Gets or sets the host.
		/// </summary>
		/// <value>The host.</value>
		IPluginHost Host { get; set; }
	}
}
