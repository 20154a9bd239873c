/*
 * Builds a messages report for one vehicle's terminal over a date range. The public MakeReport
 * override casts the parameters, loads the track and computes analog sensor values. It then passes
 * the points to the private MakeReport, which keeps either every point or only the points that
 * match the chosen filters (reserve power, low satellite count, time breaks), and packs them into
 * a MessagesReportObject. ReportClick handles a click on a report row by marking that position on
 * the map and centring the map there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.GIS;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;

namespace ZalbeNex.Reporting.Builders
{
    public class ObjectReportBuilder : ReportBaseBuilder
    {
        public ObjectReportBuilder()
        {
            Name = Properties.Resources.ObjectReportBuilder_Name;
            Description = Properties.Resources.ObjectReportBuilder_Description;
            ReportName = "ObjectMessages";
        }

        /// <summary>
        /// Compares each point with the one before it and keeps it only when its latitude or
        /// longitude differs, so runs of points at one position collapse.
        /// </summary>
        public List<RoutePoint> FilterDuplicate(List<RoutePoint> points)
        {
            var returns = new List<RoutePoint>();
            for(int i = 1; i < points.Count ; i++)
            {
                if (points[i].Lat != points[i - 1].Lat || points[i].Lon != points[i - 1].Lon)
                {
                    returns.Add(points[i]);
                }
            }
            return returns;
        }
        protected override ReportBaseObject MakeReport(object reportParams)
        {
            // The cast throws if the parameters are not ObjectReportParams.
            var options = (ObjectReportParams) reportParams;
            UpdateProgress(0, Properties.Resources.Reports_LoadingData);
            var terminal = options.Vehicle.Terminal;
            var points = LoadDataTrack(terminal, options.BeginDateTime, options.EndDateTime);
            // An empty track produces no report; this also lets the private MakeReport call
            // points.First() without failing.
            if (points.Count == 0)
                return null;

            UpdateProgress(0, Properties.Resources.Reports_DataProcess);
            // Analog values are computed from the terminal profile's analog sensors before the
            // points are filtered.
            RoutePointHelper.CalculateAnalogValues(points, options.Vehicle.Terminal.Profile.AnalogSensors);
            return MakeReport(terminal, points, options);
        }


        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            //сохраняем сделанные изменения в конфиг
            ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
            // The config is saved with temperature display off before the click is handled, even
            // when the message is null.
            ReportManager.Config.Save();

            if(e.Message!=null)
            {
                string str = e.Message;
                // The message is read as "tab;lat;lon". For example, "2;55.75;37.61" selects
                // report tab 2 and the position 55.75, 37.61. Parsing throws on fewer than three
                // fields or on non-numeric values.
                string[] arr = str.Split(new [] {';'});
                var geoPoint = new GeoPoint(Double.Parse(arr[1]), Double.Parse(arr[2]));
                int numTab = int.Parse(arr[0]);
                var view = GetView(numTab);
                var rep = view.ReportRoute;

                //отрисовывем линию в местоположении нажатой точки
                var point = new RoutePoint() { Lat = (float)geoPoint.Lat, Lon = (float)geoPoint.Lon };

                // The marker is added only if the point lies inside the current map control, but
                // the map is rescaled and centred either way.
                if (GisHelper.CheckPointInMap(ReportManager.GisManager.CurrentMapControl, point.Lat, point.Lon))
                {
                    view.EventPoints.Add(new ReportEventPoint(point, "Сообщение",
                                                              ReportEventPointType.DiscreteSensorEvent, point));
                }
                
                //добиваемся дальнейшей отрисовки линии
                rep.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
                // Zooms to the clicked point, then centres on it, shows the map and redraws it.
                ReportManager.GisManager.CurrentMapControl.ScaleMap(new List<GeoPoint>() { new GeoPoint(geoPoint.Lat, geoPoint.Lon) });
                ReportManager.GisManager.CurrentMapControl.SetGeoCenter(geoPoint.Lat, geoPoint.Lon);
                ReportManager.Host.ShowMap();
                ReportManager.GisManager.CurrentMapControl.Refresh();                
            }
        }

        private ReportBaseObject MakeReport(Terminal terminal, List<RoutePoint> points, ObjectReportParams options)
        {
            var beginDate = options.BeginDateTime;
            var endDate = options.EndDateTime;
            var temp = new List<RoutePoint>();
            var point1 = points.First();
            // The analog input count is taken from the first point and applies to the whole
            // report.
            int ainCount = point1.Ain.Length;
            RoutePoint oldPoint;
            bool linePeak;
            // With ShowAllMessages the whole track is reported and the other filters are ignored.
            if (options.ShowAllMessages)
                temp = points;
            else
            {
                oldPoint = point1;
                // linePeak records whether the previous point was added, so the point before a
                // break is not added twice.
                linePeak = false;
                foreach (RoutePoint point in points)
                {
                    // Cancelling abandons the report and returns null.
                    if (CancellationPending)
                        return null;
                    // A point qualifies when it is on reserve power (PowerState false) or sees
                    // fewer satellites than the threshold, for whichever of those options is set.
                    if ((options.ShowMessagesWithReserve && !point.PowerState) ||
                        (options.ShowMessagesWithSatellites && point.SatelliteCount < options.SatellitesCount))
                    {
                        temp.Add(point);
                        linePeak = true;
                    }
                    else if (options.ShowBreaks && (point.DateTime.Subtract(oldPoint.DateTime) > options.BreakTime))
                    {
                        // At a gap longer than BreakTime, the point before the gap is also added
                        // unless it was already added. Example: with points at 10:00, 10:01 and
                        // 10:30 and a 10-minute BreakTime, the 29-minute gap adds both 10:01 and
                        // 10:30. The first iteration compares point1 with itself, so it never
                        // counts as a break.
                        if (!linePeak)
                            temp.Add(oldPoint);
                        temp.Add(point);
                        linePeak = true;
                    }
                    else
                        linePeak = false;

                    oldPoint = point;
                }
            }
            // TabText pairs the report name with the vehicle's GosNumber, in the form "Name
            // (GosNumber)".
            var returns = new MessagesReportObject
                              {
                                  Name = Name,
                                  BeginDateTime = beginDate,
                                  EndDateTime = endDate,
                                  Messages = temp,
                                  ObjectName = terminal.Vehicle.GosNumber,
                                  TabText = string.Format("{0} ({1})", Name, terminal.Vehicle.GosNumber),
                                  ReportColumns = options.ReportColumns,
                                  AinCount = ainCount,
                              };
            UpdateProgress(100, Properties.Resources.Reports_DataProcess);
            return returns;
        }
    }
}
