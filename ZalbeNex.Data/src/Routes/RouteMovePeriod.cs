/*
 * Models a moving segment of a route between BeginDateTime and EndDateTime. Distance comes from
 * the base stage calculation over its points, and CalcAvgSpeed divides the stored Distance by the
 * elapsed time, so CalcDistance has to run first. CalcMoveTime and CalcDistanceInInterval measure
 * how much of the segment falls inside a time window. ToStopPeriod turns the segment into a stop
 * placed at the mean of its points, and truncation keeps only the points inside the new window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace ZalbeNex.Data.Routes
{
    [Serializable]
    public sealed class RouteMovePeriod : RoutePeriodBase, IRouteMovePeriod
    {
        [XmlAttribute(AttributeName = "Пробег")]
        public double Distance { get; set; }

        [XmlAttribute(AttributeName = "СредняяСкорость")]
        public double AvgSpeed { get; set; }

        [XmlAttribute(AttributeName = "СуммарныйПробег")]
        public double SummDistance { get; set; }

        [XmlIgnore]
        public int StopNumber { get; set; }

        public RouteMovePeriod()
        {
            PeriodType = RoutePeriodType.Move;
        }
        
        public double CalcDistance(bool isFilterFixPoints = true)
        {
            // isFilterFixPoints is passed straight to the base stage calculation, whereas the
            // break period always passes true.
            Distance = CalcStage(0, Points.Count - 1, isFilterFixPoints);

            return Distance;
        }

        /// <summary>
        /// Needs at least one point, because Points[0] is read unconditionally. The raw
        /// Distance/hours is returned even when AvgSpeed is then replaced: Distance 30 over 0.5 h
        /// gives 60, and if the fastest point reported 50, AvgSpeed becomes the mean point speed
        /// while 60 is still returned.
        /// </summary>
        public double CalcAvgSpeed()
        {
            AvgSpeed = 0;
            var stage = 0d;
            var beginTime = Points[0].DateTime;
            var endTime = Points[Points.Count - 1].DateTime;
            var interval = endTime - beginTime;
            if (interval.TotalHours > 0)
            {
                AvgSpeed = Distance/interval.TotalHours;
                stage = AvgSpeed;
               
                // Если средняя скорость выше максимальной скорости точек - берём среднее по скоростям точек
                double maxSpeed = Points.Max(o => o.Speed);
                // A maximum of 0 means the points carry no speed data, so the computed average is
                // kept.
                if (maxSpeed != 0 && AvgSpeed > maxSpeed)
                {
                    AvgSpeed = Points.Sum(o => o.Speed) / Points.Count;
                }

            }
            else
            {
                AvgSpeed = 0;
            }
            return stage;
        }

        /// <summary>
        /// Returns the length of the overlap between this period and [begin, end], or zero when
        /// they do not meet. Containment is checked before the partial cases, so a period spanning
        /// the whole window yields end - begin. Example: a period from 10:00 to 11:00 and a window
        /// from 10:30 to 12:00 give 30 minutes.
        /// </summary>
        public TimeSpan CalcMoveTime(DateTime begin, DateTime end)
        {
            var moveTime = new TimeSpan(0, 0, 0);
            if (BeginDateTime >= end)
            {
                return moveTime;
            }
            if (begin >= EndDateTime)
            {
                return moveTime;
            }
            if (BeginDateTime >= begin && EndDateTime <= end)
            {
                moveTime = moveTime.Add(EndDateTime - BeginDateTime);
                return moveTime;
            }
            if (BeginDateTime < begin && EndDateTime > end)
            {
                moveTime = moveTime.Add(end - begin);
                return moveTime;
            }
            if (BeginDateTime < begin && EndDateTime > begin)
            {
                moveTime = moveTime.Add(EndDateTime - begin);
                return moveTime;
            }

            if (EndDateTime > end && BeginDateTime < end)
            {
                moveTime = moveTime.Add(end - BeginDateTime);
                return moveTime;
            }

            moveTime = moveTime.Add(EndDateTime - BeginDateTime);
            return moveTime;
        }

        public RouteStopPeriod ToStopPeriod()
        {
            var stop = new RouteStopPeriod
                           {
                               BeginDateTime = BeginDateTime,
                               EndDateTime = EndDateTime,
                               Points = Points
            };
            var lat = 0d;
            var lon = 0d;
            for (int i = 0; i < Points.Count; i++)
            {
                lat += Points[i].Lat;
                lon += Points[i].Lon;
            }
            // With no points the stop keeps its default coordinates instead of dividing by zero.
            if (Points.Count > 0)
            {
                stop.Lat = lat/Points.Count;
                stop.Lon = lon/Points.Count;
            }
            return stop;
        }

        public double CalcDistanceInInterval(DateTime begin, DateTime end)
        {
            return RoutePointHelper.CalcDistanceInInterval(Points, begin, end);
        }

        protected override RoutePeriodBase TruncateWithoutValidation(DateTime beginDateTime, DateTime endDateTime)
        {
            // Both bounds are inclusive. Distance, AvgSpeed and SummDistance are not carried over
            // and stay at their defaults until recomputed.
            List<RoutePoint> intervalPoints = Points.Where(p => p.DateTime >= beginDateTime && p.DateTime <= endDateTime).ToList();

            return new RouteMovePeriod
            {
                BeginDateTime = beginDateTime,
                EndDateTime = endDateTime,
                Points = intervalPoints
            };
        }
    }
}
