/*
 * Track validation with overloads for RoutePoint and DatabasePack lists, each returning a list of
 * the same type.
 */
using System.Collections.Generic;
using Scout.Common.Data;

namespace ZalbeNex.Data.Routes.Validation
{
	public interface IRouteValidator
	{
		List<RoutePoint> ValidateTrack(List<RoutePoint> points);

		List<DatabasePack> ValidateTrack(List<DatabasePack> list);
	}
}
