/*
 * Classifies a route point as Stop (0) or Move (1).
 */
namespace ZalbeNex.Data.Routes
{
	public enum PointType
	{
		Stop = 0,
		Move = 1
	}
}
