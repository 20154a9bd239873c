/*
 * Holds two latitudes and two longitudes as text, which MapData writes to its Description row.
 */
namespace ZalbeNex.GIS.Controls.MpParser
{
	public class Description
	{
		public string DescLat1 { get; set; }
		public string DescLat2 { get; set; }
		public string DescLon1 { get; set; }
		public string DescLon2 { get; set; }

		public Description()
		{
		}
	}
}
