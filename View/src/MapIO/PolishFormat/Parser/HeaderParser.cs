/*
 * Applies one header line of a Polish-format map to a MapHeader; lines it does not recognize are
 * ignored.
 */
using System;

using MapData;

namespace MapIO.PolishFormat.Parser
{
	public class HeaderParser : AParser
	{
		#region Methods

		public static void Parse(string line, ref MapHeader header)
		{
			string str;
			if (GetParamValue(line, "Levels", out str))
			{
				header.LevelCount = Convert.ToInt32(str);
			}
			else
				if (GetParamValue(line, "CopyrightDate", out str))
				{
					header.CopyrightDate = str;
				}
				else
					if (GetParamValue(line, "Name", out str))
					{
						header.Name = str;
					}
					else
						if (GetParamValue(line, "Copyright", out str))
						{
							header.Copyright = str;
						}
						else
						{
							string suffix;

							if (GetParamValueAndSuffix(line, "LevelRange", out str, out suffix))
							{
									int tmpLevelIndex = int.Parse(suffix);
									header.LevelSettings[tmpLevelIndex].EndRangeBit = int.Parse(str);
							}
							else
							{
								if (GetParamValueAndSuffix(line, "Level", out str, out suffix))
								{
									int tmpLevelIndex = int.Parse(suffix);
									header.LevelSettings[tmpLevelIndex].StartRangeBit = int.Parse(str);
									header.LevelSettings[tmpLevelIndex].EndRangeBit = header.LevelSettings[tmpLevelIndex].StartRangeBit;
									header.LevelSettings[tmpLevelIndex].Index = tmpLevelIndex;
								}
							}
						}
		}

		#endregion Methods
	}
}
