/*
 * Parses POI lines of the Polish format.
 */
using MapData.Objects;
using MapData.ObjectData;
using Data;
using Utils;

namespace MapIO.PolishFormat.Parser
{
	public class PoiParser : AObjectParser
	{
		#region Methods

		/// <summary>
		/// Shared fields are tried first; otherwise a "DataN=(...)" line adds its nodes at level N,
		/// and any other line is ignored.
		/// </summary>
		public static void Parse(string line, POI poi)
		{
			string value;
			string suffix;
			if (false == AObjectParser.Parse(line, poi))
			{
				if (GetParamValueAndSuffix(line, "Data", out value, out suffix))
				{
					int key = int.Parse(suffix);
					DataPOI tmpData = new DataPOI(toNodes(value), poi);
					poi.AddData(key, tmpData);
				}
			}
		}

		#endregion Methods
	}
}
