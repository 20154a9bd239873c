using System;

namespace ZalbeNex
{
	/// <summary>
	/// One file of the update list that the update server gives: its name (relative to the program's
	/// folder and to the server's address), its version and size, and what is new in it.
	/// </summary>
	[Serializable]
	public class UpdateFileInfo
	{
		public string FileName { get; set; }

		public string Version { get; set; }

		public long Size { get; set; }

		public string Description { get; set; }
	}
}
