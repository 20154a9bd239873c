/*
 * Builds a pixel outline of a tunnel of fixed ground width along a route of geographic points, and
 * draws it with GDI+. The constructor projects the route to device points and derives a
 * pixels-per-length scale from the first segment. It then turns each vertex into a TunnelStage,
 * and ProcessStages decorates the stage list in a fixed order: left corners, interleaved
 * right-corner stages, joint (additional) stages with external and internal points, and finally
 * merging at the joints. GeneratePoligoneBlocks turns neighbouring stages into the Shapes
 * polygons. The Stages list is shared state that each step reads by index and some steps replace,
 * so every step depends on the exact layout the previous one left; the draw methods read Stages
 * and Shapes afterwards.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using GMap.NET;
using Point = System.Drawing.Point;

using Scout.Common.Geo;
using Scout.SystemTables.BusinessLogic;
using Scout.SystemTables.BusinessLogic.TunnelZoneBussinessObjects;
using Scout.SystemTables.BusinessLogic.ZoneKit;
using Scout.SystemTables.BusinessObjects;

namespace ZalbeNex.GIS.Common.TunnelZoneKit
{
    using GeoPoint = Scout.SystemTables.BusinessObjects.GeoPoint;
    public class TunnelStageManager
    {
        /// <summary>
        /// Device-pixel projections of the input route, held as a copy of the projected list and
        /// passed to GenerateStages.
        /// </summary>
        private List<Point> _pointsFromDataProvider = new List<Point>();

        private double _pixelsPerLength;

        /// <summary>
        /// PointNearLine result for each joint that received an additional stage.
        /// AddAverageInternalPoints reads -1 or 1 from it to pick the bottom or top edges and to
        /// choose the CrossType of the stage before the joint.
        /// </summary>
        private List<int> positions = new List<int>();

        /// <summary>
        /// Tunnel width in ground units; the constructor always overwrites this default.
        /// AddLeftCornerPoints places corners at half of it, converted to pixels, from the
        /// centerline: with width 20 and 0.5 pixels per unit the offset is 0.5 * 20 * 0.5 = 5
        /// pixels.
        /// </summary>
        private int _width = 20;

        /// <summary>
        /// Polygons built by GeneratePoligoneBlocks, one for each neighbouring pair of stages, some
        /// of them with no points; FillTunnelZone fills the non-empty ones.
        /// </summary>
        public List<Shape> Shapes { get; set; }

        /// <summary>
        /// Needs at least two route points whose first two positions differ (see the scale comment
        /// below). pts is indexed in parallel with the route, and stages and polygons are built in
        /// this one pass.
        /// </summary>
        public TunnelStageManager(IEnumerable<GeoPoint> pointsFromDataProvider, GeoHelper.Geo2DevHandler geo2Dev, int width)
        {
            _width = width;
            Shapes = new List<Shape>();

            Stages = new List<TunnelStage>();
            // GeoPoint's Lon becomes PointLatLng's Lng. The list is materialized because it is
            // read twice, once for projection and once for the first-segment length.
            var pointLatLngs = pointsFromDataProvider.Select(
                p => new PointLatLng { Lat = p.Lat, Lng = p.Lon }).ToList();
            var pts = GeoHelper.GetPoints(pointLatLngs, geo2Dev);

            var lenth = TunnelStageManager.GetLenth(pointLatLngs);
            // _pixelsPerLength is pixels per unit of ground length, measured on the first segment only. It is
            // used as the scale for the whole route, so both the projection and the first two
            // points must be valid. Fewer than two points fails at the index, and coincident first
            // points make the length zero.
            this._pixelsPerLength = GeometricCalculationsHelper.GetPxLength(pts[0].X, pts[1].X, pts[0].Y, pts[1].Y) / lenth;
            var list = new List<Point>(pts);
            _pointsFromDataProvider = list;

            // Stages must be complete, including the merges done by ProcessStages, before polygons
            // are generated, because GeneratePoligoneBlocks reads corner, external-point and
            // CrossType data from them.
            this.GenerateStages(_pointsFromDataProvider);
            this.GeneratePoligoneBlocks();
        }

        /// <summary>
        /// Получение размеров объекта
        /// </summary>
        public static Size GetSize(IEnumerable<Point> points)
        {
            // Fewer than two points leaves the default zero size.
            Size size = new Size();
            if (points.Count() >= 2)
            {
                // p1 takes the minimum X and maximum Y, and p2 the maximum X and minimum Y, so
                // both dimensions are non-negative: for points (1,5) and (4,2), width is 4-1=3 and
                // height is 5-2=3.
                var p1 = new Point
                    {
                        X = points.Min(i => i.X),
                        Y = points.Max(i => i.Y)
                    };

                var p2 = new Point
                    {
                        X = points.Max(i => i.X),
                        Y = points.Min(i => i.Y)
                    }; 
                size = new Size
                           {
                               Width = p2.X - p1.X, 
                               Height = p1.Y - p2.Y
                           };
            }
            return size;
        }


        /// <summary>
        /// Ground length of the first segment only, with the CalcStage result scaled by 1000. It is
        /// used as the divisor for _pixelsPerLength.
        /// </summary>
        private static double GetLenth(IList<PointLatLng> pointsFromDataProvider)
        {
            var p1 = pointsFromDataProvider[0];
            var p2 = pointsFromDataProvider[1];

            return Scout.Common.Geo.GeoHelper.CalcStage(p1.Lat, p1.Lng, p2.Lat, p2.Lng) * 1000;
        }

        /// <summary>
        /// Appends one stage per device point to Stages without clearing it first, then runs the
        /// whole ProcessStages pipeline on the full list.
        /// </summary>
        public void GenerateStages(List<Point> points)
        {
            TunnelStage stage;
            foreach (var p in points)
            {
                stage = p.CreateStage();
                Stages.Add(stage);
            }
            this.ProcessStages();
        }

        /// <summary>
        /// Walks each neighbouring pair (i-1, i). A Left stage and the right stage after it give
        /// the quadrilateral of one straight segment. At a joint, the right stage that carries a
        /// CrossType and the additional stage after it give a triangle through the external point.
        /// The additional stage and the next left stage give another triangle, chosen from the
        /// CrossType two stages back. A pair matching none of these cases, such as a right stage
        /// without a CrossType, still adds a Shape with an empty point list.
        /// </summary>
        private void GeneratePoligoneBlocks()
        {
            int count = Stages.Count;
            if (count < 2)
            {
                return;
            }
            for (int i = 1; i < count; i++)
            {
                var shape = new Shape();
                var points = new List<TunnelPoint>();

                var current = Stages[i - 1];
                var next = Stages[i];

                // Corners are listed top side first, then bottom side in reverse, so the point
                // list goes around the segment outline.
                if (current.StageType == StageType.Left)
                {
                    points.Add(current.GetLeftTopPoint());
                    points.Add(next.GetRightTopPoint());
                    points.Add(next.GetRightBottomPoint());
                    points.Add(current.GetLeftBottomPoint());
                }
                else if (current.StageType == StageType.Additional)
                {
                    // Stages[i-2] is the right stage before the joint. Additional stages are only
                    // inserted after a left/right pair, so i is at least 2 here.
                    if (Stages[i - 2].CrossType == CrossType.RightTopToExternal)
                    {
                        points.Add(next.GetLeftTopPoint());
                        points.Add(current.GetExternalPoint());
                        points.Add(next.GetLeftBottomPoint());
                    }
                    else if (Stages[i - 2].CrossType == CrossType.RightTopToInternal)
                    {
                        points.Add(Stages[i - 2].GetRightTopPoint());
                        points.Add(current.GetExternalPoint());
                        points.Add(next.GetLeftBottomPoint());
                    }
                }
                // Checked independently of the branches above. In this class CrossType is assigned
                // only by AddAverageInternalPoints, on the stage just before an additional stage,
                // so next here is that additional stage and its external point closes the
                // triangle.
                if (current.CrossType == CrossType.RightTopToExternal)
                {
                    points.Add(current.GetRightBottomPoint());
                    points.Add(next.GetExternalPoint());
                    points.Add(current.GetRightTopPoint());
                }
                else if (current.CrossType == CrossType.RightTopToInternal)
                {
                    points.Add(current.GetRightTopPoint());
                    points.Add(next.GetExternalPoint());
                    points.Add(current.GetRightBottomPoint());
                }

                shape.Points = points;
                Shapes.Add(shape);
            }
        }

        private List<LatLon> Convert(List<TunnelPoint> blockPoints)
        {
            var res = new List<LatLon>();
            var points = new List<PointF>();

            blockPoints.ForEach(p => points.Add(new PointF {X = p.Location.X, Y = p.Location.Y}));
            var latlons = GeoHelper.GetPoints(points, 1);
            latlons.ForEach(p => res.Add(new LatLon {Lat = p.Lat, Lon = p.Lng}));

            return res;
        }

        /// <summary>
        /// The order matters. Right stages are built from the left corners, and joints are detected
        /// from both kinds of corners using the left/right alternation. Merging needs the CrossType
        /// set by AddAverageInternalPoints. AddRightCornerPoints and AddAdditionalPoints replace
        /// the Stages list, so an index means different things before and after those steps.
        /// </summary>
        private void ProcessStages()
        {
            this.AddLeftCornerPoints(PointType.LeftTop); // add left top points
            this.AddLeftCornerPoints(PointType.LeftBottom); // add left bottom points
            this.AddRightCornerPoints(); // add right points
            this.AddAdditionalPoints(); // add additioanl points
            this.MergeAdditionalPoints();
        }

        /// <summary>
        /// Slides a window of three stages along the list, so each additional stage sees its
        /// right-stage predecessor and its left-stage successor. With Stages.Count of 3 or less it
        /// does nothing. With 5 stages (pair, additional, pair) the windows are centered on indices
        /// 1, 2 and 3, and only the window centered on 2 acts.
        /// </summary>
        private void MergeAdditionalPoints()
        {
            int count = Stages.Count-1;
            if (count <= 2)
            {
                return;
            }

            for (int i = 1; i < count; i++)
            {
                MergeStagePoints(Stages[i-1], Stages[i], Stages[i+1]);
            }
        }

        /// <summary>
        /// Only an additional stage is merged; its predecessor's CrossType decides which corners of
        /// the neighbouring stages are tied to its internal point.
        /// </summary>
        private void MergeStagePoints(TunnelStage previous, TunnelStage current, TunnelStage next)
        {
            if (current.StageType != StageType.Additional)
                return;

            if (previous.CrossType == CrossType.RightTopToExternal)
            {
                MergeExternalCrossPoints(current, previous, next);
            }
            else if (previous.CrossType == CrossType.RightTopToInternal)
            {
                MergeInternalCrossPoints(current, previous, next);
            }
        }

        /// <summary>
        /// For this cross type DrawLines joins the top corners through the external point, so the
        /// bottom corners, previous RightBottom and next LeftBottom, are the ones passed with the
        /// additional stage to SetSourceInternalPointAsSpecifiedPoint.
        /// </summary>
        private void MergeExternalCrossPoints(TunnelStage current, TunnelStage previous, TunnelStage next)
        {
            previous.SetSourceInternalPointAsSpecifiedPoint(current, PointType.RightBottom);
            next.SetSourceInternalPointAsSpecifiedPoint(current, PointType.LeftBottom);
        }

        /// <summary>
        /// Mirror case: the top corners, previous RightTop and next LeftTop, are the ones passed to
        /// SetSourceInternalPointAsSpecifiedPoint.
        /// </summary>
        private void MergeInternalCrossPoints(TunnelStage current, TunnelStage previous, TunnelStage next)
        {
            previous.SetSourceInternalPointAsSpecifiedPoint(current, PointType.RightTop);
            next.SetSourceInternalPointAsSpecifiedPoint(current, PointType.LeftTop);
        }

        /// <summary>
        /// Draws the start cap across the first stage, the centerline between consecutive centers,
        /// the two long edges of each straight segment, the outer edge at each joint through the
        /// external point, and the end cap across the last stage. First and Last throw if Stages is
        /// empty.
        /// </summary>
        public void DrawLines(Graphics g, Pen pen, int ellipseWidth, int ellipseHeigth)
        {
            int count = Stages.Count() - 1;
            var first = Stages.First().GetLeftTopPoint();
            var second = Stages.First().GetLeftBottomPoint();
            DrawLine(g, pen, first, second);
            for (int i = 0; i < count; i++)
            {
                var p1 = Stages[i].GetCenterPoint();
                var p2 = Stages[i + 1].GetCenterPoint();
                DrawLine(g, pen, p1, p2);
                // An additional stage draws only the outer edge, from Stages[i-1] through its
                // external point to Stages[i+1]; the side chosen follows the CrossType of the
                // stage before it.
                if (Stages[i].StageType == StageType.Additional)
                {

                    if (Stages[i-1].CrossType == CrossType.RightTopToExternal)
                    {

                        p1 = Stages[i-1].GetRightTopPoint();
                        p2 = Stages[i].GetExternalPoint();
                        DrawLine(g, pen, p1, p2);
                        p1 = Stages[i].GetExternalPoint();
                        p2 = Stages[i + 1].GetLeftTopPoint();
                        DrawLine(g, pen, p1, p2);

                    }
                    else if (Stages[i - 1].CrossType == CrossType.RightTopToInternal)
                    {

                        p1 = Stages[i - 1].GetRightBottomPoint();
                        p2 = Stages[i].GetExternalPoint();
                        DrawLine(g, pen, p1, p2);
                        p1 = Stages[i].GetExternalPoint();
                        p2 = Stages[i + 1].GetLeftBottomPoint();
                        DrawLine(g, pen, p1, p2);
                    }

                }
                else
                {

                    p1 = Stages[i].GetLeftTopPoint();
                    p2 = Stages[i + 1].GetRightTopPoint();
                    DrawLine(g, pen, p1, p2);
                    p1 = Stages[i].GetLeftBottomPoint();
                    p2 = Stages[i + 1].GetRightBottomPoint();
                    DrawLine(g, pen, p1, p2);

                    // Skips the right stage of this pair, whose edges were just drawn. With the
                    // loop's own increment, the next i is the following additional or left stage.
                    i++;
                }
            }
            // After the interleaving in AddRightCornerPoints the list ends with a right stage, so
            // the end cap joins its RightTop and RightBottom.
            first = Stages.Last().GetRightTopPoint();
            second = Stages.Last().GetRightBottomPoint();
            DrawLine(g, pen, first, second);
        }

        private void DrwL(Graphics g, Pen pen)
        {
            int count = Stages.Count();
            var flag = true;
            int i = 0;
            while (i < count)
            {

                if (Stages[i].StageType == StageType.Additional)
                {
                    TunnelPoint p1 = null, p2 = null, p3 = null, p4 = null;
                    if (Stages[i - 1].CrossType == CrossType.RightTopToExternal)
                    {
                        p1 = Stages[i - 2].GetLeftTopPoint();
                        p2 = Stages[i - 1].GetRightTopPoint();
                        DrawLine(g, pen, p1, p2);
                        p1 = Stages[i - 1].GetRightTopPoint();
                        p2 = Stages[i].GetExternalPoint();
                        DrawLine(g, pen, p1, p2);
                        p1 = p2;
                        p2 = Stages[i + 1].GetLeftTopPoint();
                        DrawLine(g, pen, p1, p2);
                        if (i - 2 == 0)
                        {
                            p3 = Stages[i - 2].GetLeftBottomPoint();
                        }
                        else
                        {
                            p3 = Stages[i - 3].GetInternalPoint();
                        }
                        
                        p4 = Stages[i].GetInternalPoint();
                        DrawLine(g, pen, p3, p4);
                    }
                    else if (Stages[i - 1].CrossType == CrossType.RightTopToInternal)
                    {
                        if (flag)
                        {
                            p1 = Stages[i - 2].GetLeftTopPoint();
                            p2 = Stages[i].GetInternalPoint();
                            DrawLine(g, pen, p1, p2);
                            flag = false;

                        }

                        if (Stages[i + 2].CrossType == CrossType.RightTopToInternal)
                        {
                            p1 = Stages[i].GetInternalPoint();
                            p2 = Stages[i + 3].GetInternalPoint();
                            DrawLine(g, pen, p1, p2);
                        }

                    }
                    i += 2;
                } 
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Rebuilds Stages from left/right pairs and inserts an additional stage after a pair when
        /// the joint with the next pair yields a non-zero external offset. When called from
        /// ProcessStages, Stages.Count is 2n-2 for n route points, which is even, so i reaches
        /// count exactly and the break assigns the new list. For n=3, S0,R1,S1,R2 becomes
        /// S0,R1,A,S1,R2 when the joint at S1 qualifies.
        /// </summary>
        private void AddAdditionalPoints()
        {
            var list = new List<TunnelStage>();
            var count = this.Stages.Count();
            // Two stages form a single segment and have no joint to examine.
            if (count <= 2)
            {
                return;
            }

            for (int i = 2; i <= count; i += 2)
            {
                list.Add(Stages[i - 2]);
                list.Add(Stages[i - 1]);

                if (i == count)
                {
                    this.Stages = list;
                    break;
                }
                
                // At the joint, p1 is the center of the next pair's left stage, p2 is its LeftTop
                // corner, and p3 is the previous right stage's RightTop. PointNearLine classifies
                // them into pos, which later selects the edges and the CrossType.
                var p1 = Stages[i].GetCenterPoint().Location;
                var p2 = Stages[i].GetLeftTopPoint().Location;
                var p3 = Stages[i - 1].GetRightTopPoint().Location;
                var pos = GeometricCalculationsHelper.PointNearLine(p1, p2, p3);
                var point = GeometricCalculationsHelper.GetAverageExternalPointCoordinate(p2, p3, p1, pos);
                // A default (0,0) result means no external point, so this joint gets neither a
                // stage nor a positions entry.
                if (point != new PointF())
                {
                    // One entry is added per additional stage, in order. AddAverageInternalPoints
                    // reads these entries in the same order as it meets additional stages.
                    positions.Add(pos);
                    var stage = p1.CreateStage();
                    // The helper's result is treated as an offset from the joint center p1.
                    var externalPoint = new PointF { X = point.X + p1.X, Y = point.Y + p1.Y }.CreateTunnelPoint(PointType.External);
                    stage.Points.Add(externalPoint);
                    list.Add(stage); // add external point
                }
            }

            // Runs on the rebuilt list, since the break above assigned it to Stages.
            AddAverageInternalPoints();
        }

        /// <summary>
        /// Gives every stage except the last a corner of the given type. The corner is computed
        /// from the stage's center toward the next stage's center, at half the tunnel width in
        /// pixels. The two passes differ only in the angle: +90 for LeftTop and -90 for LeftBottom,
        /// while any other type gets 0. The last stage gets no left corners, and
        /// AddRightCornerPoints later drops it in favour of a right stage at its center.
        /// </summary>
        private void AddLeftCornerPoints(PointType type)
        {
            int angle = 0;
            if (type == PointType.LeftTop)
            {
                angle = 90;
            }
            if (type == PointType.LeftBottom)
            {
                angle = -90;
            }
            int count = Stages.Count();
            int i = 0;
            while (i < count-1)
            {
                var point = GeometricCalculationsHelper.GetCoordinates(angle, Stages[i].GetCenterPoint(), Stages[i+1].GetCenterPoint(),
                                                                      _pixelsPerLength * _width * 0.5);
                Stages[i].Points.Add(point.CreateTunnelPoint(type));
                i++;
            }
        }

        /// <summary>
        /// Interleaves the original stages with the stages from GetRightSatges, with even indices
        /// taking originals and odd indices taking right stages. count is n+(n-1)-1 = 2n-2, so the
        /// last original stage is left out: for n=3 the result is S0,R1,S1,R2, where R2 sits at
        /// S2's center. Later steps step through this alternation by two.
        /// </summary>
        private void AddRightCornerPoints()
        {
            var stages = new List<TunnelStage>();
            var rightSatges = GetRightSatges();
            var count = Stages.Count + rightSatges.Count - 1;
            int j = 0;
            int k = 0;
            for (int i = 0; i < count; i++)
            {
                stages.Add(i % 2 == 0 ? Stages[j++] : rightSatges[k++]);
            }

            Stages = stages;
        }

        /// <summary>
        /// For each additional stage, in order, takes the matching positions entry and builds an
        /// internal point from the two edges around the joint on the side named by that entry. It
        /// also marks the stage before the joint with the matching CrossType. j advances only on
        /// additional stages, so the order of positions must match the order of additional stages
        /// in Stages. An entry other than -1 or 1 leaves CrossType unchanged, and GetLinesPoints
        /// then returns four zero points.
        /// </summary>
        private void AddAverageInternalPoints()
        {
            var count = Stages.Count();
            if (count <= 2)
            {
                return;
            }
            int j = 0;
            for (int i = 1; i < count; i ++)
            {
                if (Stages[i].StageType == StageType.Additional)
                {
                    var pts  = GetLinesPoints(positions[j], i);
                    var average = GeometricCalculationsHelper.GetAverageInternalPoint(pts);
                    var tunnelPoint = new PointF { X = average.X, Y = average.Y }.CreateTunnelPoint(PointType.Internal);
                    Stages[i].Points.Add(tunnelPoint);
                    if (positions[j] == -1)
                    {
                        Stages[i -1].CrossType = CrossType.RightTopToExternal;
                    }
                    else if (positions[j] == 1)
                    {
                        Stages[i -1].CrossType = CrossType.RightTopToInternal;
                    }
                    j++;
                }
            }
        }

        /// <summary>
        /// Returns the four corners of the two edges meeting at the joint at currIndex: the
        /// previous segment (stages currIndex-2 and currIndex-1) and the next segment (currIndex+1
        /// and currIndex+2). Position 1 takes the top corners and -1 the bottom ones. Each Single
        /// throws unless the stage has exactly one point of that type, and the stage needs two
        /// neighbours on each side.
        /// </summary>
        private List<PointF> GetLinesPoints(int position, int currIndex)
        {
            var externalLine = new List<PointF>();
            var p1 = new PointF();
            var p2 = new PointF();
            var p3 = new PointF();
            var p4 = new PointF();
            if (position == 1)
            {
                p1 = Stages[currIndex - 2].Points.Where(p => p.Type == PointType.LeftTop).Single().Location;
                p2 = Stages[currIndex - 1].Points.Where(p => p.Type == PointType.RightTop).Single().Location;

                p3 = Stages[currIndex + 1].Points.Where(p => p.Type == PointType.LeftTop).Single().Location;
                p4 = Stages[currIndex + 2].Points.Where(p => p.Type == PointType.RightTop).Single().Location;

            }
            else if (position == -1)
            {
                p1 = Stages[currIndex - 2].Points.Where(p => p.Type == PointType.LeftBottom).Single().Location;
                p2 = Stages[currIndex - 1].Points.Where(p => p.Type == PointType.RightBottom).Single().Location;

                p3 = Stages[currIndex + 1].Points.Where(p => p.Type == PointType.LeftBottom).Single().Location;
                p4 = Stages[currIndex + 2].Points.Where(p => p.Type == PointType.RightBottom).Single().Location;
            }
            externalLine.Add(p1);
            externalLine.Add(p2);
            externalLine.Add(p3);
            externalLine.Add(p4);
            return externalLine;
        }


        /// <summary>
        /// Builds one right stage for each stage after the first, n-1 in all. The right stage for
        /// stage k sits at stage k's center, with RightTop and RightBottom taken from stage k-1's
        /// GetOffset for LeftTop and LeftBottom against that center. ProcessStages runs both left
        /// passes before this. Each stage must hold exactly one Center point, since Single throws
        /// otherwise.
        /// </summary>
        private List<TunnelStage> GetRightSatges()
        {
            var stages = new List<TunnelStage>();
            int count = this.Stages.Count;
            int before = 0;
            int next = 1;
            while (before < count)
            {
                // The loop ends through this break once next passes the last stage, before before
                // can reach count.
                if (next == count)
                {
                    break;
                }
                var middlePoint = Stages[next].Points.Where(p => p.Type == PointType.Center).Single().Location;
                var lt = Stages[before].GetOffset(middlePoint, PointType.LeftTop);
                var lb = Stages[before].GetOffset(middlePoint, PointType.LeftBottom);
                var stage = middlePoint.CreateStage();
                stage.Points.Add(lt.CreateTunnelPoint(PointType.RightTop));
                stage.Points.Add(lb.CreateTunnelPoint(PointType.RightBottom));
                stages.Add(stage);

                before++;
                next++;
            }
            return stages;
        }

        /// <summary>
        /// Fills first and outlines second, so the lines are drawn over the fill.
        /// </summary>
        public void DrawTunnelZone(Graphics g, Brush brush, Pen pen, int ellipseWidth, int ellipseHeigth)
        {
            FillTunnelZone(g, brush, pen);
            DrawLines(g, pen, ellipseWidth, ellipseHeigth);
        }

        private void FillTunnelZone(Graphics g, Brush brush, Pen pen)
        {
            // Empty shapes, which GeneratePoligoneBlocks adds for pairs with no matching case, are
            // skipped. The other point lists are passed to FillPolygon in their stored order.
            foreach (var shape in Shapes)
            {
                var points = shape.Points.Select(p => new PointF { X = p.Location.X, Y = p.Location.Y }).ToArray();
                if (points.Length == 0)
                    continue;
                try
                {
                    g.FillPolygon(brush, points);
                }
                catch
                {
                    throw;
                }
            }
        }

        private void DrawCornerPoints(Graphics g, Pen pen, int ellipseWidth, int ellipseHeigth)
        {
            foreach (var stage in Stages)
            {
                foreach (var point in stage.Points.Where(p=> p.Type != PointType.External))
                {
                    this.DrawTunnelPoint(g, pen, point, ellipseWidth, ellipseHeigth);
                }
            }

           
            var pen1 = new Pen(Brushes.Green, 2);
            foreach (var stage in Stages)
            {
                foreach (var point in stage.Points.Where(p => p.Type == PointType.External))
                {
                    this.DrawTunnelPoint(g, pen1, point, ellipseWidth, ellipseHeigth);
                }
            }
            pen1.Dispose();

            var pen2 = new Pen(Brushes.Blue, 2);
            foreach (var stage in Stages)
            {
                foreach (var point in stage.Points.Where(p => p.Type == PointType.Internal))
                {
                    this.DrawTunnelPoint(g, pen2, point, ellipseWidth, ellipseHeigth);
                }
            }
            pen2.Dispose();
        }

        private void DrawLeftCornerPoints(Graphics g, Pen pen, int ellipseWidth, int ellipseHeigth, List<TunnelPoint> points, PointType type)
        {
            int angle = 0;
            if (type == PointType.LeftTop)
            {
                angle = 90;
            }
            if (type == PointType.LeftBottom)
            {
                angle = -90;
            }
            int count = points.Count();
            int i = 0;
            while (i < count-1)
            {
                var point = GeometricCalculationsHelper.GetCoordinates(angle, points[i], points[i+1],
                                                                      20);
                this.DrawTunnelPoint(g, pen, point.CreateTunnelPoint(PointType.Center), ellipseWidth, ellipseHeigth);
                i++;
            }
        }

        /// <summary>
        /// Draws each given point as an ellipse of the given size, independent of Stages.
        /// </summary>
        public void DrawTunnelPoints(Graphics g, Pen pen, int ellipseWidth, int ellipseHeigth, IEnumerable<TunnelPoint> points)
        {
            foreach (var p in points)
            {
                this.DrawTunnelPoint(g, pen, p, ellipseWidth, ellipseHeigth);
            }
        }

        private void DrwR(Graphics g, Pen pen)
        {
            var count = Stages.Count();
        }

        public void DrawLine(Graphics g, Pen pen, TunnelPoint point1, TunnelPoint point2)
        {
            g.DrawLine(pen, point1.Location, point2.Location);
        }

        /// <summary>
        /// Shared working list. After construction it holds pairs of left and right stages, with an
        /// additional stage between two pairs at each qualifying joint, and most methods index it
        /// on that basis.
        /// </summary>
        public List<TunnelStage> Stages { get; set; }

        /// <summary>
        /// Adds the two given corners to the third stage from the end and gives the next stage
        /// right corners offset toward the last stage's center, so the list needs at least three
        /// stages. The check accepts a leftTop of type LeftTop, a leftBottom of type LeftTop, or
        /// both of type LeftBottom; every other combination throws ArgumentException.
        /// </summary>
        public void AddCornerPoints(TunnelPoint leftTop, TunnelPoint leftBottom)
        {
            if (leftTop.Type != PointType.LeftTop && (leftTop.Type != PointType.LeftBottom || leftBottom.Type != PointType.LeftBottom) && leftBottom.Type != PointType.LeftTop)
            {
                throw new System.ArgumentException("точки дожны находиться на одной стороне");
            }

            var stageIndex = this.Stages.Count - 3;

            this.Stages[stageIndex].Points.Add(leftTop);
            this.Stages[stageIndex].Points.Add(leftBottom);

            // Single throws unless the last stage has exactly one Center point.
            PointF center = this.Stages.Last().Points.Where(p => p.Type == PointType.Center).Single().Location;
            PointF lt = this.Stages[stageIndex].GetOffset(center, PointType.LeftTop);
            PointF lb = this.Stages[stageIndex].GetOffset(center, PointType.LeftBottom);
            stageIndex = stageIndex + 1;
            this.Stages[stageIndex].Points.Add(lt.CreateTunnelPoint(PointType.RightTop));
            this.Stages[stageIndex].Points.Add(lb.CreateTunnelPoint(PointType.RightBottom));
        }

        /// <summary>
        /// Inserts a new stage holding the given external and internal points, placed at the center
        /// of the fourth stage from the end and directly after that stage. It needs at least four
        /// stages and moves the last three back by one: with 6 stages the center is read from index
        /// 2 and the new stage goes to index 3.
        /// </summary>
        public void AddAdditionalPoints(TunnelPoint external, TunnelPoint @internal)
        {
            var stageIndex = this.Stages.Count - 4;

            PointF center = Stages[stageIndex].Points.Where(p => p.Type == PointType.Center).Single().Location;
            var newStage = center.CreateStage();
            newStage.Points.Add(external);
            newStage.Points.Add(@internal);
            this.Stages.Insert(stageIndex = stageIndex + 1, newStage);
        }

        public void DrawTunnelPoint(Graphics g, Pen pen, TunnelPoint point, int ellipseWidth, int ellipseHeigth)
        {
            // The ellipse's bounding box starts at the point that ToLeftTop returns for the given
            // size.
            PointF rect = point.ToLeftTop(ellipseWidth, ellipseHeigth);
            g.DrawEllipse(pen, rect.X, rect.Y, ellipseWidth, ellipseHeigth);
        }

        /// <summary>
        /// Draws every point of every stage with the same pen, whatever its type.
        /// </summary>
        public void DrawTunnelPoints(Graphics g, Pen pen, int ellipseWidth, int ellipseHeigth)
        {
            foreach (var stage in Stages)
            {
                foreach (var point in stage.Points)
                {
                    this.DrawTunnelPoint(g, pen, point, ellipseWidth, ellipseHeigth);
                }
            }
        }

        /// <summary>
        /// Collects all RightTop and all RightBottom locations in stage order and joins them by
        /// index, one cross edge per right stage. Indexing throws if there are fewer RightBottom
        /// than RightTop points, and extra RightBottom points are not drawn.
        /// </summary>
        public void DrawRightEdges(Graphics g, Pen pen)
        {
            var first = Stages.SelectMany(stage => stage.Points, (stage, p) => new { stage, p })
                         .Where(e => e.p.Type == PointType.RightTop)
                         .Select(e => e.p.Location).ToList();
            var second = Stages.SelectMany(stage => stage.Points, (stage, p) => new { stage, p })
                         .Where(e => e.p.Type == PointType.RightBottom)
                         .Select(e => e.p.Location).ToList();

            var count = first.Count();

            for (int i = 0; i < count; i++)
            {
                g.DrawLine(pen, first[i], second[i]);
            }
        }

        /// <summary>
        /// Same pairing as DrawRightEdges, for the left corners.
        /// </summary>
        public void DrawLeftEdges(Graphics g, Pen pen)
        {
            var first = Stages.SelectMany(stage => stage.Points, (stage, p) => new { stage, p })
                             .Where(e => e.p.Type == PointType.LeftTop)
                             .Select(e => e.p.Location).ToList();
            var second = Stages.SelectMany(stage => stage.Points, (stage, p) => new { stage, p })
                         .Where(e => e.p.Type == PointType.LeftBottom)
                         .Select(e => e.p.Location).ToList();

            var count = first.Count();

            for (int i = 0; i < count; i++)
            {
                g.DrawLine(pen, first[i], second[i]);
            }
        }

        /// <summary>
        /// Pairs the i-th LeftBottom with the i-th RightBottom in stage order. With stages
        /// alternating left and right this gives the bottom edge of each straight segment: for
        /// S0,R1,S1,R2 it draws S0.LB to R1.RB and S1.LB to R2.RB.
        /// </summary>
        public void DrawBottomEdges(Graphics g, Pen pen)
        {
            var first = Stages.SelectMany(stage => stage.Points, (stage, p) => new { stage, p })
                            .Where(e => e.p.Type == PointType.LeftBottom)
                            .Select(e => e.p.Location).ToList();
            var second = Stages.SelectMany(stage => stage.Points, (stage, p) => new { stage, p })
                         .Where(e => e.p.Type == PointType.RightBottom)
                         .Select(e => e.p.Location).ToList();

            var count = first.Count();

            for (int i = 0; i < count; i++)
            {
                g.DrawLine(pen, first[i], second[i]);
            }
        }

        /// <summary>
        /// Same index pairing as DrawBottomEdges, for LeftTop with RightTop, giving the top edge of
        /// each segment.
        /// </summary>
        public void DrawTopEdges(Graphics g, Pen pen)
        {
            var first = Stages.SelectMany(stage => stage.Points, (stage, p) => new { stage, p })
                .Where(e => e.p.Type == PointType.LeftTop)
                .Select(e => e.p.Location).ToList();
            var second = Stages.SelectMany(stage => stage.Points, (stage, p) => new { stage, p })
                         .Where(e => e.p.Type == PointType.RightTop)
                         .Select(e => e.p.Location).ToList();

            var count = first.Count();

            for (int i = 0; i < count; i++)
            {
                g.DrawLine(pen, first[i], second[i]);
            }
        }
    }
}
