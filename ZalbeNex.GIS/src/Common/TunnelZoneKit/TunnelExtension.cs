/*
 * Extension helpers that turn drawing points into typed tunnel points and one-point stages,
 * convert radians to degrees, and shift a point between its centre and the top-left corner of a
 * box. CreateStage and CreateTunnelPoint both go through CreateConcretePoint, so every created
 * point gets a new Location built from the input's X and Y.
 */
using System;
using System.Drawing;
using Scout.SystemTables.BusinessLogic.TunnelZoneBussinessObjects;
using ZalbeNex.GIS.Common.TunnelZoneKit;

namespace ZalbeNex.GIS.Common.TunnelZoneKit
{
    public static class TunnelExtension
    {
        /// <summary>
        /// Point converts implicitly to PointF, so the integer and float overloads share GetStage.
        /// The returned stage holds a single Center point.
        /// </summary>
        public static TunnelStage CreateStage(this Point centerPoint)
        {
            var stage = GetStage(centerPoint);
            return  stage;
        }

        private static TunnelStage GetStage(PointF centerPoint)
        {
            var returnValue = new TunnelStage();
            var cp = CreateTunnelPoint(centerPoint, PointType.Center);
            returnValue.Points.Add(cp);
            return returnValue;
        }

        public static TunnelStage CreateStage(this PointF centerPoint)
        {
            var stage = GetStage(centerPoint);
            return stage;
        }
        #region TunnelPoint
        public static TunnelPoint CreateTunnelPoint(this Point point,PointType type=PointType.None)
        {
            return CreateConcretePoint(type, point);
        }
        public static TunnelPoint CreateTunnelPoint(this PointF point, PointType type=PointType.None)
        {
            return CreateConcretePoint(type, point);
        }

        /// <summary>
        /// With the default type argument the result is marked PointType.None.
        /// </summary>
        private static TunnelPoint CreateConcretePoint(PointType type, PointF point)
        {
            var returnPoint = new TunnelPoint
            {
                Type = type,
                Location = new PointF { X = point.X, Y = point.Y }
            };
            return returnPoint;
        }
        #endregion
        /// <summary>
        /// Multiplies by 180/π, so π gives 180 and 0.5 gives about 28.65.
        /// </summary>
        public static double ToDegrees(this double radians)
        {
            double degrees = (180 / Math.PI) * radians;
            return degrees;
        }
        public static PointF ToLeftTop(this TunnelPoint current, int width, int heigth)
        {
            var loc = current.Location;
            // Integer division truncates before the subtraction, so a width of 5 moves X by 2,
            // not 2.5.
            return new PointF(loc.X-(width/2), current.Location.Y-(heigth/2));
        }
        /// <summary>
        /// Inverse of ToLeftTop with the same truncated halves: location (10,10) with width 5 and
        /// height 4 gives (12,12).
        /// </summary>
        public static PointF FromLeftTop(this TunnelPoint current, int width, int heigth)
        {
            var loc = current.Location;
            return new PointF(loc.X+(width/2),current.Location.Y+(heigth/2));
        }

        /// <summary>
        /// Puts the slopes of start-middle and middle-finish into tan θ = (m12 − m01)/(1 + m01·m12)
        /// and returns the Atan result in degrees, between -90 and 90. For example, start (0,0),
        /// middle (1,1) and finish (2,1) give slopes 1 and 0, so tg is -1 and the result is -45.
        /// Equal X values give an infinite slope rather than an exception.
        /// </summary>
        public static double GetAngleBetweenLines(PointF start,PointF middle,PointF finish)
        {
            double x0 = start.X;
            double y0 = start.Y;
            double x1 = middle.X;
            double y1 = middle.Y;
            double x2 = finish.X;
            double y2 = finish.Y;

            var m01 = (float)((y1 - y0) / (x1 - x0));
            var m12 = (float)((y2 - y1) / (x2 - x1));
            var tg = (m12 - m01) / (1 + m01 * m12);

            return ToDegrees(Math.Atan(tg)); 
        }
        public static void GetPoint(int x0, int y0, int x1, int y1,int len)
        {
            x0 = 1;
            y0 = 1;
            x1 = 20;
            y1 = 35;
            float m01 = (float)(y1 - y0) / (float)(x1 - x0);
            float b = (float)(y0 * x1 - x0 * y1) / (float)(x1 - x0);
         }
    }
}
