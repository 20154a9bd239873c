/*
 * Groups the typed points of one tunnel stage, classifies the stage by the corner types it holds,
 * and looks up single points by type. Lookups use Single, so each queried type must appear exactly
 * once. GetOffset and SetSourceInternalPointAsSpecifiedPoint build on the same lookups, either to
 * shift coordinates or to copy a point from another stage into a slot of this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scout.SystemTables.BusinessLogic.TunnelZoneBussinessObjects;
using System.Drawing;

namespace ZalbeNex.GIS.Common.TunnelZoneKit
{
    public class TunnelStage:ICloneable
    {
        public List<TunnelPoint> Points { get; set; }
        public CrossType CrossType { get; set; }

        /// <summary>
        /// Tests run in a fixed order, so a stage holding both LeftTop and RightTop reports Left,
        /// and a stage with only a Center point reports None.
        /// </summary>
        public StageType StageType
        {
            get
            {
                var returnType = StageType.None;
                if (Points.Any(p => p.Type == PointType.LeftTop || p.Type == PointType.LeftBottom))
                {
                    returnType = StageType.Left;
                }
                else if (Points.Any(p => p.Type == PointType.RightTop || p.Type == PointType.RightBottom))
                {
                    returnType = StageType.Right;
                }
                else if (Points.Any(p => p.Type == PointType.Internal || p.Type == PointType.External))
                {
                    returnType = StageType.Additional;
                }
                return returnType;
            }
        }

        public TunnelStage()
        {
            Points = new List<TunnelPoint>(); 
        }

        /// <summary>
        /// При конструировании кольцевых ходов необходимо чтобы было смещение от центра круга, 
        /// которое будет учитывать ширину линий и радиуса круга
        /// </summary>
        public PointF GetOffset(PointF next, PointType type)
        {
            var newPoint = new PointF();
            // Single throws unless exactly one Center point exists, even when the type is not
            // handled below.
            var cp = Points.Where(p => p.Type == PointType.Center).Single();
            // Only LeftTop and LeftBottom are handled; any other type returns the default point (0,0).
            switch (type)
            {
                case PointType.LeftTop:
                    var point = Points.Where(p => p.Type == PointType.LeftBottom).Single();
                    // Shifts next by the centre minus LeftBottom; for example next (10,10), centre
                    // (5,5) and LeftBottom (2,3) give (13,12).
                    newPoint = new PointF {X = next.X+cp.Location.X-point.Location.X, Y = next.Y + cp.Location.Y - point.Location.Y };
                    break;
                case PointType.LeftBottom:
                    var ext = Points.Where(p => p.Type == PointType.LeftTop).Single();
                    // Mirror case: shifts by the centre minus LeftTop, which must also occur
                    // exactly once.
                    newPoint = new PointF { X = next.X + cp.Location.X - ext.Location.X, Y = next.Y + cp.Location.Y - ext.Location.Y };
                    break;
            }
            return newPoint;
        }
        /// <summary>
        /// Each of these getters throws InvalidOperationException when its type is absent or
        /// appears more than once.
        /// </summary>
        public TunnelPoint GetCenterPoint()
        {
            return Points.Where(p => p.Type == PointType.Center).Single();
        }

        public TunnelPoint GetExternalPoint()
        {
            return Points.Where(p => p.Type == PointType.External).Single();
        }

        public TunnelPoint GetLeftTopPoint()
        {
            return Points.Where(p => p.Type == PointType.LeftTop).Single();
        }
        public TunnelPoint GetRightTopPoint()
        {
            return Points.Where(p => p.Type == PointType.RightTop).Single();
        }

        public TunnelPoint GetInternalPoint()
        {
            return Points.Where(p => p.Type == PointType.Internal).Single();
        }

        public TunnelPoint GetRightBottomPoint()
        {
            return Points.Where(p => p.Type == PointType.RightBottom).Single();
        }
        public TunnelPoint GetLeftBottomPoint()
        {
            return Points.Where(p => p.Type == PointType.LeftBottom).Single();
        }

        /// <summary>
        /// Takes the source's single Internal point and puts it into this stage in place of the
        /// entries of the given type.
        /// </summary>
        public void SetSourceInternalPointAsSpecifiedPoint(TunnelStage source,PointType pointType)
        {
            var point = source.GetInternalPoint();
            SetPoint(point, pointType);
        }


        /// <summary>
        /// Scans only the first three entries, so Points must hold at least three items or indexing
        /// throws, and a matching entry at index 3 or later stays untouched. Every match among the
        /// first three is replaced by a point built by TunnelPoint.Create.
        /// </summary>
        private void SetPoint(TunnelPoint point, PointType pointType)
        {
            for (int i = 0; i <= 2; i++)
            {
                if (Points[i].Type == pointType)
                {
                    Points[i] = TunnelPoint.Create(point, pointType);
                }
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Copies CrossType and puts the elements into a new list, so adding or removing points on
        /// the clone leaves this stage's list unchanged.
        /// </summary>
        public object Clone()
        {
            var returnValue = new TunnelStage { CrossType = this.CrossType };
            Points.ForEach(p => returnValue.Points.Add(p));
            return returnValue;
        }

        #endregion
    }
}
