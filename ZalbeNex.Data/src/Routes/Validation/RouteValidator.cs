/*
 * Filters lists of route points or database packs, keeping those that pass a point test chosen by
 * each subclass: a caller-supplied predicate, GPS quality checks, or a timestamp check alone. Both
 * ValidateTrack overloads have the same shape and return a new list, leaving the input list
 * unchanged.
 */
using System;
using System.Collections.Generic;
using Scout.Common.Data;

namespace ZalbeNex.Data.Routes.Validation
{
    internal abstract class RouteValidator : IRouteValidator
    {
        protected abstract bool IsPointValid(RoutePoint pt);
        protected abstract bool IsPointValid(DatabasePack pt);

        /// <summary>
        /// First skips to the first valid point, then copies every valid point from there on, so
        /// the result is all valid points in their original order; for example, [invalid, valid,
        /// invalid, valid] yields the two valid ones. An empty input returns an empty list.
        /// </summary>
        public List<RoutePoint> ValidateTrack(List<RoutePoint> points)
        {
            var res = new List<RoutePoint>();

            if (points.Count == 0)
            {
                return res;
            }

            int i = 0;

            for (; i < points.Count; i++)
            {
                if (IsPointValid(points[i]))
                    break;
            }

            // Resumes at the index where the first loop stopped; if no point is valid, i already
            // equals Count and nothing is added.
            for (int count = points.Count; i < count; i++)
            {
                RoutePoint pt = points[i];

                if (IsPointValid(pt))
                {
                    res.Add(pt);
                }
            }

            return res;
        }

        public List<DatabasePack> ValidateTrack(List<DatabasePack> points)
        {
            var res = new List<DatabasePack>();

            if (points.Count == 0)
            {
                return res;
            }

            int i = 0;

            for (; i < points.Count; i++)
            {
                if (IsPointValid(points[i]))
                    break;
            }

            for (int count = points.Count; i < count; i++)
            {
                DatabasePack pt = points[i];

                if (IsPointValid(pt))
                {
                    res.Add(pt);
                }
            }

            return res;
        }
    }

    internal class CustomRouteValidator : RouteValidator
    {
        private readonly Func<RoutePoint, bool> _predicate;
        private readonly Func<DatabasePack, bool> _predicate2;

        /// <summary>
        /// Each constructor stores only one of the two predicates and leaves the other null, so on
        /// a given instance only the matching IsPointValid overload, and with it the matching
        /// ValidateTrack, can be used.
        /// </summary>
        internal CustomRouteValidator(Func<RoutePoint, bool> predicate)
        {
            _predicate = predicate;
        }

        internal CustomRouteValidator(Func<DatabasePack, bool> predicate)
        {
            _predicate2 = predicate;
        }

        protected override bool IsPointValid(RoutePoint pt)
        {
            return _predicate.Invoke(pt);
        }

        protected override bool IsPointValid(DatabasePack pt)
        {
            return _predicate2.Invoke(pt);
        }
    }

    internal class GpsRouteValidator : RouteValidator
    {
        private readonly int _validSatelliteCount;
        /// <summary>
        /// When true, a point must also carry the Fixed flag in addition to valid coordinates, time
        /// and satellite count.
        /// </summary>
        private readonly bool _isFilterFixPoint;

        internal GpsRouteValidator(int validSatelliteCount, bool isFilterFixPoint)
        {
            _validSatelliteCount = validSatelliteCount;
            _isFilterFixPoint = isFilterFixPoint;
        }

        protected override bool IsPointValid(RoutePoint pt)
        {
            if (_isFilterFixPoint)
            {
                return pt.IsValidCoordinate &&
                       pt.IsValidDateTime &&
                       pt.Fixed &&
                       pt.IsValidSatteliteCount(_validSatelliteCount);
            }

            return pt.IsValidCoordinate &&
                   pt.IsValidDateTime &&
                   pt.IsValidSatteliteCount(_validSatelliteCount);
        }

        protected override bool IsPointValid(DatabasePack pt)
        {
            if (_isFilterFixPoint)
            {
                return pt.IsValidCoordinate &&
                       pt.IsValidDateTime &&
                       pt.Fixed &&
                       pt.IsValidSatteliteCount(_validSatelliteCount);
            }

            return pt.IsValidCoordinate &&
                   pt.IsValidDateTime &&
                   pt.IsValidSatteliteCount(_validSatelliteCount);
        }
    }
    
    /// <summary>
    /// Checks only the timestamp, so points without a position fix or enough satellites still pass.
    /// </summary>
    internal class SensorsRouteValidator : RouteValidator
    {
        protected override bool IsPointValid(RoutePoint pt)
        {
            return pt.IsValidDateTime;
        }

        protected override bool IsPointValid(DatabasePack pt)
        {
            return pt.IsValidDateTime;
        }
    }
}
