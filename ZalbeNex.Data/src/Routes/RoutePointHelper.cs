/*
 * Turns stored telemetry packs into route points, and answers questions about a route: distance,
 * top speed, and the point nearest a given time. FromDatabasePack maps the pack header, then picks
 * a decoding branch from the protocol's formatter type. Each branch fills the analog inputs, the
 * digital I/O word and sometimes the altitude. The interval and distance methods share the index
 * helpers. The nearest-point searches narrow by time through a halving recursion, then scan
 * linearly, so they expect points and periods sorted by ascending time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Helpers;
using Scout.Common.Enums;
using Scout.Common.Protocols.ExtraDataFormatters;
using Scout.Common.Protocols.ExtraDataFormatters.Universal;
using Scout.Common.Protocols.Enums;
using Scout.Common.Data;
using Scout.Common.Protocols.ExtraDataFormatters.Signal;
using Scout.Common.Protocols.ExtraDataFormatters.Base;
using Scout.Common.Protocols.ExtraDataFormatters.SkyWave;

namespace ZalbeNex.Data.Routes
{
    public static class RoutePointHelper
    {
        /// <summary>
        /// Returns the index of the first point whose time equals dt exactly, or -1 if none
        /// matches; a near miss of one tick still gives -1.
        /// </summary>
        public static int FindIndexByTime(List<RoutePoint> points, DateTime dt)
        {
            var index = -1;
            for (var i = 0; i < points.Count; i++)
            {
                var p = points[i];
                if (p.DateTime == dt)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        
        /// <summary>
        /// Scans forward in list order and returns the first index whose time lies in the closed
        /// range [beginDt, endDt], or -1 when none does.
        /// </summary>
        public static int FindBeginIndex( List<RoutePoint> points, DateTime beginDt, DateTime endDt)
        {
            var index = -1;
            for (var i = 0; i < points.Count; i++)
            {
                var p = points[i];
                if (p.DateTime >= beginDt && p.DateTime <= endDt)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        /// <summary>
        /// Mirror of FindBeginIndex: scans backward and returns the last index inside [beginDt,
        /// endDt], or -1.
        /// </summary>
        public static int FindEndIndex( List<RoutePoint> points, DateTime beginDt, DateTime endDt)
        {
            var index = -1;
            for (var i = points.Count-1; i >= 0; i--)
            {
                var p = points[i];
                if (p.DateTime >= beginDt && p.DateTime <= endDt)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Sums the stages between the first and last points inside the interval. Points outside
        /// the range at either edge contribute nothing. If no point falls in the range, the result
        /// is 0.
        /// </summary>
        public static double CalcDistanceInInterval( List<RoutePoint> points, DateTime beginDt, DateTime endDt)
        {
            var index1 = FindBeginIndex(points, beginDt, endDt);
            var index2 = FindEndIndex(points, beginDt, endDt);
            if (index1 == -1 || index2 == -1)
            {
                return 0;
            }
            return CalcDistance(points, index1, index2);
        }

        /// <summary>
        /// Adds GisHelper.CalcStage for each consecutive pair from beginIndex to endIndex. Indices
        /// 2..5 sum the stages 2-3, 3-4 and 4-5. Equal indices give 0, as does -1 from the Find
        /// helpers.
        /// </summary>
        public static double CalcDistance(this IList<RoutePoint> points, int beginIndex, int endIndex)
        {
            if (beginIndex == -1 || endIndex == -1)
            { 
                return 0;
            }
            var result = 0.0d;
            for (var i = beginIndex; i <= endIndex - 1; i++)
            {
                result += GisHelper.CalcStage(points[i], points[i + 1]);
            }
            return result;
        }

        /// <summary>
        /// The loop stops at endIndex - 1, so points[endIndex] is never read. A speed is taken only
        /// when it is below 200. The result starts at 0, so an empty span or all-negative speeds
        /// return 0.
        /// </summary>
        public static double GetMaxSpeed(this IList<RoutePoint> points, int beginIndex, int endIndex)
        {
            var result = 0.0d;
            for (var i = beginIndex; i <= endIndex - 1; i++)
            {
                var speed = points[i].Speed;
                if(speed > result && speed < 200)
                    result = speed;
            }
            return result;
        }

        /// <summary>
        /// On an empty list this passes endIndex -1, the loop never runs, and 0 is returned.
        /// </summary>
        public static double GetMaxSpeed(this IList<RoutePoint> points)
        {
            return GetMaxSpeed(points, 0, points.Count-1);
        }

        /// <summary>
        /// Same pairwise sum over the whole list; lists of zero or one point give 0.
        /// </summary>
        public static double CalcDistance(this IList<RoutePoint> points)
        {
            var result = 0.0d;
            for (var i = 0; i < points.Count - 1; i++)
            {
                result += GisHelper.CalcStage(points[i], points[i + 1]);
            }
            return result;
        }

        /// <summary>
        /// A new list of the same points; the points themselves are shared.
        /// </summary>
        public static IList<RoutePoint> Clone(this IList<RoutePoint> points)
        {
            return new List<RoutePoint>(points);
        }

        /// <summary>
        /// Delegates to each point with the same sensor collection, in list order.
        /// </summary>
        public static void CalculateAnalogValues(this List<RoutePoint> points, AnalogSensorCollection analogSensorCollection)
        {
            foreach (var point in points)
            {
                point.CalculateAnalogValues(analogSensorCollection);
            }
        }

        /// <summary>
        /// Linear scan for the point with the smallest absolute time difference. Points whose Lat
        /// or Lon lies within 0.00001 of zero are skipped. The comparison is strict, so on a tie
        /// the earlier point wins. Returns null for an empty list or when every point sits at zero
        /// coordinates.
        /// </summary>
        public static RoutePoint GetNearestPointByTime(this List<RoutePoint> points, DateTime dt)
        {
            RoutePoint result = null;
            var lastDif = TimeSpan.MaxValue;
            foreach (var point in points)
            {
                var dif = new TimeSpan(Math.Abs(point.DateTime.Ticks - dt.Ticks));
                 if ((dif < lastDif)&&
                    (Math.Abs(point.Lat - 0) > 0.00001)&& (Math.Abs(point.Lon - 0) > 0.00001))
                {
                    lastDif = dif;
                    result = point;
                }
            }
            return result; 
        }

        /// <summary>
        /// These three methods call the matching RoutePoint method once per point and return
        /// nothing.
        /// </summary>
        public static void CalcEngineFlag(this List<RoutePoint> points, int shift, bool inverse)
        {
            foreach (var point in points)
            {
                point.CalcEngineState(shift, inverse);
            }
        }
        public static void CalcEngineFlagByPowerState(this List<RoutePoint> points)
        {
            foreach (var point in points)
            {
                point.CalcEngineStateByPowerState();
            }
        }

        public static void TruncateEngineFlagByPowerState(this List<RoutePoint> points)
        {
            foreach (var point in points)
            {
                point.TruncateEngineStateByPowerState();
            }
        }

        public static List<RoutePoint> FromDatabasePacks(this List<DatabasePack> list, ProtocolCode protocolCode)
        {
            return list.Select(
              pack => FromDatabasePack(pack, protocolCode)
              ).ToList(); 
        }

        /// <summary>
        /// Builds a point from the pack header first. ADC0 and ADC1 go into Ain[0] and Ain[1].
        /// Later branches may overwrite them, depending on the formatter.
        /// </summary>
        public static RoutePoint FromDatabasePack(DatabasePack pack, ProtocolCode protocolCode, bool readAltitude = false)
        {
            try
            {
                var point = new RoutePoint
                {
                    DateTime = pack.DateTime,
                    Lat = (float) pack.Lat,
                    Lon = (float) pack.Lon,
                    Speed = (float) pack.Speed,
                    Course = pack.Course,
                    DIG_IO = pack.DIO,
                    STAT0 = pack.STAT0,
                    STAT1 = pack.STAT1
                };
                point.Ain[0] = pack.ADC0;
                point.Ain[1] = pack.ADC1;
                // For the Signal protocol, the parsed extra data replaces the whole Ain array and
                // the I/O word. point.Data is left unset on this path.
                if (protocolCode == ProtocolCode.Signal)
                {
                    // With no extra data, the point keeps only the header values.
                    if (pack.Data == string.Empty) return point;

                    var ds = new ExtraDataForamtter();
                    var extraData = ds.ExParse(pack.Data);
                    point.Ain = extraData.Ain;
                    point.DIG_IO = extraData.Dio;
                    return point;
                }

                point.Data = pack.Data;
                var formatter = FormatterProvider.GetFormatter(protocolCode);
                // The Universal branch copies as many analog values as both arrays hold. It then
                // replaces DIG_IO outright, discarding the header's DIO.
                if (formatter is Scout.Common.Protocols.ExtraDataFormatters.Universal.ExtraDataFormatter)
                {
                    var sensors = Scout.Common.Protocols.ExtraDataFormatters.Universal.ExtraDataFormatter.ParseSensors(pack.Data);
                    Array.Copy(sensors.Ain, point.Ain, Math.Min(sensors.Ain.Length, point.Ain.Length));
                    point.DIG_IO = sensors.Din;
                }
                else
                if (formatter is Scout.Common.Protocols.ExtraDataFormatters.Base.ExtraDataFormatter)
                {
                    var f = formatter as Scout.Common.Protocols.ExtraDataFormatters.Base.ExtraDataFormatter;
                    var ditems = f.ExParse(pack.Data);
                    // Items whose port is at or beyond Ain.Length are dropped before any handling,
                    // including digital ones.
                    foreach (var d in ditems.Where(dItem => dItem.Port < point.Ain.Length))
                    {
                        if (d.Type == ExtraDataItemType.DigitData)
                        {
                            if (d.Value == 0)
                            {
                                // A zero value clears the bit numbered by the port, and any other
                                // value sets it. For port 3 the mask is 0x0008.
                                point.DIG_IO &= (ushort) ~(1 << d.Port);
                            }
                            else
                            {
                                point.DIG_IO |= (ushort) (1 << d.Port);
                            }
                        }
                        else if (d.Type == ExtraDataItemType.BinaryData)
                        {
                            // Raw binary data is kept per port; a repeated port overwrites the
                            // earlier entry instead of throwing on a duplicate key.
                            if (point.PortsExtraData.ContainsKey(d.Port))
                            {
                                point.PortsExtraData[d.Port] = d.Data;
                            } else {
                                point.PortsExtraData.Add(d.Port, d.Data);
                            }

                            if (d.Port < point.Ain.Length)
                            {
                                point.Ain[d.Port] = d.Value;
                            }
                        }
                        else if (d.Port < point.Ain.Length)
                        {
                            point.Ain[d.Port] = d.Value;
                        }
                    }
                    // Unlike the first loop, this runs over all parsed items. Each altitude item
                    // on port 17 overwrites the previous one, so the last wins.
                    foreach(var ad in ditems.Where(dItem => dItem.DataType == DataType.Altitude && dItem.Port == 17))
                    {
                        point.Altitude = ad.Value;
                    }
                    
                    return point;
                }
                else if (formatter is Scout.Common.Protocols.ExtraDataFormatters.SkyWave.ExtraDataFormatter) {
                    var values = formatter.Parse(pack.Data);
                    var sensorValues = values.Where(item => item.Type == ExtraDataItemType.AnalogData || item.Type == ExtraDataItemType.CountData).ToList();
                    var vmin = Math.Min(sensorValues.Count, point.Ain.Length);
                    for (int i = 0; i < vmin; i++)
                    {
                        point.Ain[i] = sensorValues[i].Value;
                    }

                    var digitalValues = values.Where(item => item.Type == ExtraDataItemType.DigitData).ToArray();
                    for (int i = 0; (i < digitalValues.Length) && (i < 16); i++)
                    {
                        if (digitalValues[i].Value == 0)
                        {
                            point.DIG_IO &= (ushort)~(1 << i);
                        }
                        else
                        {
                            point.DIG_IO |= (ushort)(1 << i);
                        }
                    }
                }
                else
                {
                    // Other formatters put analog and count values from Ain[2] onward, which keeps
                    // ADC0 and ADC1 in the first two slots. vmin subtracts 2 so the shifted index
                    // stays in range.
                    var values = formatter.Parse(pack.Data);
                    var sensorValues = values.Where(o =>o.Type == ExtraDataItemType.AnalogData || o.Type == ExtraDataItemType.CountData).ToList();
                    var vmin = Math.Min(sensorValues.Count, point.Ain.Length - 2);
                    for (int i = 0; i < vmin; i++)
                    {
                        point.Ain[i + 2] = sensorValues[i].Value;
                    }
                    // When requested, altitude is taken from the last analog or count value, even
                    // if that value was also placed into Ain.
                    if (readAltitude && sensorValues.Count > 0)
                    {
                        point.Altitude = sensorValues.Last().Value;
                    }
                    var digitalValues = values.Where(item => item.Type == ExtraDataItemType.DigitData).ToArray();
                    // Digital items fill only the high byte: item i drives bit i + 8. So the third
                    // item, if zero, clears bit 10 with mask ~0x0400. The low byte from pack.DIO
                    // is kept.
                    for (int i = 0; (i < digitalValues.Length) && (i < 8); i++)
                    {
                        if (digitalValues[i].Value == 0)
                        {
                            point.DIG_IO &= (ushort)~(1 << (i + 8));
                        }
                        else
                        {
                            point.DIG_IO |= (ushort)(1 << (i + 8));
                        }
                    }
                }

                return point;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Below this span width, the halving searches stop splitting and scan linearly.
        /// </summary>
        private const int MinPoints = 6;

        public static RoutePoint FindNearestPoint(this List<RoutePoint> points, DateTime dt)
        {
            // Wraps the time in a bare point because FindPoint compares only DateTime.
            var point = new RoutePoint {DateTime = dt};
            // An empty list has no nearest point, so null is returned.
            if (points.Count == 0) return null;
            return FindPoint(points, 0, points.Count - 1, point);
        }
        
        public static RoutePoint FindNearestPoint(this List<RoutePoint> points, RoutePoint point)
        {
            if (points.Count == 0) return null;
            return FindPoint(points, 0, points.Count - 1, point);
        }

        /// <summary>
        /// Halves [leftBorder, rightBorder] by comparing the target time with the center point.
        /// From 0..20 the center is 10; a target at or before points[10] continues in 0..10, then
        /// in 0..5 or 5..10. Those spans are narrower than MinPoints and fall to the linear scan.
        /// </summary>
        private static RoutePoint FindPoint(IList<RoutePoint> points, int leftBorder, int rightBorder,
            RoutePoint point)
        {
            var size = rightBorder - leftBorder;
            if (size < MinPoints)
            {
                // The scan starts from points[leftBorder] as the best guess. It then walks the
                // whole list from index 0, keeping any point strictly closer in time. It stops
                // after the first point later than the target, since later points can only be
                // farther in a sorted list.
                var lastPoint = points[leftBorder];
                var width = DistanceTo(point, lastPoint);
                foreach (var p in points)
                {
                    var currentWidth = DistanceTo(p, point);
                    if (currentWidth < width)
                    {
                        width = currentWidth;
                        lastPoint = p;
                    }

                    if (point.DateTime < p.DateTime) break;
                }
                return lastPoint;
            }
            var center = (size/2) + leftBorder;
            return point.DateTime <= points[center].DateTime ? FindPoint(points, leftBorder, center, point) : FindPoint(points, center, rightBorder, point);
        }

        /// <summary>
        /// Searches a period collection: it narrows by period end times, then resolves to a stop
        /// location or to a point inside a moving period.
        /// </summary>
        public static RoutePoint FindNearestPoint(this RoutePeriodCollection periods, RoutePoint point)
        {
            return FindPoint(periods, 0, periods.Count - 1, point);
        }


        public static RoutePoint FindNearestPoint(this RoutePeriodCollection periods, DateTime dt)
        {
            var point = new RoutePoint {DateTime = dt};
            return FindPoint(periods, 0, periods.Count - 1, point);
        }


        private static RoutePoint FindPoint(this RoutePeriodCollection periods, int leftBorder, int rightBorder,
            RoutePoint point)
        {
            var size = rightBorder - leftBorder;
            if (size < MinPoints)
            {
                // This empty-bodied loop only advances findIndex. It stops at the first period,
                // counted from the collection's start, whose end time is not before the target, or
                // at the last period.
                var findIndex = 0;
                for (var size2 = periods.Count - 1; (findIndex < size2) && (periods[findIndex].EndDateTime < point.DateTime); findIndex++)
                {
                    
                }
                var leftPeriod = periods[findIndex];
                // A stop period that covers the target yields a new point at the stop's
                // coordinates, stamped with the target time. Speed and sensor fields stay at their
                // defaults.
                if ((leftPeriod.EndDateTime >= point.DateTime)&&(leftPeriod is RouteStopPeriod))
                {
                    var stopPeriod =  leftPeriod as RouteStopPeriod;
                    var res = new RoutePoint
                    {
                        Lat = (float)stopPeriod.Lat,
                        Lon = (float)stopPeriod.Lon,
                        DateTime = point.DateTime
                    };
                    return res;
                }
                // Otherwise the nearest point is searched inside the chosen period's own points.
                var lastPoints = leftPeriod.Points;
                return FindPoint(lastPoints, 0, lastPoints.Count - 1, point);
                
            }
            var center = (size / 2) + leftBorder;
            // Periods are halved by end time, so a target equal to the center period's end stays
            // in the left half.
            return point.DateTime <= periods[center].EndDateTime ? FindPoint(periods, leftBorder, center, point) : FindPoint(periods, center, rightBorder, point);
        }

        /// <summary>
        /// Measures time, not space: it returns the absolute difference between the two timestamps,
        /// which is never negative.
        /// </summary>
        public static TimeSpan DistanceTo(this RoutePoint p1, RoutePoint p2)
        {
            var time1 = p1.DateTime;
            var time2 = p2.DateTime;
            return time1 < time2 ? time2 - time1 : time1 - time2;
        }
    }
}
