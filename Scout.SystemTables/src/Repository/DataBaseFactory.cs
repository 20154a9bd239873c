namespace Scout.SystemTables.Repository
{
	/// <summary>
	/// ServerUserHash is a const, so its value is copied into referencing assemblies at build time
	/// and they must be rebuilt when it changes.
	/// </summary>
	public static class DataBaseFactory
	{
        /// <summary>
        /// Размещается здесь для обхода циклических ссылок между сборками
        /// </summary>
        public const long ServerUserHash = 0;
	}
}
