/*
 * Builds an engine-work report for one vehicle by loading the terminal track for the requested
 * period, validating it, splitting it into motor periods, and filling general engine info plus a
 * table of tachometer RPM bands with the motor time and fuel use in each band. MakeReport drives
 * the whole flow. It returns null when cancelled, when the motor sensor is missing, or when
 * validation leaves no points, and without a tachometer sensor it returns only the header fields.
 * GetGraphImage and GetBarImage draw on a single ZedGraphControl that MakeReport creates and
 * passes to both, so each clears the shared pane's curves and resets its titles and axes before
 * drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Scout.Common.Libraries.Helpers;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Routes.Validation;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZedGraph;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.Data.Vehicles;
using System.Windows.Forms;

namespace ZalbeNex.Reporting.Builders
{
    public class EngineWorkReportBuilder : ReportBaseBuilder
    {
        public EngineWorkReportBuilder()
        {
            this.Name = Properties.Resources.EngineWorkReportBuilder_Name;
            this.Description = Properties.Resources.EngineWorkReportBuilder_Description;
            this.ReportName = "EngineWork";
        }

        /// <summary>
        /// reportOptions must be an EngineWorkReportParams, because the direct cast throws for any
        /// other type.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportOptions)
        {
            var options = (EngineWorkReportParams) reportOptions;
            var vehicle = options.Vehicle;
            var terminal = options.Vehicle.Terminal;
            var sensors = terminal.Profile.Sensors;
            var analogSensors = terminal.Profile.AnalogSensors;
            // Each sensor lookup is a reference cast, so a null entry stays null. The motor sensor
            // is required, the tachometer sensor gates the whole calculation, and the fuel sensor
            // is optional and only adds fuel figures.
            var fuelCalcSensor = (FuelCalculationSesnor) sensors["FuelCalculationSesnor"];
            var motorSensor = (MotorSensor) sensors["MotorSensor"];
            var tachometerSensor = (TachometerSensor) sensors["TachometerSensor"];

            var reportObject = new EngineWorkReportObject
                                   {
                                       Name = Name,
                                       BeginDateTime = options.BeginDateTime,
                                       EndDateTime = options.EndDateTime,
                                       ObjectName = options.Vehicle.GosNumber,
                                       GeneralInfo = new GeneralInfo(),
                                       FormularItemList = new List<FormularItem>(),
                                       TabText =
                                           String.Format("{0} ({1})", Name, options.Vehicle.GosNumber)
                                   };

            // Without a motor sensor no periods can be built, so no report is produced. A missing
            // tachometer sensor instead falls through and returns the object with header fields
            // only.
            if (motorSensor == null || CancellationPending)
                return null;
            if (tachometerSensor != null)
            {
                var rawTrackData = LoadDataTrack(terminal, options.BeginDateTime, options.EndDateTime);
                if (CancellationPending)
                    return null;
                // Analog values are computed on the raw points here, and later code reads them
                // from AnalogValues by channel index.
                RoutePointHelper.CalculateAnalogValues(rawTrackData, options.Vehicle.Terminal.Profile.AnalogSensors);
                var validator = ValidatorFactory.CreateSensorsValidator();
                rawTrackData = validator.ValidateTrack(rawTrackData);
                // If validation removes every point, the result is null rather than an empty
                // report.
                if (rawTrackData.Count == 0)
                    return null;
                var track = new Route(terminal, options.BeginDateTime, options.EndDateTime, rawTrackData);
                var filterParams = options.Vehicle.Params.FilterOptions;
                track.ProcessDataByDays(filterParams);
                // A zero minimum duration is passed, so no period is dropped for being short.
                var periods = PeriodsExtensions.ProcessPeriods(track.Periods, track.Terminal, motorSensor,
                                                               TimeSpan.FromMinutes(0), ReportManager);
                PeriodsExtensions.CalcStage(periods);
                var stats = SpecialEquipmentStatsBuilder.CalculateStats(periods);
                var points = new List<RoutePoint>();
                // The points of all periods are flattened in order, and tc (and fc when a fuel
                // sensor exists) are built index-aligned with this list, so points[i], tc[i] and
                // fc[i] describe the same sample.
                periods.Select(p => p.Points).ForEach(points.AddRange);
                var tc = points.Select(o => o.AnalogValues[tachometerSensor.AnalogChannel]).ToList();
                var fc = new List<double>();
                if (fuelCalcSensor != null)
                    fc = points.Select(o => o.AnalogValues[fuelCalcSensor.DIN0]).ToList();
                var timeFormatType = MotoHoursFormat;
                var vehicleEngineData = vehicle.Params.EngineData;
                reportObject.GeneralInfo.ObjectName = vehicle.GosNumber;
                reportObject.GeneralInfo.Brand = vehicleEngineData.EngineBrand;
                reportObject.GeneralInfo.SerialNumber = vehicleEngineData.EngineSerialNumber;
                reportObject.GeneralInfo.RegNumber = vehicleEngineData.EngineRegNumber;
                reportObject.GeneralInfo.Year = vehicleEngineData.EngineIssueYear;
                reportObject.GeneralInfo.EngineTimeParams.IdlingTime = TimeFormatter.ToString(stats.IdleHours, timeFormatType);
                reportObject.GeneralInfo.EngineTimeParams.WorkedTime = TimeFormatter.ToString(stats.MotoHours, timeFormatType);
                reportObject.GeneralInfo.EngineTimeParams.LoadingTime = TimeFormatter.ToString(stats.WorkHours, timeFormatType);
                reportObject.GeneralInfo.HasDrt = fuelCalcSensor != null;

                // Intervals is a semicolon-separated list of RPM boundaries, and entries that fail
                // to parse are silently dropped.
                var items = options.Intervals.Split(';');
                var intervals = new List<double>();
                foreach (var item in items)
                {
                    double value;
                    if (double.TryParse(item, out value))
                        intervals.Add(value);
                }
                intervals = intervals.OrderBy(interval => interval).ToList();

                // Sorted boundaries become contiguous bands starting at 0. For example,
                // "1500;800;x" gives [0,800), [800,1500) and [1500,MaxValue). A repeated boundary
                // yields an empty band that no point can match, and an empty string yields the
                // single band [0,MaxValue).
                double begin = 0;
                foreach (double end in intervals)
                {
                    var formularItem = new FormularItem {StartValue = begin, EndValue = end};
                    reportObject.FormularItemList.Add(formularItem);
                    begin = end;
                }
                var formalRestItem = new FormularItem {StartValue = begin, EndValue = Double.MaxValue};
                reportObject.FormularItemList.Add(formalRestItem);
                var motorHours = TimeSpan.FromSeconds(0);
                // The first point's fuel reading goes to the first band whatever its RPM, because
                // the band loop never counts index 0 since it has no previous point.
                if (fuelCalcSensor != null && fuelCalcSensor.K!=0 && fc.Count > 0)
                    reportObject.FormularItemList.First().FuelWaste += fc[0]/fuelCalcSensor.K;
                foreach (var formularItem in reportObject.FormularItemList)
                {
                    // HasDrt ends up true only when a fuel sensor exists and at least one point
                    // fell into this band.
                    formularItem.HasDrt = false;
                    if (CancellationPending)
                        return null;
                    // Each band rescans every point. A point that has a predecessor and whose RPM
                    // lies in [Start,End) adds the time since the previous point, whichever band
                    // that point was in. For example, samples at 10:00:00, 10:00:30 and 10:01:00
                    // with RPM 900, 1200 and 600 give [800,1500) 30 s and [0,800) 30 s, and the
                    // 900 sample adds nothing.
                    RoutePoint lastSpan = null;
                    for (int i = 0; i < points.Count; i++)
                    {
                        var val = points[i];
                        var tcVal = tc[i];
                        if (lastSpan != null && tcVal >= formularItem.StartValue && tcVal < formularItem.EndValue)
                        {
                            formularItem.MotorTime += val.DateTime - lastSpan.DateTime;
                            if (fuelCalcSensor != null)
                            {
                                formularItem.HasDrt = true;
                                if (fuelCalcSensor.K!=0)
                                    formularItem.FuelWaste += fc[i]/fuelCalcSensor.K;
                            }
                        }
                        lastSpan = val;
                    }
                    // Because the bands are contiguous from 0, every counted gap lands in exactly
                    // one band, so this sum is the total used as the percentage denominator.
                    motorHours += formularItem.MotorTime;
                }
                foreach (var f in reportObject.FormularItemList)
                {
                    reportObject.GeneralInfo.TotalFuelWaste += f.FuelWaste;
                }
                foreach (var f in reportObject.FormularItemList)
                {
                    // Zero totals give 0% instead of dividing by zero. For example, a band with 30
                    // s out of 60 s gets a MotorTimePers of 50.
                    f.FuelWastePers = reportObject.GeneralInfo.TotalFuelWaste > 0
                                          ? (f.FuelWaste*100/reportObject.GeneralInfo.TotalFuelWaste)
                                          : 0;
                    f.MotorTimePers = motorHours.TotalSeconds > 0
                                          ? f.MotorTime.TotalSeconds * 100 / motorHours.TotalSeconds
                                          : 0;
                }
                if (CancellationPending)
                    return null;
                var gosNumber = options.Vehicle.GosNumber;
                // One control is reused, so the bar chart is drawn after the line chart on the
                // same pane.
                var graph = new ZedGraphControl();
                if (options.BuildGraph)
                    reportObject.Image = GetGraphImage(graph, rawTrackData, gosNumber, tachometerSensor.AnalogChannel);
                // Bars are drawn only with a fuel sensor, since the chart pairs each band's
                // motor-time share with its fuel share.
                if (options.BuildBars && fuelCalcSensor!=null)
                    reportObject.Bars = GetBarImage(reportObject, graph, gosNumber);
            }
            return reportObject;
        }

        /// <summary>
        /// Each point's value on the given analog channel is plotted against its time as an OLE
        /// Automation date. The pane is styled first, then AxisChange is called again after the
        /// curve is added so the scale fits the data, and RestoreScale precedes rendering at
        /// 700x300.
        /// </summary>
        private Image GetGraphImage(ZedGraphControl graph, List<RoutePoint> points, string gosNumber, int analogChannel)
        {
            double x, y;
            GraphPane myPane = graph.GraphPane;
            graph.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            myPane.Title.Text = String.Format("Объект {0}", gosNumber);
            myPane.XAxis.Title.Text = "Дата/Время";
            myPane.YAxis.Title.Text = "Обороты (об/мин)";
            myPane.IsFontsScaled = false;
            myPane.XAxis.Type = AxisType.Date;
            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.YAxis.MajorGrid.IsVisible = true;
            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45.0F);
            graph.AxisChange();
            graph.Size = new Size(700, 300);
            myPane.XAxis.Type = AxisType.Date;
            var list = new PointPairList();
            points.ForEach(point =>
                               {
                                   var val = point.AnalogValues[analogChannel];
                                   x = point.DateTime.ToOADate();
                                   y = val;
                                   list.Add(x, y);
                               });
            var color = Color.Red;
            // Clearing the curves prevents earlier curves on the shared pane from being drawn into
            // this image.
            myPane.CurveList.Clear();
            var curve = myPane.AddCurve("", list, color, SymbolType.None);
            curve.Line.Width = 2.0F;
            graph.AxisChange();
            graph.RestoreScale(graph.GraphPane);
            return graph.GetImage();
        }

        /// <summary>
        /// Draws one red motor-time bar and one green fuel bar per RPM band, using the percentages
        /// computed in MakeReport.
        /// </summary>
        private Image GetBarImage(EngineWorkReportObject reportObject, ZedGraphControl graph, string gosNumber)
        {
            GraphPane myPane = graph.GraphPane;
            // The pane still holds the line-chart curve and date axis, so the curves are cleared
            // and the axis type is switched to Text below.
            myPane.CurveList.Clear();
            graph.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            myPane.Title.Text = String.Format("Объект {0}", gosNumber);
            myPane.YAxis.Title.Text = "Расход топлива / Моточасы (%)";
            myPane.XAxis.Title.Text = "Обороты (об/мин)";
            myPane.IsFontsScaled = false;
            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.YAxis.MajorGrid.IsVisible = true;
            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45.0F);
            graph.AxisChange();
            graph.Size = new Size(700, 300);
            // With a Text axis and null X values, the bars are placed at ordinal positions
            // matching the TextLabels order, one slot per band.
            myPane.XAxis.Type = AxisType.Text;

            var grposition = new List<string>();
            var prs = new List<double>();
            var motoresurs = new List<double>();

            foreach (var item in reportObject.FormularItemList)
            {
                // Labels read "start-end", and the open-ended last band shows no end. For example,
                // [1500,MaxValue) appears as "1500-".
                grposition.Add(String.Format("{0}-{1}", item.StartValue,
                                             (item.EndValue != Double.MaxValue ? item.EndValue.ToString() : String.Empty)));
                prs.Add(item.FuelWastePers);
                motoresurs.Add(item.MotorTimePers);
            }
            
            myPane.XAxis.MajorTic.IsBetweenLabels = true;
            myPane.XAxis.Scale.TextLabels = grposition.ToArray();
            var motorBarItem = myPane.AddBar("Моточасы", null, motoresurs.ToArray(), Color.Red);
            motorBarItem.Bar.Fill = new Fill(Color.Red, Color.White, Color.Red);
            var fColor = Color.Green;
            var fuelBar = myPane.AddBar("Расход топлива", null, prs.ToArray(), fColor);
            fuelBar.Bar.Fill = new Fill(fColor, Color.White, fColor);

            // Value labels are written above the bars with one decimal place.
            BarItem.CreateBarLabels(myPane, false, "f1");
            myPane.Fill = new Fill(Color.FromArgb(250, 250, 255));
            graph.AxisChange();
            graph.RestoreScale(graph.GraphPane);
            return graph.GetImage();
        }
    }
}
