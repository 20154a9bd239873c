/*
 * A map zone that follows another vehicle's track. CreateRoute loads that vehicle's points for a
 * time range and builds its route. It pads the track's bounding box by the radius and converts the
 * metre radius into degree offsets. CheckPointInZone then tests a point in this order: bounding
 * box, route time range, time gap to the nearest route point, and a distance test in degrees. It
 * stores LastDistance for callers to read right after the call. Until CreateRoute sets a route,
 * every check returns false.
 */
using System;
using System.Linq;
using ZalbeNex.Data.Demo.Utils;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.MapZones
{
    public class DynamicMapZone : IMapZone, IEquatable<IMapZone>
    {
        /// <summary>
        /// Measured in minutes. A point is rejected if its gap to the nearest route point is more
        /// than this many minutes.
        /// </summary>
        public int ActualTimeFilter { get; set; }

        private readonly Vehicle _generatingVehicle;
        private double _radius;
        /// <summary>
        /// Latitude-degree radius divided by longitude-degree radius. It scales longitude
        /// differences into latitude-degree units.
        /// </summary>
        private double _ellipticity;
        /// <summary>
        /// Product of the squared longitude and squared latitude radii, used in the final test.
        /// </summary>
        private double _radiusSquared;
        /// <summary>
        /// Set by CheckPointInZone. It is reset to Single.MaxValue at the start of each call.
        /// </summary>
        private double _lastDistance = Double.MaxValue;
        private double _littleRadiusSquared;
        private double _bigRadiusSquared;
        private double _outerRadius;

        /// <summary>
        /// Bounding box of the route, set and padded by CreateRoute.
        /// </summary>
        private double _westLon;
        private double _eastLon;
        private double _northLat;
        private double _southLat;

        public DynamicMapZone(Vehicle generatingVehicle, int radius, int dynamicZoneMinutes)
        {
            _generatingVehicle = generatingVehicle;
            MetersRadius = radius;
            ActualTimeFilter = dynamicZoneMinutes;
        }

        public double Square { get; set; }

        public Route GeneratingVehicleRoute { get; private set; }

        public int MetersRadius { get; private set; }

        public double LastDistance
        {
            get { return _lastDistance; }
        }

        public Vehicle GeneratingVehicle
        {
            get { return _generatingVehicle; }
        }

        #region Реализация интерфейса IMapZone

        public int IdZone { get; set; }

        public int IdGroup { get; set; }

        public void CreateRoute(DateTime beginDateTime, DateTime endDateTime)
        {
            var generatingVehicleTerminal = _generatingVehicle.Terminal;
            var points = DemoHelpService.LoadDataTrack(generatingVehicleTerminal, beginDateTime, endDateTime);
            FilterParams filter = _generatingVehicle.Params.FilterOptions;
            var route = new Route(generatingVehicleTerminal, beginDateTime, endDateTime, points, filter.IsFilterFixPoint);

            route.ProcessDataByDays(filter);

            // Returns without setting GeneratingVehicleRoute, so the zone stays inactive and
            // rejects every point.
            if ((route.Periods.Count == 0) || ((route.Periods.Count == 1) && (route.Periods[0].Points.Count == 0)) || (route.AllPoints.Count == 0))
                return;

            //Удалим все пустые периоды
            var emptyPeriods = route.Periods.Where(i => i.Points.Count == 0).ToList();
            // Removing empty periods means later code sees only periods that hold points.
            foreach (var period in emptyPeriods)
            {
                route.Periods.Remove(period);
            }

            var routePoints = route.GetRoutePoints();

            // The bounds start at the first point and only widen in the loop. North therefore
            // never falls below south, so checking south only when north is not exceeded misses no
            // point.
            if (routePoints.Count > 0)
            {
                RoutePoint firstPoint = routePoints[0];
                _westLon = firstPoint.Lon;
                _eastLon = _westLon;
                _northLat = firstPoint.Lat;
                _southLat = _northLat;
            }
            foreach (RoutePoint point in routePoints)
            {
                if (point.Lat > _northLat)
                    _northLat = point.Lat;
                else if (point.Lat < _southLat)
                    _southLat = point.Lat;
                if (point.Lon > _eastLon)
                    _eastLon = point.Lon;
                else if (point.Lon < _westLon)
                    _westLon = point.Lon;
            }

            // The center is the midpoint of the bounding box, not the mean of the points.
            var center = new LatLon {
                Lat = (_northLat + _southLat) / 2,
                Lon = (_eastLon + _westLon) / 2
            };

            const float degrees = 0;
            const float degrees2 = 90;
            int metres = MetersRadius;
            // Bearing 90 gives the longitude offset and bearing 0 the latitude offset, both one
            // radius from the center.
            LatLon newPoint1 = GisHelper.GetPoint(center, metres, degrees2);
            LatLon newPoint2 = GisHelper.GetPoint(center, metres, degrees);

            // For example, at about 55 degrees latitude a 1000 m radius gives about 0.009 degrees
            // of latitude and about 0.0157 of longitude, so the ellipticity is about 0.57.
            double lonDelta = newPoint1.Lon - center.Lon;
            _radius = newPoint2.Lat - center.Lat;

            _littleRadiusSquared = _radius * _radius;
            _bigRadiusSquared = lonDelta * lonDelta;
            _radiusSquared = _bigRadiusSquared * _littleRadiusSquared;

            _ellipticity = _radius / lonDelta;

            // A coarse outer threshold, 1.42 times the latitude radius, used for the early
            // rejection.
            _outerRadius = _radius * 1.42;

            // Padding by one radius on each side lets points up to a radius beyond the track pass
            // the box test.
            _northLat += _radius;
            _southLat -= _radius;
            _eastLon += lonDelta;
            _westLon -= lonDelta;

            GeneratingVehicleRoute = route;
        }

        public bool CheckPointInZone(RoutePoint point)
        {
            // A rejected call leaves LastDistance at the maximum, so a caller comparing distances
            // does not pick up a stale value.
            _lastDistance = Single.MaxValue;

            if (GeneratingVehicleRoute == null)
                return false;

            double gpsLat = point.Lat;
            double gpsLon = point.Lon;

            // The cheap bounding-box rejection runs before any route search.
            if ((gpsLat > _northLat) || (gpsLat < _southLat) || (gpsLon > _eastLon) || (gpsLon < _westLon))
                return false;

            DateTime beginDateTime = GeneratingVehicleRoute.BeginDateTime;
            DateTime endDateTime = GeneratingVehicleRoute.EndDateTime;

            if ((point.DateTime < beginDateTime) || (point.DateTime > endDateTime))
                return false;

            RoutePeriodCollection periods = GeneratingVehicleRoute.Periods;
            int periodsCount = periods.Count;
            if (periodsCount == 0)
                return false;

            // DistanceTo returns a TimeSpan here, so the nearest point is judged by minutes, not
            // metres.
            RoutePoint nearestPoint = RoutePointHelper.FindNearestPoint(periods, point);

            if (RoutePointHelper.DistanceTo(nearestPoint, point).TotalMinutes > ActualTimeFilter)
                return false;

            // For example, a longitude difference of 0.01 with ellipticity 0.57 becomes about
            // 0.0057 latitude-degree units.
            double loresDistanceLon = Math.Abs(point.Lon - nearestPoint.Lon) * _ellipticity;
            double loresDistanceLat = Math.Abs(point.Lat - nearestPoint.Lat);
            double littleInterval = _radius;
            double bigInterval = _outerRadius;

            // LastDistance is the sum of both scaled differences. It is stored before the
            // threshold tests, so it keeps this value even when the tests below reject the point.
            _lastDistance = loresDistanceLon + loresDistanceLat;
            double lastDistance = _lastDistance;

            double delta = loresDistanceLat > loresDistanceLon ? loresDistanceLat - loresDistanceLon
                                                                 : loresDistanceLon - loresDistanceLat;

            //Грубый "-1 итерация" фильтр прохождения зоны
            if ((lastDistance > bigInterval) && (delta > bigInterval))
                return false;

            // Quick accept when both the sum and the difference are under one radius.
            if ((lastDistance < littleInterval) && (delta < littleInterval))
                return true;

            // Dividing both sides by _bigRadiusSquared reduces this to dLon² + dLat² <= _radius².
            // That is a circle of one latitude radius in the scaled units.
            return (loresDistanceLon * loresDistanceLon * _bigRadiusSquared) +
                   (loresDistanceLat * loresDistanceLat * _bigRadiusSquared) <= _radiusSquared;
        }

        /// <summary>
        /// The zone is named after the generating vehicle's GosNumber.
        /// </summary>
        public string ZoneName
        {
            get { return _generatingVehicle.GosNumber; }
        }

        public TimeSpan MinimalTimeInZone { get; set; }

        public string GroupName { get; set; }

        #endregion

        /// <summary>
        /// Two dynamic zones are equal when vehicle Id and radius match; the time filter and route
        /// are ignored. Any other zone type compares unequal.
        /// </summary>
        public bool Equals(IMapZone other)
        {
            var mapZone = other as DynamicMapZone;
            if (mapZone == null)
                return false;

            return _generatingVehicle.Id == mapZone._generatingVehicle.Id && MetersRadius == mapZone.MetersRadius;
        }
    }
}
