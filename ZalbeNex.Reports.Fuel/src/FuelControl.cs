using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using NLog;
using Scout.Common.Libraries.Helpers;
using Scout.Common.Libraries.MicrosoftUnity;
using Scout.Interfaces;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Reports;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reports.Fuel
{
    public class FuelControl
    {
        /// <summary>
        /// Periods set by StartCalculate from runs of the threshold clipping; they stay null until
        /// a calculation gets past its early return for series without Zag2 windows.
        /// </summary>
        public List<OzkPeriod> OzkPeriods { get; set; }
        /// <summary>
        /// Vehicle given to the parameterised constructor; it is read there to reach the terminal's
        /// analog sensors.
        /// </summary>
        private readonly Vehicle _vehicle;

        /// <summary>
        /// Profile of the vehicle's terminal; StartCalculate looks up calibration ranges in it, so
        /// that method needs an instance made by the parameterised constructor.
        /// </summary>
        private readonly DeviceProfile _profile;
        /// <summary>
        /// Loading margin in minutes on each side of [Begin, End]; the constructor defaults it to
        /// 540 and GetResampledpoints to 90.
        /// </summary>
        private int minutes;
        /// <summary>
        /// Window width in seconds, copied from the options near the end of StartCalculate; it
        /// stays 0 until then.
        /// </summary>
        public int AppertureFilter { get; private set; }

        /// <summary>
        /// Summed readings with their dates; StartCalculate fills it with one entry per raw sample,
        /// and in Staff mode replaces it with one entry per Zag2 window.
        /// </summary>
        public FuelValueDate[] FuelValues { get; private set; }

        /// <summary>
        /// Samples that passed FilterEmptyFuelValues, in load order; Dt, the per-channel arrays and
        /// the engine flags are all built with its length and index, so nothing may reorder it
        /// between loading and calculating.
        /// </summary>
        public List<RoutePoint> Points { get; set; }

        /// <summary>
        /// Positions in Formulars of the windows with Zag2 set; entry i of AvgFuelZag1 and of Xd1
        /// belongs to window Zag2OnIndexes[i].
        /// </summary>
        public List<int> Zag2OnIndexes { get; set; }

        /// <summary>
        /// Start of the reporting range; loading starts `minutes` earlier and ExcludeRedundantData
        /// cuts results back to it.
        /// </summary>
        public DateTime Begin;

        /// <summary>
        /// End of the reporting range; loading continues `minutes` past it for the same reason.
        /// </summary>
        public DateTime End;

        /// <summary>
        /// One entry per Zag2 window in window order, holding the window's centre time and averaged
        /// reading; event volumes, the time graph and the mileage graph read it.
        /// </summary>
        public List<AvgFuelZag1> AvgFuelZag1 { get; set; }

        public double[] Stage { get; set; }

        /// <summary>
        /// Allocated by StartCalculate with the same length as Xd.
        /// </summary>
        public double[] AvgFuelStage { get; set; }

        /// <summary>
        /// Initial StopSelection text of every OzkFormular, before the stop check in
        /// CreateOzkFormulars.
        /// </summary>
        private const string StopSelection = "да";

        /// <summary>
        /// Options in effect; each entry point replaces it, and StartCalculate writes FuelPorogUp
        /// and FuelPorogDown into it, so those two values are computed, not taken from the caller.
        /// </summary>
        public ReportFuelSensorOptions ReportFuelParams { get; set; }

        /// <summary>
        /// Set by the constructor when the fuel digital sensor or the power-state signal is in use;
        /// the engine flag then comes from the logged flags instead of the reading range, and off
        /// samples repeat the previous reading.
        /// </summary>
        private bool UseEngineBit { get; set; }

        /// <summary>
        /// Sum of the calibration maxima of the enabled channels, used as the top of the accepted
        /// reading range and as the base of the percentage thresholds; the constructor sets it to
        /// 0.
        /// </summary>
        public double AnalogMaxSum { get; private set; }
        /// <summary>
        /// Runs with non-zero level from Ozk3; index i here matches Avozk, FlagR and ViasFormulars.
        /// </summary>
        private List<Pozk> Pozk { get; set; }
        /// <summary>
        /// Events built from Pozk by ParamZapravki, possibly replaced by FillingVolumeRefiner's
        /// result; entries outside the range are flagged, not removed.
        /// </summary>
        public List<Avozk> Avozk { get; set; }
        /// <summary>
        /// Per run, 1 when SelectOzk accepted it and 0 otherwise; CreateOzkFormulars takes it as
        /// the starting selection.
        /// </summary>
        public double[] FlagR { get; set; }
        /// <summary>
        /// Sample times of Points, rebuilt by each calculation.
        /// </summary>
        public DateTime[] Dt { get; set; }
        /// <summary>
        /// Windows from Oversampling, consecutive in time, gap windows included.
        /// </summary>
        public List<Formular> Formulars { get; set; }
        /// <summary>
        /// Centre time of each window in Formulars, one per window.
        /// </summary>
        public DateTime[] Xd { get; set; }
        /// <summary>
        /// Centre times of the Zag2 windows only, one per AvgFuelZag1 entry; Process sets it to
        /// null when it finishes.
        /// </summary>
        public DateTime[] Xd1 { get; set; }
        /// <summary>
        /// Averaged reading of every window, Zag2 or not, indexed like Formulars and Xd.
        /// </summary>
        public double[] AvgFuel { get; set; }

        public List<string> ReportOzk { get; set; }
        /// <summary>
        /// Graph panes in the order the draw methods add them; only the parameterised constructor
        /// creates the list.
        /// </summary>
        public List<Pane> Panes { get; set; }
        /// <summary>
        /// Sample times after the round trip through seconds; ParamZapravki takes Time2[0] as its
        /// time origin, and Process sets it to null at the end.
        /// </summary>
        public DateTime[] Time2 { get; set; }

        /// <summary>
        /// One report row per Avozk, built by CreateOzkFormulars and trimmed to [Begin, End] by
        /// ExcludeRedundantData.
        /// </summary>
        public List<OzkFormular> OzkFormulars { get; set; }

        /// <summary>
        /// Speed-interval record per run from ViasCreateV2, index-aligned with Pozk.
        /// </summary>
        public List<ViasFormular> ViasFormulars { get; set; }

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Leaves Points, Panes, the profile and the options unset; members that read them need
        /// them assigned first.
        /// </summary>
        public FuelControl() { }
        
        /// <summary>
        /// Loads and filters the samples at once; the calculation itself runs later in Process.
        /// With needToCalibrate, only channel calibrationAin is checked against its own smallest
        /// calibration input.
        /// </summary>
        public FuelControl(DateTime begin, DateTime end, ReportFuelOptions fuelParams, Vehicle vehicle,
            bool needToCalibrate = false, int calibrationAin = 0, int minutes = 540)
        {
            // Converted first, because the aperture check below and FilterEmptyFuelValues both
            // work on ReportFuelSensorOptions.
            var reportFuelSensorOptions = ConvertToReportFuelSensorOptions(fuelParams);

            // Stored before GetValidPoints, which widens Begin and End by this margin.
            this.minutes = minutes;
            Begin = begin;
            End = end;

            // Created here so the draw methods have a list to add panes to.
            Panes = new List<Pane>();

            // An aperture under 10 seconds is treated as unset and replaced by 180 seconds, so
            // every resampling window is at least 10 seconds wide. The same rule is repeated in
            // GetAnalogMax and GetResampledpoints.
            if (reportFuelSensorOptions.AppertureFilter < 10)
            {
                reportFuelSensorOptions.AppertureFilter = 180;
            }

            // Must be set before FilterEmptyFuelValues runs, since that method reads AinCollection
            // from it.
            ReportFuelParams = reportFuelSensorOptions;
            // Starts empty; FilterEmptyFuelValues appends the accepted samples.
            Points = new List<RoutePoint>();
            _profile = vehicle.Terminal.Profile;
            _vehicle = vehicle;
            // Points are loaded with a margin of `minutes` before Begin and after End. Filters and
            // windows near the edges then see real neighbours. ExcludeRedundantData trims the
            // margin off afterwards.
            var points = GetValidPoints(vehicle);
            // GetValidPoints returns null when nothing was loaded; Points then stays empty and
            // Process returns without work.
            if (points != null)
            {
                // The profile's sensor collection supplies the calibration minima for the check.
                FilterEmptyFuelValues(points, _vehicle.Terminal.Profile.AnalogSensors, needToCalibrate, calibrationAin);
            }

            // Set after filtering, so it does not affect the filter; it does affect the channel
            // arrays and the engine flags built in StartCalculate.
            UseEngineBit = fuelParams.UseFuelDigitalSensor || fuelParams.UsePowerStateSignal;

            // Starts at 0 so the sum built in StartCalculate covers only this instance's channels.
            AnalogMaxSum = 0;
        }

        /// <summary>
        /// Avozk, Pozk, FlagR and ViasFormulars must be index-aligned and at least as long as
        /// Avozk. Each entry produces one formular.
        /// </summary>
        private void CreateOzkFormulars()
        {
            // A new list on each call, so formulars from a previous calculation are dropped.
            OzkFormulars = new List<OzkFormular>();
            // Avozk.Count bounds the loop; Pozk, FlagR and ViasFormulars are read at the same
            // index and must be at least that long.
            for (var i = 0; i < Avozk.Count; i++)
            {
                var avozk = Avozk[i];
                var pozk = Pozk[i];
                // Figures of the run come from Pozk, figures of the event from Avozk, the check
                // flags from Pozk.Flag, and the segmentation grades from Pozk.FlagsKlp2 turned
                // into letters by GetKlipFlag.
                var formular = new OzkFormular
                {
                    Aozk = avozk.Name,
                    F = Pozk[i].FlagR == 1 ? 1 : 0,
                    Totn = (int)avozk.T,
                    DateTime = avozk.Dt,
                    Vt = avozk.Vtopliva,
                    DeltaVt = avozk.Max,
                    Itn = (int)avozk.Index1Otn,
                    Itk = (int)avozk.Index1Abs,
                    Sozk = pozk.S,
                    Fozk = (int)pozk.Flag[0],
                    LsrotnAn = pozk.LsrotnAn,
                    FLsrotnAn = (int)pozk.Flag[2],
                    Lsrotn = pozk.Lsrotn,
                    FLsrotn = (int)pozk.Flag[1],
                    PrPrh = pozk.PrPrh,
                    FPrPrh = (int)pozk.Flag[3],
                    PrL = pozk.PrL,
                    FprL = (int)pozk.Flag[4],
                    Nh05 = pozk.Count05,
                    FNh05 = (int)pozk.Flag[5],
                    LslPseg1NormRkr = pozk.LslPseg1NormRkr,
                    FLslPseg1NormRkr = GetKlipFlag(pozk.FlagsKlp2[0]),
                    LslPseg2NormRkr = pozk.LslPseg2NormRkr,
                    FLslPseg2NormRkr = GetKlipFlag(pozk.FlagsKlp2[1]),
                    LslPseg3NormRkr = pozk.LslPseg3NormRkr,
                    FLslPseg3NormRkr = GetKlipFlag(pozk.FlagsKlp2[2]),
                    LslPseg4NormRkr = pozk.LslPseg4NormRkr,
                    FLslPseg4NormRkr = GetKlipFlag(pozk.FlagsKlp2[3]),
                    FprL2 = GetKlipFlag(pozk.FlagsKlp2[4]),
                    StopSelection = StopSelection
                };

                var type = avozk.EnumType;
                // Starts from SelectOzk's verdict; the stop check below can only turn it off.
                var isSelected = FlagR[i] > 0;
                if (type == AvozkType.Filling || type == AvozkType.Draining)
                {
                    // Filling or draining without a stop of at least StopTimeLimit is marked
                    // "нет". It is deselected when the matching IgnoreAtMove option is on.
                    var stopIntervals = ViasFormulars[i].ViasIntervals.Where(o => o.TimeSpan >= TimeSpan.FromSeconds(ReportFuelParams.StopTimeLimit) && o.IsStopInterval);
                    // The intervals are read before ExcludeRedundantData trims ViasFormulars, so
                    // stops outside [Begin, End] still count here.
                    if (stopIntervals.Count() == 0)
                    {
                        formular.StopSelection = "нет";
                        if (type == AvozkType.Filling && ReportFuelParams.IgnoreFillingsAtMove)
                        {
                            isSelected = false;
                        }
                        if (type == AvozkType.Draining && ReportFuelParams.IgnoreDrainingsAtMove)
                        {
                            isSelected = false;
                        }
                    }
                }
                // Events of any other type keep SelectOzk's verdict and the default StopSelection.
                formular.IsSelected = isSelected;
                OzkFormulars.Add(formular);
            }
        }

        /// <summary>
        /// Mileage accumulates across all move periods and is never reset. startIndex resumes the
        /// fuel scan where the previous period stopped.
        /// </summary>
        private void DrawFuelFromStage(Route route)
        {
            // Running mileage; each plotted point takes the total reached at that point.
            double stage = 0;
            // Bound for the scan of AvgFuelZag1, which Process has already trimmed to the range.
            var count = AvgFuelZag1.Count;
            var periodFuel = new List<IFuelInfo>();
            var stages = new List<double>();
            var values = new List<double>();
            // Scan position in AvgFuelZag1; it only moves forward, which relies on the periods and
            // the windows both being in time order.
            var startIndex = 0;
            foreach (RoutePeriodBase period in route.Periods)
            {
                // Only non-empty move periods count; stops and breaks add neither mileage nor
                // points.
                if (period.PeriodType != RoutePeriodType.Move || period.Points.Count == 0)
                {
                    continue;
                }
                var begin = period.Points[0].DateTime;
                var end = period.Points.Last().DateTime;
                var found = false;
                // Collects the windows dated inside the period; the scan stops at the first window
                // outside after a match, and startIndex is left there for the next period.
                for (var i = startIndex; i < count; i++)
                {
                    if (AvgFuelZag1[i].Date >= begin && AvgFuelZag1[i].Date <= end)
                    {
                        periodFuel.Add(AvgFuelZag1[i]);
                        found = true;
                        continue;
                    }
                    // With no match in this period the scan runs to the end of the list and
                    // startIndex does not move.
                    if (found)
                    {
                        startIndex = i;
                        break;
                    }
                }

                var pointsCount = period.Points.Count;
                // Repeats are removed before windows are matched to segments.
                periodFuel = periodFuel.Distinct().ToList();
                // A period with a single fuel value gets one point at its final mileage.
                if (periodFuel.Count == 1)
                {
                    // The whole period's mileage is added before its single point is recorded, so
                    // that point sits at the period's end.
                    for (var j = 0; j < pointsCount - 1; j++)
                    {
                        stage += GisHelper.CalcStage(period.Points[j], period.Points[j + 1]);
                    }
                    stages.Add(stage);
                    values.Add(periodFuel[0].Value);
                }
                else
                {
                    // Each window gets the mileage at the end of the segment whose two point times
                    // enclose it; a window exactly on a shared point time is added for both
                    // neighbouring segments.
                    for (var j = 0; j < pointsCount - 1; j++)
                    {
                        var next = j + 1;
                        // Mileage grows segment by segment even when no window falls inside, so a
                        // period without windows still adds its length to later points.
                        stage += GisHelper.CalcStage(period.Points[j], period.Points[next]);
                        foreach (var fuelInfo in periodFuel)
                        {
                            if (fuelInfo.Date >= period.Points[j].DateTime && fuelInfo.Date <= period.Points[next].DateTime)
                            {
                                values.Add(fuelInfo.Value);
                                stages.Add(stage);
                            }
                        }
                    }
                }
                // Cleared so the next period starts with only its own windows.
                periodFuel.Clear();
            }

            // Mileage in km on a numeric X axis, averaged readings on Y.
            AddSubPlot(FuelGraphStageName, stages.ToArray(), values.ToArray(), Color.DarkRed, "Пробег, км", "Топливо, л", XAxisType.Double);
        }

        /// <summary>
        /// Stop points are pinned to the stop's coordinates. Each point of a break period adds a
        /// copy of the last point of the previous period.
        /// </summary>
        private void DrawSpeedGraph(Route route)
        {
            var speeds = new List<double>();
            var dates = new List<DateTime>();
            var points = new List<RoutePoint>();
            var periods = route.Periods;
            // Each point of a period adds one plotted point, except in a break period, whose
            // points add copies of the previous period's last point.
            for (var i = 0; i < periods.Count; i++)
            {
                foreach (RoutePoint point in periods[i].Points)
                {
                    if (periods[i] is RouteStopPeriod)
                    {
                        var stopPeriod = (RouteStopPeriod)periods[i];
                        // Cloned so the stop's coordinates are not written into the route's own
                        // point.
                        var clone = (RoutePoint)point.Clone();
                        clone.Lat = (float)stopPeriod.Lat;
                        clone.Lon = (float)stopPeriod.Lon;
                        points.Add(clone);
                    }
                    else if (periods[i] is RouteBreakPeriod && i > 0)
                    {
                        // An empty previous period adds nothing either.
                        if (periods[i - 1].Points.Count != 0)
                        {
                            // The copy carries the previous period's last time and speed, so the
                            // graph repeats that value once per break point.
                            points.Add((RoutePoint)periods[i - 1].Points.Last().Clone());
                        }
                    }
                    else
                    {
                        points.Add(point);
                    }
                }
            }

            // Speed and time come from the same list, so the two arrays stay aligned.
            speeds.AddRange(points.Select(p => p.Speed));
            dates.AddRange(points.Select(p => p.DateTime));
            // Time on the X axis, speed in km/h on Y.
            AddSubPlot(FuelGraphSpeedName, dates.ToArray(), speeds.ToArray(), Color.RoyalBlue, "Дата/время", "Скорость, км/ч", XAxisType.DateTime);
        }

        /// <summary>
        /// Tank options are copied field by field, taking the Filling thresholds. Any other type is
        /// cast, which throws InvalidCastException if it is not a ReportFuelSensorOptions.
        /// </summary>
        private ReportFuelSensorOptions ConvertToReportFuelSensorOptions(ReportFuelOptions fuelParams)
        {
            ReportFuelSensorOptions result;
            // Tank options get a new object, so later writes to the result, such as the aperture
            // rule and the computed thresholds, do not reach the caller's tank options. Fields
            // absent from the initializer keep ReportFuelSensorOptions' defaults.
            if (fuelParams is ReportTankFuelOptions)
            {
                var fuelParamsExt = (fuelParams as ReportTankFuelOptions);
                result = new ReportFuelSensorOptions
                {
                    AinCollection = fuelParams.AinCollection,
                    AinSumm = fuelParams.AinSumm,
                    AppertureFilter = fuelParamsExt.FillingAppertureFilter,
                    AppertureKr = fuelParamsExt.FillingAppertureKr,
                    BuildDetailedWorkModesReport = fuelParams.BuildDetailedWorkModesReport,
                    BuildExtraGraphs = fuelParams.BuildExtraGraphs,
                    CalculateMoveAverageSpent = fuelParams.CalculateMoveAverageSpent,
                    DetectDetailedFuelSpent = fuelParams.DetectDetailedFuelSpent,
                    DoNotUseDigitalSensor = fuelParams.DoNotUseDigitalSensor,
                    EngineFilterSeconds = fuelParamsExt.EngineFilterSeconds,
                    FillingRefineIntervalBegin = fuelParamsExt.FillingRefineIntervalBegin,
                    FillingRefineIntervalEnd = fuelParamsExt.FillingRefineIntervalEnd,
                    FillingVolumeDetermine = fuelParamsExt.FillingVolumeDetermine,
                    FuelAnalogInputIndex = fuelParams.FuelAnalogInputIndex,
                    FuelDigitalSensorIndex = fuelParams.FuelDigitalSensorIndex,
                    FuelDigitalSensorInverse = fuelParams.FuelDigitalSensorInverse,
                    FuelPorogDown = fuelParamsExt.FuelPorogDown,
                    FuelPorogUp = fuelParamsExt.FuelPorogUp,
                    IgnoreDrainingsAtMove = fuelParamsExt.IgnoreDrainingsAtMove,
                    IgnoreFillingsAtMove = fuelParamsExt.IgnoreFillingsAtMove,
                    IncludeAdditionalExtraOzkFormulars = fuelParams.IncludeAdditionalExtraOzkFormulars,
                    IncludeExtraOzkFormulars = fuelParams.IncludeExtraOzkFormulars,
                    LapMf = fuelParamsExt.LapMf,
                    LozkMax = fuelParamsExt.LozkMax,
                    LozkMin = fuelParamsExt.LozkMin,
                    LsOtnPorogOzk = fuelParamsExt.LsOtnPorogOzk,
                    MinFuelDown = fuelParams.MinFuelDown,
                    MinFuelUp = fuelParams.MinFuelUp,
                    PorogDown = fuelParamsExt.PorogDown,
                    PorogLslPseg1NormRkr = fuelParams.PorogLslPseg1NormRkr,
                    PorogLslPseg2NormRkr = fuelParams.PorogLslPseg2NormRkr,
                    PorogLslPseg3NormRkrMax = fuelParams.PorogLslPseg3NormRkrMax,
                    PorogLslPseg3NormRkrMin = fuelParams.PorogLslPseg3NormRkrMin,
                    PorogLslPseg4NormRkrMax = fuelParams.PorogLslPseg4NormRkrMax,
                    PorogLslPseg4NormRkrMin = fuelParams.PorogLslPseg4NormRkrMin,
                    PorogLslPsegH05NormRkrMax = fuelParams.PorogLslPsegH05NormRkrMax,
                    PorogLslPsegH05NormRkrMin = fuelParams.PorogLslPsegH05NormRkrMin,
                    PorogUp = fuelParamsExt.PorogUp,
                    PrHPorog = fuelParamsExt.PrHPorog,
                    PrLPorog = fuelParamsExt.PrLPorog,
                    SpeedLimit = fuelParamsExt.SpeedLimit,
                    SPorogDrain = fuelParamsExt.SPorogDraining,
                    SPorog = fuelParamsExt.SPorogFilling,
                    StopTimeLimit = fuelParamsExt.StopTimeLimit,
                    UseDigitalSensors = fuelParams.UseDigitalSensors,
                    UseFuelDigitalSensor = fuelParams.UseFuelDigitalSensor,
                    UsePowerStateSignal = fuelParams.UsePowerStateSignal
                };
            }
            else
            {
                // Here the caller's own object is returned, so the aperture rule and the threshold
                // writes in StartCalculate do reach it.
                result = (ReportFuelSensorOptions) fuelParams;
            }
            return result;
        }

        private List<RoutePoint> GetValidPoints(Vehicle vehicle)
        {
            var points = new List<RoutePoint>();
            // Load window is [Begin - minutes, End + minutes]; for example a 08:00 to 18:00 range
            // with 90 minutes loads 06:30 to 19:30.
            var tempBegin = Begin.AddMinutes(-minutes);
            var tempEnd = End.AddMinutes(minutes);
            // The configuration and the current-date controller are resolved from the container on
            // every call.
            var config = IoC.Container.Resolve<ZalbeNex.Data.Interfaces.IConfig>();
            var currentDateController = IoC.Container.Resolve<ZalbeNex.Data.Interfaces.IPluginHost>().CurrentDateController;
            // Loading happens inside the delegate given to vehicle.Do; if the delegate is not
            // invoked, points stays the empty list created above and null is returned.
            vehicle.Do(v => { points = ZalbeNex.Data.Demo.Utils.DemoHelpService.LoadDataTrack(v.Terminal, config.IsDemo, tempBegin, tempEnd, currentDateController); });
            if (points.Count == 0)
            {
                return null;
            }
            // PreparePoints gets the loaded list and the vehicle; its result is what the caller
            // filters.
            return FuelControlHelper.PreparePoints(points, vehicle);
        }

        /// <summary>
        /// Keeps a point if any enabled channel reads at or above the smallest calibration input.
        /// Without calibration points the limit is 0.
        /// </summary>
        private void FilterEmptyFuelValues(List<RoutePoint> setPoints, AnalogSensorCollection analogSensorCollection, bool needToCalibrate, int calibrationAin)
        {
            var mins = new List<double>();
            // Calibration mode looks only at the chosen channel's smallest calibration input.
            if (needToCalibrate)
            {
                mins.Add(analogSensorCollection[calibrationAin].CalibrationPoints.Min(item => item.InputValue));
            }
            else
            {

                // Otherwise each enabled channel that has calibration points contributes its
                // smallest calibration input; enabled channels without points contribute nothing.
                for (int j = 0; j < ReportFuelParams.AinCollection.Count; j++)
                {
                    if (ReportFuelParams.AinCollection[j].Ain)
                    {
                        var analogSensorCalibrations = analogSensorCollection[ReportFuelParams.AinCollection[j].AinChannel].CalibrationPoints;
                        if (analogSensorCalibrations.Any())
                        {
                            mins.Add(analogSensorCalibrations.Min(item => item.InputValue));
                        }
                    }
                }

            }
            // One common limit, the smallest of those minima, applies to every channel; for
            // example minima 12 and 30 give 12.
            var min = mins.Count() > 0 ? mins.Min() : 0;

            var len = setPoints.Count();
            // Calibration mode keeps a sample when the chosen channel reaches the limit.
            if (needToCalibrate)
            {
                for (int i = 0; i < len; i++)
                {
                    if (setPoints[i].Ain[calibrationAin] >= min)
                    {
                        // Samples are appended in input order, so Points keeps the order of the
                        // loaded track.
                        Points.Add(setPoints[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < len; i++)
                {
                    // A sample is kept when at least one enabled channel reaches the limit; break
                    // stops it being added twice.
                    for (int j = 0; j < ReportFuelParams.AinCollection.Count; j++)
                    {
                        if (ReportFuelParams.AinCollection[j].Ain && setPoints[i].Ain[ReportFuelParams.AinCollection[j].AinChannel] >= min)
                        {
                            Points.Add(setPoints[i]);
                            break;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Sums the calibration maxima of the enabled channels onto AnalogMaxSum without resetting
        /// it first.
        /// </summary>
        public double GetAnalogMax(Vehicle vehicle, ReportFuelOptions fuelParams)
        {
            // Options are converted and stored here too, so the ones given to this call stay in
            // effect afterwards.
            var reportFuelSensorOptions = ConvertToReportFuelSensorOptions(fuelParams);

            if (reportFuelSensorOptions.AppertureFilter < 10)
            {
                reportFuelSensorOptions.AppertureFilter = 180;
            }

            ReportFuelParams = reportFuelSensorOptions;

            var analogSensors = new List<AnalogSensor>();
            // One sensor per AinCollection entry, enabled or not, looked up by its channel number.
            for (int i = 0; i < ReportFuelParams.AinCollection.Count; i++)
            {
                analogSensors.Add(vehicle.Terminal.Profile.AnalogSensors[ReportFuelParams.AinCollection[i].AinChannel]);
            }

            // Indexed by position in AinCollection, not by channel number, with 16 slots.
            var analogMax = new double[16];
            for (int i = 0; i < ReportFuelParams.AinCollection.Count; i++)
            {
                if (ReportFuelParams.AinCollection[i].Ain)
                {
                    // The sensor's CalibrationPoints.Max stands for the channel's full reading.
                    analogMax[i] = analogSensors[i].CalibrationPoints.Max;
                }
            }

            // Only enabled entries are summed; for example maxima 400 and 250 on two enabled
            // entries add 650.
            for (int i = 0; i < ReportFuelParams.AinCollection.Count; i++)
            {
                if (ReportFuelParams.AinCollection[i].Ain)
                {
                    AnalogMaxSum += analogMax[i];
                }
            }

            return AnalogMaxSum;
        }

        /// <summary>
        /// Loads points and returns ignition-on windows with their averaged fuel. An empty list is
        /// returned when the loaded range holds no points.
        /// </summary>
        public List<AvgFuelZag1> GetResampledpoints(DateTime buildBegin, DateTime buildEnd, Vehicle vehicle,
            ReportFuelOptions fuelParams, bool needToCalibrate = false, int calibrationAin = 0, int minutes = 90)
        {
            // Range and margin are set before loading, since GetValidPoints reads them.
            Begin = buildBegin;
            End = buildEnd;
            this.minutes = minutes;

            // GetAnalogMax already adds to AnalogMaxSum and returns it, so this assignment stores
            // that same value: the old sum plus this call's maxima.
            AnalogMaxSum = GetAnalogMax(vehicle, fuelParams);

            // Converted once more into the object used from here on; for tank options that is a
            // new object.
            var reportFuelSensorOptions = ConvertToReportFuelSensorOptions(fuelParams);
            if (reportFuelSensorOptions.AppertureFilter < 10)
            {
                reportFuelSensorOptions.AppertureFilter = 180;
            }
            ReportFuelParams = reportFuelSensorOptions;

            // Fresh collections, so samples and windows of an earlier run are not mixed in.
            Points = new List<RoutePoint>();
            AvgFuelZag1 = new List<AvgFuelZag1>();
            var points = GetValidPoints(vehicle);
            if (points != null)
            {
                FilterEmptyFuelValues(points, vehicle.Terminal.Profile.AnalogSensors, needToCalibrate,
                    calibrationAin);
            }
            // No sample passed: an empty list is returned, and Dt, Formulars, Xd and Xd1 keep what
            // an earlier run left.
            if (Points.Count == 0)
            {
                return AvgFuelZag1;
            }
            // Built only to feed TimeToDouble; it is rebuilt below together with the channel
            // arrays.
            Dt = new DateTime[Points.Count];
            for (int i = 0; i < Points.Count; i++)
            {
                Dt[i] = Points[i].DateTime;
            }

            // Times go to seconds and back; `time` is what the windows are cut on.
            var fuelTime = TimeToDouble(Dt);
            var time2 = fuelTime;

            var t = new double[time2.Length];
            var time = new DateTime[time2.Length];
            for (var i = 0; i < t.Length; i++)
            {
                t[i] = i;
                time[i] = new DateTime(TimeSpan.FromSeconds(time2[i]).Ticks);
            }

            // One array per AinCollection entry; disabled entries stay all zeros and so add
            // nothing to the sum.
            var analogValues = new List<double[]>();
            for (var index = 0; index < ReportFuelParams.AinCollection.Count; index++)
            {
                analogValues.Add(new double[Points.Count]);
            }

            Dt = new DateTime[Points.Count];
            for (var i = 0; i < ReportFuelParams.AinCollection.Count; i++)
            {
                if (ReportFuelParams.AinCollection[i].Ain)
                {
                    // With the engine bit in use, an off first sample starts the series at 0.
                    analogValues[i][0] = UseEngineBit && !Points[0].EngineFlag ? 0 : Points[0].AnalogValues[ReportFuelParams.AinCollection[i].AinChannel];
                }
            }
            Dt[0] = Points[0].DateTime;

            for (var i = 1; i < Points.Count; i++)
            {
                for (var j = 0; j < ReportFuelParams.AinCollection.Count; j++)
                {
                    if (ReportFuelParams.AinCollection[j].Ain)
                    {
                        // An off sample repeats the previous value, so the series holds its level
                        // while the engine is off.
                        analogValues[j][i] = UseEngineBit && !Points[i].EngineFlag ? analogValues[j][i - 1] : Points[i].AnalogValues[ReportFuelParams.AinCollection[j].AinChannel];
                    }
                }
                Dt[i] = Points[i].DateTime;
            }

            // Sum over all entries per sample; for example 120 and 80 on two enabled channels give
            // 200.
            var analogSummValues = new double[Points.Count];
            for (var i = 0; i < Points.Count; i++)
            {
                for (var j = 0; j < ReportFuelParams.AinCollection.Count; j++)
                {
                    analogSummValues[i] += analogValues[j][i];
                }
            }

            // Sensors are looked up again by channel for their calibration minima.
            var analogSensors = new List<AnalogSensor>();
            for (int i = 0; i < ReportFuelParams.AinCollection.Count; i++)
            {
                analogSensors.Add(vehicle.Terminal.Profile.AnalogSensors[ReportFuelParams.AinCollection[i].AinChannel]);
            }


            // One minimum per entry, enabled or not, from CalibrationPoints.Min.
            var analogMin = new double[ReportFuelParams.AinCollection.Count];
            for (int index = 0; index < analogSensors.Count; index++)
            {
                analogMin[index] = analogSensors[index].CalibrationPoints.Min;
            }

            // Engine flags per sample; EngineMinMaxFilter writes every element on each call.
            var engineFlag = new double[Points.Count];
            for (int i = 0; i < ReportFuelParams.AinCollection.Count; i++)
            {
                if (ReportFuelParams.AinCollection[i].Ain)
                {
                    EngineMinMaxFilter(ref engineFlag, Points, analogSummValues, analogMin[i], AnalogMaxSum);
                }
            }
            EngineFilter(ref engineFlag);

            // Windows of AppertureFilter seconds over the summed readings, with the engine flags
            // deciding each window's Zag2.
            Formulars = Oversampling(ReportFuelParams.AppertureFilter, time, analogSummValues, engineFlag);
            var k = Formulars.Count;
            Xd = new DateTime[k];
            for (int i = 0; i < Xd.Length; i++)
            {
                var left = Formulars[i].LeftTime;
                var right = Formulars[i].RightTime;
                // Window centre; for example 10:00:00 and 10:03:00 give 10:01:30.
                Xd[i] = new DateTime((left.Ticks + right.Ticks) / 2);
            }
            
            AvgFuel = new double[k];
            var zag2 = new double[k]; //1 - Engine2=1 0 - Engine2 =0
            for (var i = 0; i < k; i++)
            {
                zag2[i] = (Formulars[i].Zag2) ? 1 : 0;
                AvgFuel[i] = Formulars[i].AvgFuel;
            }
          
            // Positions of windows with Zag2 set; everything after works on this compressed
            // series.
            Zag2OnIndexes = FindZag2EqOn(zag2);
            var l = Zag2OnIndexes.Count;
            Xd1 = new DateTime[l];
            for (int i = 0; i < l; i++)
            {
                Xd1[i] = Xd[Zag2OnIndexes[i]];
                // Entries start at 0 and get their readings in the next loop.
                AvgFuelZag1.Add(new AvgFuelZag1 { Date = Xd1[i], Value = 0 });
            }

            if (l == 0)
            {
                _logger.Error("Обнаружена разладка процесса. Зажигание все время выключено.");
            }

            // With no Zag2 window the list is empty and is returned as it is.
            if (l == 0) return AvgFuelZag1;
            for (var i = 0; i < l; i++)
            {
                var index = Zag2OnIndexes[i];
                var avgFuelZag1 = AvgFuelZag1[i];
                // Each entry is read, given its window's reading and written back at the same
                // position.
                avgFuelZag1.Value = AvgFuel[index];
                AvgFuelZag1[i] = avgFuelZag1;
            }
            // Same 45-minute rule as in StartCalculate. Whole entries are copied, so the pair also
            // ends with the same Date; for example 10:00 with 40 and 10:50 with 35 both become
            // 10:50 with 35. Xd1 keeps the original times.
            for (int i = 1; i < l; i++)
            {
                var subtract = Xd1[i] - Xd1[i - 1];
                if (subtract >= new TimeSpan(0, 45, 0))
                {
                    if (AvgFuelZag1[i].Value > AvgFuelZag1[i - 1].Value)
                    {
                        AvgFuelZag1[i] = AvgFuelZag1[i - 1];
                    }
                    else
                    {
                        AvgFuelZag1[i - 1] = AvgFuelZag1[i];
                    }
                }
            }

            return AvgFuelZag1;
        }
        
        /// <summary>
        /// Runs the pipeline with the options already held.
        /// </summary>
        public void Process(bool drawTimeGraph = false, bool drawSpeedGraph = false,
            bool drawStageGraph = false, Route route = null)
        {
            // Uses ReportFuelParams as stored by the constructor or an earlier call.
            Process(ReportFuelParams, drawTimeGraph, drawSpeedGraph, drawStageGraph, route);
        }

        public void Process(ReportFuelSensorOptions fuelParams,
            bool drawTimeGraph = false, bool drawSpeedGraph = false,
            bool drawStageGraph = false, Route route = null)
        {
            // With no points nothing is computed, drawn or trimmed, and earlier results stay.
            if (Points.Count == 0)
            {
                return;
            }

            // Formulars are built before trimming. SetStopLimitFlags must run while OzkFormulars
            // and Avozk are still index-aligned, before ExcludeRedundantData removes items.
            StartCalculate(fuelParams, drawStageGraph);
            SetStopLimitFlags();
            ExcludeRedundantData();

            if (drawTimeGraph)
            {
                // Draws the fuel-over-time graph from AvgFuelZag1 after trimming.
                DrawStat7(AvgFuelZag1);
            }

            if (drawSpeedGraph)
            {
                // route must not be null when the speed graph is requested.
                DrawSpeedGraph(route);
            }

            if (drawStageGraph)
            {
                // Uses the trimmed AvgFuelZag1 and the route's move periods; route must not be
                // null here either.
                DrawFuelFromStage(route);
            }

            // Time2 and Xd1 are released; members that read them have to run before this point.
            Time2 = null;
            Xd1 = null;
        }

        private void SetStopLimitFlags()
        {
            // Copies each formular's selection onto the Avozk of the same index; relies on
            // CreateOzkFormulars having built one formular per Avozk, in order.
            if (OzkFormulars != null)
            {
                for (var i = 0; i < OzkFormulars.Count; i++)
                {
                    Avozk[i].IsValidByStopTimeLimit = OzkFormulars[i].IsSelected;
                }
            }
        }

        /// <summary>
        /// Drops everything outside [Begin, End] that came from the loading margin.
        /// </summary>
        private void ExcludeRedundantData()
        {
            // Bounds differ by collection: Points, Formulars, OzkFormulars, AvgFuelZag1 and Avozk
            // keep items exactly at Begin or End, while Xd1, FuelValues and Xd drop them.
            RemoveRedundantFormulars();
            RemoveRedundantFuelValues();
            RemoveRedundantXd1();
            RemoveRedundantPoints();
            RemoveRedundantAvgFuelZag1();
            RemoveRedundantViasFormulars();
            RemoveRedundantAvgValues();
            RemoveRedundantOzkFormulars();
            MarkRedundantAvozk();
        }

        private void RemoveRedundantOzkFormulars()
        {
            if (OzkFormulars == null)
            {
                return;
            }
            // Formulars dated exactly at Begin or End stay.
            var forRemove = OzkFormulars.Where(f => Begin > f.DateTime || f.DateTime > End).ToList();
            foreach (var ozkFormular in forRemove)
            {
                OzkFormulars.Remove(ozkFormular);
            }
        }

        private void MarkRedundantAvozk()
        {
            if (Avozk != null)
            {
                // Avozk entries are only flagged, never removed, so they stay index-aligned with
                // Pozk, FlagR and ViasFormulars.
                Avozk.ForEach(a =>
                {
                    if (Begin > a.Dt || a.Dt > End)
                    {
                        a.IsInInterval = false;
                    }
                });
            }
        }

        private void RemoveRedundantXd1()
        {
            // Strict bounds, so an Xd1 time equal to Begin or End is dropped.
            var xd1 = Xd1.Where(i => i > Begin && i < End).ToArray();
            Xd1 = xd1;
        }

        /// <summary>
        /// Walks backwards and keeps the latest item before Begin, so the time graph starts with a
        /// value at the boundary.
        /// </summary>
        private void RemoveRedundantAvgFuelZag1()
        {
            var forRemove = new List<AvgFuelZag1>();
            var firstRemove = true;
            for (int i = AvgFuelZag1.Count - 1; i >= 0; i--)
            {
                var item = AvgFuelZag1[i];
                if (item.Date > End)
                {
                    forRemove.Add(item);
                }
                else if (item.Date < Begin)
                {
                    // For example, entries at 08:50, 08:55 and 09:05 with Begin 09:00 keep 08:55
                    // and 09:05.
                    if (!firstRemove)
                    {
                        forRemove.Add(item);
                    }
                    firstRemove = false;
                }
            }
            foreach (var item in forRemove)
            {
                AvgFuelZag1.Remove(item);
            }
        }

        private void RemoveRedundantAvgValues()
        {
            // Skipped when Xd and AvgFuel differ in length, leaving both untouched.
            if (Xd.Length != AvgFuel.Length) return;
            var xLen = Xd.Length;
            var indexes = new List<int>();
            for (int i = 0; i < xLen; i++)
            {
                // Strict bounds, as in RemoveRedundantXd1.
                if (Xd[i] > Begin && Xd[i] < End)
                {
                    indexes.Add(i);
                }
            }
            // With no window inside the range both arrays are left untouched.
            if (indexes.Count == 0)
            {
                return;
            }

            // Copies a contiguous block from the first index inside the range, which relies on Xd
            // being sorted.
            var xd = new DateTime[indexes.Count];
            Array.Copy(Xd, indexes.First(), xd, 0, indexes.Count);
            Xd = xd;

            var avgFuel = new double[indexes.Count];
            Array.Copy(AvgFuel, indexes.First(), avgFuel, 0, indexes.Count);
            AvgFuel = avgFuel;

            var avgFuelStage = new double[indexes.Count];
            if (AvgFuelStage != null)
            {
                Array.Copy(AvgFuelStage, indexes.First(), avgFuelStage, 0, indexes.Count);
            }
            AvgFuelStage = avgFuel;
        }

        private void RemoveRedundantViasFormulars()
        {
            if (ViasFormulars != null)
            {
                foreach (var viasFormular in ViasFormulars)
                {
                    // Intervals are judged by their end time, so one that started before Begin but
                    // ends inside stays.
                    var forRemove = viasFormular.ViasIntervals.Where(i => i.EndDateTime < Begin || i.EndDateTime > End).ToList();
                    foreach (var item in forRemove)
                    {
                        viasFormular.ViasIntervals.Remove(item);
                    }
                }
            }
        }

        private void RemoveRedundantPoints()
        {
            // Inclusive bounds: points exactly at Begin or End stay.
            var forRemove = Points.Where(p => p.DateTime < Begin || p.DateTime > End).ToList();
            foreach (var point in forRemove)
            {
                Points.Remove(point);
            }
        }

        private void RemoveRedundantFuelValues()
        {
            if (FuelValues == null)
            {
                return;
            }
            // Strict bounds: values exactly at Begin or End are dropped.
            var fuelValues = FuelValues.Where(v => v.Date > Begin && v.Date < End).ToArray();
            FuelValues = fuelValues;
        }

        private void RemoveRedundantFormulars()
        {
            var forRemove = new List<Formular>();
            foreach (var f in Formulars)
            {
                // Windows are judged by their right edge, so the window straddling Begin stays and
                // the one straddling End goes.
                if (f.RightTime < Begin || f.RightTime > End)
                {
                    forRemove.Add(f);
                }
            }
            foreach (var item in forRemove)
            {
                Formulars.Remove(item);
            }
        }

        /// <summary>
        /// Main pipeline. Points must be non-empty. The steps are: sum the channels, resample,
        /// differences, median filter, clipping, events, selection, then Avozk. Several later steps
        /// depend on arrays built by earlier ones, such as Time2, Xd1 and Zag2OnIndexes.
        /// </summary>
        public void StartCalculate(ReportFuelSensorOptions fuelParams, bool drawStageGraph)
        {
            // A new list each run; values from an earlier call are not kept.
            AvgFuelZag1 = new List<AvgFuelZag1>();
            // The passed object becomes the held options, and the thresholds computed below are
            // written into it.
            ReportFuelParams = fuelParams;
            var pointsCount = Points.Count;
            // Summed reading per sample across the enabled channels.
            var analogMnpf = new double[pointsCount];
            var analogValues = new List<double[]>();
            for (var index = 0; index < ReportFuelParams.AinCollection.Count; index++)
            {
                analogValues.Add(new double[pointsCount]);
            }
            // Per-sample speed, later sliced by ViasCreateV2 to find stops.
            var avgSpeed = new double[pointsCount];

            Dt = new DateTime[pointsCount];
            for (var i = 0; i < ReportFuelParams.AinCollection.Count; i++)
            {
                if (ReportFuelParams.AinCollection[i].Ain)
                {
                    // With the engine bit in use, an ignition-off sample repeats the previous
                    // value; the very first such sample is 0.
                    analogValues[i][0] = UseEngineBit && !Points[0].EngineFlag ? 0 : Points[0].AnalogValues[ReportFuelParams.AinCollection[i].AinChannel];
                }
            }
            Dt[0] = Points[0].DateTime;
            avgSpeed[0] = Points[0].Speed;
            
            for (var i = 1; i < pointsCount; i++)
            {
                for (var j = 0; j < ReportFuelParams.AinCollection.Count; j++)
                {
                    if (ReportFuelParams.AinCollection[j].Ain)
                    {
                        analogValues[j][i] = UseEngineBit && !Points[i].EngineFlag ? analogValues[j][i - 1] : Points[i].AnalogValues[ReportFuelParams.AinCollection[j].AinChannel];
                    }
                }
                Dt[i] = Points[i].DateTime;
                avgSpeed[i] = Points[i].Speed;
            }

            // Disabled entries contribute their all-zero arrays, so only enabled channels add up.
            for (var i = 0; i < pointsCount; i++)
            {
                for (var j = 0; j < ReportFuelParams.AinCollection.Count; j++)
                {
                    analogMnpf[i] += analogValues[j][i];
                }
            }

            // Sensors come from the profile saved by the constructor, looked up by channel number.
            var analogSensors = new List<AnalogSensor>();
            for (int i = 0; i < ReportFuelParams.AinCollection.Count; i++)
            {
                analogSensors.Add(_profile.AnalogSensors[ReportFuelParams.AinCollection[i].AinChannel]);
            }

            // One minimum per entry, from CalibrationPoints.Min, whether or not the entry is
            // enabled.
            var analogMin = new double[ReportFuelParams.AinCollection.Count];
            for (int i = 0; i < analogSensors.Count; i++)
            {
                analogMin[i] = analogSensors[i].CalibrationPoints.Min;
            }


            // Indexed by position in AinCollection, with 16 slots.
            var analogMax = new double[16];
            for (var i = 0; i < ReportFuelParams.AinCollection.Count; i++)
            {
                if (ReportFuelParams.AinCollection[i].Ain)
                {
                    analogMax[i] = analogSensors[i].CalibrationPoints.Max;
                }
            }

            for (var i = 0; i < ReportFuelParams.AinCollection.Count; i++)
            {
                if (ReportFuelParams.AinCollection[i].Ain)
                {
                    // AnalogMaxSum is added to here and not reset. A value left by an earlier
                    // GetAnalogMax call is included in the sum.
                    AnalogMaxSum += analogMax[i];
                }
            }

            // Thresholds are percentages of the full tank reading. For example, AnalogMaxSum 400
            // and PorogUp 5 give 20.
            ReportFuelParams.FuelPorogUp = AnalogMaxSum * ReportFuelParams.PorogUp / 100;
            // Same rule for the lower threshold; for example AnalogMaxSum 400 and PorogDown 3 give
            // 12.
            ReportFuelParams.FuelPorogDown = AnalogMaxSum * ReportFuelParams.PorogDown / 100;

            for (int i = 0; i < ReportFuelParams.AinCollection.Count; i++)
            {
                if (ReportFuelParams.AinCollection[i].Ain)
                {
                    // Clears logged engine flags where the sum falls outside [channel minimum,
                    // AnalogMaxSum]; each pass can only clear more, so in effect the largest
                    // minimum among the enabled channels applies.
                    EngineFromFuelFilter(analogMin[i], AnalogMaxSum, analogMnpf, Points);
                }
            }

            // Runs after the range check, so a flag cleared there cannot start a burst here.
            EngineFilter(new TimeSpan(0, 0, ReportFuelParams.EngineFilterSeconds), Points);

            // Flags for resampling: with UseEngineBit they are the logged flags after the two
            // filters above, otherwise they come from the reading range.
            var engineFlag = new double[Points.Count];
            for (int i = 0; i < ReportFuelParams.AinCollection.Count; i++)
            {
                if (ReportFuelParams.AinCollection[i].Ain)
                {
                    EngineMinMaxFilter(ref engineFlag, Points, analogMnpf, analogMin[i], AnalogMaxSum);
                }
            }

            // Run ends are cleared once, after the per-channel passes have settled the flags.
            EngineFilter(ref engineFlag);

            // Same array, not a copy; arrMnpf and analogMnpf name one series.
            var arrMnpf = analogMnpf;

            // Seconds since DateTime.MinValue per sample.
            var fuelTime = TimeToDouble(Dt);
            var time2 = fuelTime;

            var t = new double[time2.Length];
            var dt = new DateTime[time2.Length];
            for (var i = 0; i < t.Length; i++)
            {
                t[i] = i;
                // Converted back so the windows are cut on the instants the seconds describe.
                dt[i] = new DateTime(TimeSpan.FromSeconds(time2[i]).Ticks);
            }
            
            // Kept for ParamZapravki, which dates events without a long stop from Time2[0].
            Time2 = dt;
            var deltaTti = new double[t.Length];            
            deltaTti[0] = 0;
            for (int i = 1; i < fuelTime.Length; i++)
            {
                // Seconds between neighbouring samples, for example 30 for samples at 10:00:00 and
                // 10:00:30.
                var deltaT1 = time2[i] - time2[i - 1];
                // Gaps longer than 900 s, or non-positive ones, count as 0.
                if (deltaT1 <= 900 && deltaT1 > 0)
                {
                    deltaTti[i] = deltaT1;
                }
                else
                {
                    deltaTti[i] = 0;
                }
            }
             
            

            if (ReportFuelParams.BuildExtraGraphs)
            {
                // Extra graphs: summed readings and engine flags at the raw sample times.
                DrawIn(Dt, arrMnpf, deltaTti, engineFlag);
            }

            // Windows of AppertureFilter seconds over the summed readings, with the filtered
            // engine flags deciding Zag2.
            Formulars = Oversampling(ReportFuelParams.AppertureFilter, dt, arrMnpf, engineFlag);
            var k = Formulars.Count;
            Xd = new DateTime[k];
            for (int i = 0; i < Xd.Length; i++)
            {
                var left = Formulars[i].LeftTime;
                var right = Formulars[i].RightTime;
                Xd[i] = new DateTime((left.Ticks + right.Ticks) / 2);
            }

            AvgFuel = new double[k];
            var zag2 = new double[k]; //1 - Engine2=1 0 - Engine2 =0
            var nOb = new double[k];
            var zCount = new double[k];
            var zCount1 = new double[k];
            var group = new double[k];
            var propusk = new double[k];
            var nOb1 = new double[k];
            for (var i = 0; i < k; i++)
            {
                zag2[i] = (Formulars[i].Zag2) ? 1 : 0;
                AvgFuel[i] = Formulars[i].AvgFuel;
                nOb[i] = Formulars[i].Count;
                zCount[i] = Formulars[i].Zcount;
                zCount1[i] = Formulars[i].Zcount1;
                group[i] = Formulars[i].Group;
                propusk[i] = Formulars[i].Propusk;
                // nOb1 is the share of engine-on samples in a window, for example 3 of 5 gives
                // 0.6; a window with no samples gives Zcount1 itself.
                if (nOb[i] == 0)
                {
                    nOb1[i] = zCount1[i];
                }
                else
                {
                    nOb1[i] = zCount1[i] / nOb[i];
                }
            }
            if (ReportFuelParams.BuildExtraGraphs)
            {
                // Extra graphs: window averages and Zag2 at the window centres.
                DrwPeredeskr(Xd, AvgFuel, zag2, nOb);
            }
            // Every later step works on the compressed series of Zag2 windows, with positions
            // mapped back through Zag2OnIndexes.
            Zag2OnIndexes = FindZag2EqOn(zag2);
            var l = Zag2OnIndexes.Count;
            Xd1 = new DateTime[l];
            for (int i = 0; i < l; i++)
            {
                Xd1[i] = Xd[Zag2OnIndexes[i]];
                AvgFuelZag1.Add(new AvgFuelZag1 {Date = Xd1[i], Value = 0});
            }

            if (l == 0)
            {
                _logger.Error("Обнаружена разладка процесса. Зажигание все время выключено.");
            }

            // With no Zag2 window the steps below do not run, so Pozk, Avozk, OzkFormulars,
            // ViasFormulars and OzkPeriods keep whatever an earlier run left.
            if (l == 0) return;

            for (var i = 0; i < l; i++)
            {
                var index = Zag2OnIndexes[i];
                var avgFuelZag1 = AvgFuelZag1[i];
                avgFuelZag1.Value = AvgFuel[index];
                AvgFuelZag1[i] = avgFuelZag1;
            }
            for (int i = 1; i < l; i++)
            {
                var subtract = Xd1[i] - Xd1[i - 1];
                // Two consecutive ignition-on windows 45 or more minutes apart both take the lower
                // of the two values.
                if (subtract >= new TimeSpan(0, 45, 0))
                {
                    if (AvgFuelZag1[i].Value > AvgFuelZag1[i - 1].Value)
                    {
                        AvgFuelZag1[i] = AvgFuelZag1[i - 1];
                    }
                    else
                    {
                        AvgFuelZag1[i - 1] = AvgFuelZag1[i];
                    }
                }
            }

            {
                var app = ReportFuelParams.AppertureKr;
                // AppertureKr serves here as the differencing distance and below as the length
                // normaliser `lan` in the run figures.
                var mMnpf = KrRazn2(AvgFuelZag1, app);
                var lFragm = ReportFuelParams.LFragm;
                // Local median of the differences, per fragment of LFragm samples.
                var me = MeFunc(mMnpf, lFragm);
                for (int i = 0; i < me.Length; i++)
                {
                    // Undoes the +1 offset that HistRkrFragment puts on its result.
                    me[i] -= 1;
                }

                var lapMf = ReportFuelParams.LapMf;
                // Sliding median of LapMf samples over the differences; arrMeF is the series that
                // is clipped, split and measured from here on.
                var arrMeF = MedFiltr(mMnpf, lapMf);

                // One zero per window.
                AvgFuelStage = new double[Xd.Length];

                // Clipping at the options' thresholds; for example FuelPorogUp 20 and
                // FuelPorogDown 12 turn 25 into 1, -15 into -1 and 5 into 0.
                var klip = Klipirovanie_v2(arrMeF, ReportFuelParams.FuelPorogUp, ReportFuelParams.FuelPorogDown);
                // Four fixed symmetric thresholds give the segment levels linked below: 0.1 is
                // level 1 and 10 is level 4, so higher levels give shorter runs inside lower ones.
                var klip01 = Klipirovanie_v2(arrMeF, 0.1, 0.1);
                var klip1 = Klipirovanie_v2(arrMeF, 1, 1);
                var klip5 = Klipirovanie_v2(arrMeF, 5, 5);
                var klip10 = Klipirovanie_v2(arrMeF, 10, 10);

                // Each fixed clipping is split into runs the same way as Ozk3, keeping only
                // positions and lengths.
                var formOzk01 = Ozk3Sf(klip01, app);
                var formOzk1 = Ozk3Sf(klip1, app);
                var formOzk5 = Ozk3Sf(klip5, app);
                var formOzk10 = Ozk3Sf(klip10, app);

                int countMinus;
                int countZero;
                int countPlus;
                List<Pozk> pozk;
                // Runs of the options' clipping with full shape figures; the counts by level feed
                // only the extra graph.
                Ozk3(klip, arrMeF, app, out countMinus, out countZero, out countPlus, out pozk);
                Pozk = pozk;

                // Fills each run's four segment lengths from the fixed-level runs that contain it.
                var linksOzk = OzkToOzkV3(pozk, formOzk01.FormularsOzk, formOzk1.FormularsOzk, formOzk5.FormularsOzk, formOzk10.FormularsOzk);

                var speedLimit = ReportFuelParams.SpeedLimit;
                // A speed window of 5 compressed positions before each run's 90% point, with
                // sample times in seconds.
                var vias = ViasCreateV2(Formulars, pozk, arrMeF, speedLimit, avgSpeed, Zag2OnIndexes, 5, time2);

                ViasFormulars = vias;

                var arrHist1 = new double[Xd1.Length];
                var xHist1 = new double[Xd1.Length];

                double km;
                // Besides the histogram, this sets each run's Koridor.
                Hist53(out arrHist1, out xHist1, out km, Pozk);

                OzkPeriods = new List<OzkPeriod>();
                bool findBegin = false;
                DateTime temp = DateTime.MinValue;
                // Builds periods from runs of positive clip level, dated by Xd1. A run still open
                // at the end closes at the last Xd1.
                for (int i = 0; i < Xd1.Length && i < klip.Length; i++)
                {
                    if (!findBegin && klip[i] > 0)
                    {
                        findBegin = true;
                        temp = Xd1[i];
                    }
                    if (findBegin && klip[i] == 0)
                    {
                        findBegin = false;
                        OzkPeriods.Add(new OzkPeriod { BeginDateTime = temp, EndDateTime = Xd1[i] });
                    }
                }
                if (findBegin && Xd1.Length > 0)
                {
                    OzkPeriods.Add(new OzkPeriod { BeginDateTime = temp, EndDateTime = Xd1.Last() });
                }
                if (ReportFuelParams.BuildExtraGraphs)
                {
                    // Extra graph: scaled clipping next to the filtered differences.
                    DrawStat9(Xd1, klip, arrMeF, xHist1, arrHist1, countMinus, countZero, countPlus, ReportFuelParams.FuelPorogUp);
                }

                var sPorog = ReportFuelParams.SPorog;
                var sPorogDrain = ReportFuelParams.SPorogDrain;
                var lozkMin = ReportFuelParams.LozkMin;
                var lozkMax = ReportFuelParams.LozkMax;
                var lozkPorog = ReportFuelParams.LsOtnPorogOzk;
                var prHPorog = ReportFuelParams.PrHPorog;
                var prLPorog = ReportFuelParams.PrLPorog;

                // Public copy of the aperture used in this run.
                AppertureFilter = ReportFuelParams.AppertureFilter;

                double[] flagR2;
                // Six checks per run fill Pozk.Flag, Pozk.FlagR and flagR2.
                SelectOzk(out flagR2, Pozk, sPorog, sPorogDrain, lozkPorog, lozkMin, lozkMax, prHPorog, prLPorog, 1);
                FlagR = flagR2;
                // Grades each run's four segment lengths and PrL into Pozk.FlagsKlp2.
                SelectOzkKlp2V2(linksOzk, ReportFuelParams.PorogLslPseg1NormRkr, ReportFuelParams.PorogLslPseg2NormRkr, ReportFuelParams.PorogLslPseg3NormRkrMin, ReportFuelParams.PorogLslPseg3NormRkrMax, ReportFuelParams.PorogLslPseg4NormRkrMin, ReportFuelParams.PorogLslPseg4NormRkrMax, ReportFuelParams.PorogLslPsegH05NormRkrMin, ReportFuelParams.PorogLslPsegH05NormRkrMax, Pozk);

                // One Avozk per run, in run order.
                Avozk = ParamZapravki(Pozk, ReportFuelParams.AppertureFilter, Zag2OnIndexes, arrMeF, AvgFuelZag1, vias);


                // Needs Avozk, Pozk, FlagR and ViasFormulars from the steps above.
                CreateOzkFormulars();

                var fuelDate = new List<FuelValueDate>();
                DateTime[] dts = Points.Select(o => o.DateTime).ToArray();
                // Raw sums at Points' times; this is what FuelValues holds unless Staff mode
                // replaces it.
                for (var i = 0; i < arrMnpf.Length; i++)
                {
                    fuelDate.Add(new FuelValueDate { ControlValue = arrMnpf[i], Date = dts[i] });
                }
                FuelValues = fuelDate.ToArray();

                // Smoothed leaves Avozk unrefined and FuelValues from raw sums.
                if (ReportFuelParams.FillingVolumeDetermine == FillingVolumeType.Smoothed)
                {
                    return;
                }

                var analogAverageValue = new double[AvgFuelZag1.Count];
                for (var i = 0; i < AvgFuelZag1.Count; i++)
                {
                    analogAverageValue[i] = AvgFuelZag1[i].Value;
                }
                // Accurate uses the per-sample sums; the other modes use the per-window averages.
                var fuelValueControl = ReportFuelParams.FillingVolumeDetermine == FillingVolumeType.Accurate
                    ? arrMnpf
                    : analogAverageValue;

                // Staff dates the values by Xd1, so they line up with the per-window averages.
                var byEventTime = ReportFuelParams.FillingVolumeDetermine == FillingVolumeType.Staff;
                if (byEventTime)
                {
                    dts = Xd1;
                }
                // With a length mismatch, refinement is skipped and Avozk stays unrefined.
                if (dts.Length != fuelValueControl.Length)
                {
                    return;
                }

                // Outside Staff mode the per-sample list built above is reused.
                var fuelDate2 = byEventTime ? new List<FuelValueDate>() : fuelDate;

                if (byEventTime)
                {
                    for (var i = 0; i < dts.Length; i++)
                    {
                        fuelDate2.Add(new FuelValueDate { ControlValue = fuelValueControl[i], Date = dts[i] });
                    }
                }

                if (byEventTime)
                {
                    // In Staff mode FuelValues becomes the per-window series.
                    FuelValues = fuelDate2.ToArray();
                }

                var aperture = ReportFuelParams.AppertureFilter;

                // Refinement windows are given in apertures. For example, 3 × 180 gives 540 s.
                FillingVolumeRefiner.SecondsBeforeFilling = ReportFuelParams.FillingRefineIntervalBegin * aperture;
                FillingVolumeRefiner.SecondsAfterFilling = ReportFuelParams.FillingRefineIntervalEnd * aperture;
                // Draining windows use the same aperture, scaled by the draining interval options.
                FillingVolumeRefiner.SecondsBeforeDraining = ReportFuelParams.DrainingRefineIntervalBegin * aperture;
                FillingVolumeRefiner.SecondsAfterDraining = ReportFuelParams.DrainingRefineIntervalEnd * aperture;

                // Events outside [Begin, End] are flagged before the refiner sees them.
                MarkRedundantAvozk();
                // The refiner gets the events, the dated values, the selection flags and the
                // range, and its result replaces Avozk.
                Avozk = FillingVolumeRefiner.Process(Avozk, fuelDate2.ToArray(), FlagR, Begin, End);
            }
        }
        private static double[] RemoveEmptyValues(IEnumerable<double> analogSummValues)
        {
            // Exact zeros are dropped and the array shortens, so positions no longer match the
            // input.
            return analogSummValues.Where(value => value != 0.0).ToArray();
        }

        /// <summary>
        /// Difference of each value with the one `length - 1` positions earlier. For example, with
        /// length 3, krRazn[2] = v2 - v0 and krRazn[3] = v3 - v1. The first length-1 entries stay
        /// 0.
        /// </summary>
        private static double[] KrRazn2(List<AvgFuelZag1> mkrSr, int length)
        {
            var mkrSrLength = mkrSr.Count;
            var krRazn = new double[mkrSrLength];
            var work = true;
            var j = 0;
            // Position of the later value. The list must be non-empty and length at least 1;
            // length 1 makes both positions equal, so every difference is 0.
            var i = length - 1;
            // Clamps the start when the offset exceeds the list, so mkrSr[i] stays in range.
            if (i > mkrSrLength) i = mkrSrLength - 1;
            // Each pass writes one element at i; the loop ends after the last index is written.
            while (work)
            {
                var avgFuelZag1 = mkrSr[j];
                var a1 = avgFuelZag1.Value;
                // With length - 1 at or beyond the count, i is held at the last index and only
                // that element is written, as last minus first; for example 4 entries with length
                // 5 write only krRazn[3] = v3 - v0.
                if (i >= mkrSrLength) i = mkrSrLength - 1;
                var avgFuelZag2 = mkrSr[i];
                var a2 = avgFuelZag2.Value;
                krRazn[i] = a2 - a1;
                j++;
                i++;
                if (i >= mkrSrLength) work = false;
            }

            return krRazn;
        }

        /// <summary>
        /// Builds one Avozk per Pozk, with the same index as in pozk, vias and FlagR. engine2On
        /// maps a compressed index to the window index in Formulars.
        /// </summary>
        private List<Avozk> ParamZapravki(IList<Pozk> pozk, int apperture, IList<int> engine2On, double[] arrMedF, List<AvgFuelZag1> avgFuel, IList<ViasFormular> vias)
        {
            var avozk = new List<Avozk>();
            var l = pozk.Count;
            for (var i = 0; i < l; i++)
            {
                // Run bounds are positions in the compressed Zag2 series.
                var index1 = pozk[i].Index1;
                var index2 = pozk[i].Index2;
                // Window index in Formulars of the run start.
                var index11 = engine2On[index1];
                // The compressed readings, copied again for each run.
                var fuelVtopliva = new double[avgFuel.Count];
                for (var k = 0; k < avgFuel.Count; k++)
                {
                    fuelVtopliva[k] = avgFuel[k].Value;
                }

                double volume;
                // Fuel before the event is the sum over indices index1-6 to index1-2 of the
                // resampled values, divided by 5. Near the start, a shorter range is divided by
                // its own length.
                if (index1 - 6 > 0)
                {
                    volume = VectorHelper.Summ(fuelVtopliva, index1 - 6, index1 - 2) / 5;
                }
                else if (index1 - 2 > 0)
                {
                    var a = index1 - 2;
                    volume = VectorHelper.Summ(fuelVtopliva, 0, index1 - 2) / a;
                }
                else
                {
                    // For a run starting at position 2 or earlier, the position itself is stored
                    // as the volume.
                    volume = index1;
                }
                // Sign factor for Max: -1 for negative S, 1 for positive, 0 when S is exactly 0.
                var sknak = 0.0;
                avozk.Add(new Avozk());
                avozk[i].Vtopliva = volume;
                // A run with S exactly 0 gets neither name nor type.
                if (pozk[i].S < 0)
                {
                    avozk[i].Name = "Слив";
                    avozk[i].EnumType = AvozkType.Draining;
                    sknak = -1;
                }
                if (pozk[i].S > 0)
                {
                    avozk[i].Name = "Заправка";
                    avozk[i].EnumType = AvozkType.Filling;
                    sknak = 1;
                }

                // Minutes from the first window: window index × aperture seconds / 60. For
                // example, 100 × 180 / 60 = 300.
                avozk[i].T = index11 * apperture / 60.0;
                // T as a TimeSpan, for the fallback date below.
                var ts = TimeSpan.FromMinutes(avozk[i].T);

                var intervals = vias[i].ViasIntervals;
                // Only stops at least StopTimeLimit seconds long are used to date the event. It is
                // placed at the end of the last such stop.
                var stopIntervals = intervals.Where(t => t.IsStopInterval && t.TimeSpan >= TimeSpan.FromSeconds(ReportFuelParams.StopTimeLimit)).ToList();
                if (stopIntervals.Count > 0)
                {
                    // Event time is the end of the last long stop.
                    avozk[i].Dt = stopIntervals.Last().EndDateTime;
                    var index = stopIntervals.Count - 1;
                    if (stopIntervals.Count > 1)
                    {
                        var d = stopIntervals[stopIntervals.Count - 2].EndDateTime;
                        // If the previous long stop ended within three apertures of the last one's
                        // start, the two are treated as one stop and the begin time comes from the
                        // earlier one.
                        if (d.AddSeconds(3 * apperture) > stopIntervals.Last().BeginDateTime)
                        {
                            index = stopIntervals.Count - 2;
                        }
                    }
                    // Begin time of the chosen stop, the earlier one when the two were joined.
                    avozk[i].BeginDateTime = stopIntervals[index].BeginDateTime;
                }
                else
                {
                    // With no qualifying stop, the event time is the first sample time plus T plus
                    // one aperture.
                    avozk[i].Dt = Time2[0].Add(ts).Add(TimeSpan.FromMinutes(ReportFuelParams.AppertureFilter / 60.0));
                    // Without a long stop, begin and event time coincide.
                    avozk[i].BeginDateTime = avozk[i].Dt;
                }

                // Max is the largest absolute value over the run, signed by the event type. It is
                // 0 when S is exactly 0.
                avozk[i].Max = VectorHelper.Max(VectorHelper.Abs(arrMedF, index1, index2)) * sknak;
                // Min is the signed minimum over the same run, not scaled by the sign factor.
                avozk[i].Min = VectorHelper.Min(arrMedF, index1, index2);

                // Position in the compressed series and window index in Formulars, both kept for
                // the report.
                avozk[i].Index1Otn = index1;
                avozk[i].Index1Abs = index11;
            }
            return avozk;
        }

        /// <summary>
        /// Calibration variant on a single input. Windows at least 45 minutes apart are set to the
        /// mean of the two, not the lower value.
        /// </summary>
        public void ProcessCalibration(int inputIndex, double analogMax)
        {
            AvgFuelZag1 = new List<AvgFuelZag1>();
            // Needs ReportFuelParams set; returns with an empty AvgFuelZag1 when there are no
            // points or inputIndex is beyond the first point's channels.
            if (Points.Count <= 0 || inputIndex >= Points[0].AnalogValues.Length) return;
            var t = new double[Points.Count];
            var analogValues = new double[Points.Count];
            var analogFlags = new double[Points.Count];

            Dt = new DateTime[Points.Count];
            for (var i = 0; i < Points.Count; i++)
            {
                t[i] = i;
                // Only the chosen channel is used; there is no summing across channels.
                analogValues[i] = Points[i].AnalogValues[inputIndex];
                analogFlags[i] = Points[i].Ain[inputIndex];
                Dt[i] = Points[i].DateTime;
            }

            // Filters the logged flags on Points in place; they matter only when UseEngineBit is
            // set, since otherwise the flags come from the reading range.
            EngineFilter(new TimeSpan(0, 0, ReportFuelParams.EngineFilterSeconds), Points);

            var engineFlag = new double[Points.Count];
            for (int i = 0; i < Points.Count; i++)
            {
                if (!UseEngineBit)
                {
                    // Without the engine bit, a reading counts as ignition on when it lies in [0,
                    // analogMax].
                    if (analogValues[i] < 0 || analogValues[i] > analogMax)
                    {
                        engineFlag[i] = 0;
                    }
                    else
                    {
                        engineFlag[i] = 1;
                    }
                }
                else
                {
                    engineFlag[i] = Points[i].EngineFlag ? 1 : 0;
                }
            }
            // Run ends are cleared as in StartCalculate.
            EngineFilter(ref engineFlag);

            var arrMnpf = analogValues;
            var fuelTime = TimeToDouble(Dt);
            var time2 = fuelTime;

            var t2 = new double[time2.Length];
            var dt = new DateTime[time2.Length];
            for (var i = 0; i < t2.Length; i++)
            {
                t2[i] = i;
                dt[i] = new DateTime(TimeSpan.FromSeconds(time2[i]).Ticks);
            }
            // Windows of AppertureFilter seconds over the single channel.
            Formulars = Oversampling(ReportFuelParams.AppertureFilter, dt, arrMnpf, engineFlag); 
            var k = Formulars.Count;
            Xd = new DateTime[k];
            for (int i = 0; i < Xd.Length; i++)
            {
                var left = Formulars[i].LeftTime;
                var right = Formulars[i].RightTime;
                Xd[i] = new DateTime((left.Ticks + right.Ticks) / 2);
            }

            AvgFuel = new double[k];
            var nOb = new double[k];
            var zag2 = new double[k]; //1 - Engine2=1 0 - Engine2 =0
            var zCount = new double[k];
            var zCount1 = new double[k];
            var group = new double[k];
            var propusk = new double[k];
            var nOb1 = new double[k];
            for (var i = 0; i < Formulars.Count; i++)
            {
                zag2[i] = (Formulars[i].Zag2) ? 1 : 0;
                AvgFuel[i] = Formulars[i].AvgFuel;
                nOb[i] = Formulars[i].Count;
                zCount[i] = Formulars[i].Zcount;
                zCount1[i] = Formulars[i].Zcount1;
                group[i] = Formulars[i].Group;
                propusk[i] = Formulars[i].Propusk;
                if (nOb[i] == 0)
                {
                    nOb1[i] = zCount1[i];
                }
                else
                {
                    nOb1[i] = zCount1[i] / nOb[i];
                }
            }

            Zag2OnIndexes = FindZag2EqOn(zag2);
            var l = Zag2OnIndexes.Count;
            Xd1 = new DateTime[l];
            for (int i = 0; i < l; i++)
            {
                Xd1[i] = Xd[Zag2OnIndexes[i]];
                AvgFuelZag1.Add(new AvgFuelZag1 { Date = Xd1[i], Value = 0 });
            }

            // Without Zag2 windows nothing is averaged or plotted.
            if (l != 0)
            {
                for (var i = 0; i < l; i++)
                {
                    var index = Zag2OnIndexes[i];
                    var avgFuelZag1 = AvgFuelZag1[i];
                    avgFuelZag1.Value = AvgFuel[index];
                    AvgFuelZag1[i] = avgFuelZag1;
                }
                for (var i = 1; i < l; i++)
                {
                    var subtract = Xd1[i] - Xd1[i - 1];
                    if (subtract >= new TimeSpan(0, 45, 0))
                    {
                        // For example 40 and 30 both become 35; dates stay, unlike the lower-value
                        // rule in StartCalculate, which copies whole entries.
                        var avgFuel = (AvgFuelZag1[i].Value + AvgFuelZag1[i - 1].Value) / 2;

                        var temp = AvgFuelZag1[i];
                        temp.Value = avgFuel;
                        AvgFuelZag1[i] = temp;

                        temp = AvgFuelZag1[i - 1];
                        temp.Value = avgFuel;
                        AvgFuelZag1[i - 1] = temp;
                    }
                }
                var app = ReportFuelParams.AppertureKr;
                // Differences of the averaged series with AppertureKr as distance.
                var mMnpf = KrRazn2(AvgFuelZag1, app);

                // Calibration graph: AvgFuelZag1 entries against Xd1 on a time axis.
                AddSubPlot("График тарировки", Xd1, AvgFuelZag1, Color.Red, "", "", XAxisType.DateTime);
            }
        }

        /// <summary>
        /// Builds plain report lines per event: a header block each time, plus detailed figures
        /// when flag2 is 1.
        /// </summary>
        private List<string> ReportOzkCreate(IList<Pozk> pozk, IList<Avozk> avozk, bool flag1, int flag2, double[] flagR, IList<ViasFormular> viasFormulars)
        {
            var report = new List<string>();
            var volumeName = "Объем заправки/слива";
            var fuelBeforeName = "Объем топлива перед заправкой/сливом";
            var indexes = new List<int>();
            // flag1 lists only events with flagR above 0; otherwise every index of flagR.
            if (flag1)
            {
                for (var i = 0; i < flagR.Length; i++)
                {
                    if (flagR[i] > 0)
                    {
                        indexes.Add(i);
                    }
                }
            }
            else
            {
                for (var i = 0; i < flagR.Length; i++)
                {
                    indexes.Add(i);
                }
            }

            for (var i = 0; i < indexes.Count; i++)
            {
                var index = indexes[i];
                // Returns early only when the index is beyond both lists.
                if (pozk.Count <= index && avozk.Count <= index)
                {
                    return report;
                }
                report.Add(string.Format("ОЗК №{0}", pozk[index].Count));
                report.Add(string.Format("Тип ОЗК - {0}", avozk[index].Name));
                // The anomaly line follows Pozk.FlagR.
                if (pozk[index].FlagR == 1)
                {
                    report.Add("Аномальный ОЗК (обнаружена разладка)");
                }
                else
                {
                    report.Add("Не аномальный ОЗК");
                }
                report.Add(avozk[index].T.ToString());
                report.Add(string.Format("{0} = {1}", volumeName, avozk[index].Max));
                report.Add(string.Format("{0} = {1}", fuelBeforeName, avozk[index].Vtopliva));
                report.Add(string.Format("Индекс сжатого массива = {0}", avozk[index].Index1Otn));
                report.Add(string.Format("Индекс исходного массива = {0}", avozk[index].Index1Abs));
                report.Add("");

                var item = pozk[index];
                // flag2 == 1 adds the run figures, each check value with its limits, the
                // segmentation grades and the speed intervals.
                if (flag2 == 1)
                {
                    report.Add(string.Format("ОЗК № {0}Параметры выброса РКР", item.Count));
                    report.Add(string.Format("1) Ширина следа ОЗК на пороге клиппирования Lсл_озк  = {0}", item.L));
                    report.Add(string.Format("2) Средняя ширина следа ОЗК = {0}", item.Lsr));
                    report.Add(string.Format("3) Ширина следа ОЗК на пороге h_сегм-05 = {0}", item.Lmax));
                    report.Add("4) Координаты начала и конца следа ОЗК  Lсл_озк");
                    report.Add(string.Format("4.а) Коорд. начала следа ОЗК = {0}", item.Index1));
                    report.Add(string.Format("4.б) Коорд. конца следа ОЗК = {0}", item.Index2));
                    report.Add(string.Format("5) Максимальная высота ОЗК h_ озк_max= {0}", item.Hmax));
                    report.Add(string.Format("6) Средняя высота ОЗК h_ озк_ср = {0}", item.Hcp));
                    report.Add(string.Format("7) Порог сегментации ОЗК  0,5?hmax = {0}", item.Hmax05));
                    report.Add("");
                    report.Add(string.Format("ОЗК № {0} КЛП1", item.Count));
                    report.Add(string.Format("1.) Площадь ОЗК Sозк = {0}", item.S));
                    // The printed lower area limit is AppertureKr times FuelPorogDown.
                    report.Add(string.Format("Нижний порог Sозк = {0}", ReportFuelParams.AppertureKr * ReportFuelParams.FuelPorogDown));
                    report.Add(string.Format("Флаг Sозк = {0}", item.Flag[0]));
                    report.Add("---");
                    report.Add(string.Format("2.) Средняя относительная ширина следа ОЗК Lсл-ср_норм_Lсл-озк  = {0}", item.Lsrotn));
                    report.Add(string.Format("Нижний порог Lсл-ср_норм_Lсл-озк = {0}", ReportFuelParams.LsOtnPorogOzk));
                    report.Add(string.Format("Флаг  Lсл-ср_норм_Lсл-озк = {0}", item.Flag[1]));
                    report.Add("---");
                    report.Add(string.Format("3.) Средняя нормированная на Lркр ширина следа ОЗК  Lсл-ср_норм_Lркр = {0}", item.LsrotnAn));
                    report.Add(string.Format("Нижний порог Lсл-ср_норм_Lркр = {0}", ReportFuelParams.LozkMin));
                    report.Add(string.Format("Верхний порог Lсл-ср_норм_Lркр = {0}", ReportFuelParams.LozkMax));
                    report.Add(string.Format("Флаг  Lсл-ср_норм_Lркр = {0}", item.Flag[2]));
                    report.Add("---");
                    report.Add(string.Format("4.) Признак прямоугольности ОЗК по h (ПрП-h)  = {0}", item.PrPrh));
                    report.Add(string.Format("Нижний порог (ПрП-h) = {0}", ReportFuelParams.FuelPorogUp));
                    report.Add(string.Format("Флаг  ПрП-h = {0}", item.Flag[3]));
                    report.Add("---");
                    report.Add(string.Format("5.)  Признак прямоугольности ОЗК по L (ПрП-L) = {0}", item.PrL));
                    report.Add(string.Format("Нижний  порог  ПрП-L = {0}", ReportFuelParams.FuelPorogDown));
                    report.Add(string.Format("Флаг  ПрП-L = {0}", item.Flag[4]));
                    report.Add("---");
                    report.Add(string.Format("6.) Число следов на пороге h05   Nh05  = {0}", item.Count05));
                    report.Add("Верхний  порог  Nh05 = 1");
                    report.Add(string.Format("Флаг  Nh05 = {0}", item.Flag[5]));
                    report.Add(string.Format("ОЗК №{0} КЛП2", item.Count));
                    report.Add(string.Format("1.) Длина следа сегментации на 1-м пороге, нормированная (Lсл-Псег1_норм_Lркр) = {0}", item.LslPseg1NormRkr));
                    report.Add(string.Format("Нижний порог Lсл-Псег1_норм_Lркр = {0}", ReportFuelParams.PorogLslPseg1NormRkr));
                    // state carries over between the switches below, so a flag value with no case
                    // prints the text from the previous switch.
                    var state = "";
                    switch (item.FlagsKlp2[0])
                    {
                        case 1:
                            state = "Норма";
                            break;
                        case 2:
                            state = "Расплылся";
                            break;
                    }
                    report.Add(string.Format("Флаг Lсл-Псег1_норм_Lркр = {0}{1}", item.FlagsKlp2[0], state));
                    report.Add("---");
                    report.Add(string.Format("2.) Длина следа сегментации на 2-м пороге, нормированная (Lсл-Псег2_норм_Lркр)  = {0}", item.LslPseg2NormRkr));
                    report.Add(string.Format("Нижний порог Lсл-Псег2_норм_Lркр = {0}", ReportFuelParams.PorogLslPseg2NormRkr));
                    switch (item.FlagsKlp2[1])
                    {
                        case 1:
                            state = "Норма";
                            break;
                        case 2:
                            state = "Расплылся";
                            break;
                    }
                    report.Add(string.Format("Флаг  Lсл-Псег2_норм_Lркр = {0}{1}", item.FlagsKlp2[1], state));
                    report.Add("---");
                    report.Add(string.Format("3.) Длина следа сегментации на 3-м пороге, нормированная (Lсл-Псег3_норм_Lркр)  = {0}", item.LslPseg3NormRkr));
                    report.Add(string.Format("Нижний  порог  Lсл-Псег3_норм_Lркр = {0}", ReportFuelParams.PorogLslPseg3NormRkrMin));
                    report.Add(string.Format("Верхний  порог  Lсл-Псег3_норм_Lркр = {0}", ReportFuelParams.PorogLslPseg3NormRkrMax));
                    switch (item.FlagsKlp2[2])
                    {
                        case 0:
                            state = "Узкий";
                            break;
                        case 1:
                            state = "Норма";
                            break;
                        case 2:
                            state = "Расплылся";
                            break;
                    }
                    report.Add(string.Format("Флаг Lсл-Псег3_норм_Lркр = {0}{1}", item.FlagsKlp2[2], state));
                    report.Add("---");
                    report.Add(string.Format("4.) Длина следа сегментации на 4-м пороге, нормированная (Lсл-Псег4_норм_Lркр)  = {0}", item.LslPseg4NormRkr));
                    report.Add(string.Format("Нижний  порог  Lсл-Псег4_норм_Lркр = {0}", ReportFuelParams.PorogLslPseg4NormRkrMin));
                    report.Add(string.Format("Верхний  порог  Lсл-Псег4_норм_Lркр = {0}", ReportFuelParams.PorogLslPseg4NormRkrMax));
                    switch (item.FlagsKlp2[3])
                    {
                        case 0:
                            state = "Узкий";
                            break;
                        case 1:
                            state = "Норма";
                            break;
                        case 2:
                            state = "Расплылся";
                            break;
                    }
                    report.Add(string.Format("Флаг  Lсл-Псег4_норм_Lркр = {0}{1}", item.FlagsKlp2[3], state));
                    report.Add("---");
                    report.Add(string.Format("5.) Длина следа сегментации на  пороге  h05, нормированная на Lркр = {0}", item.PrL));
                    report.Add(string.Format("Нижний  порог  Lсл-Псегh05_норм_Lркр  = {0}", ReportFuelParams.PorogLslPsegH05NormRkrMin));
                    report.Add(string.Format("Верхний  порог  Lсл-Псегh05_норм_Lркр = {0}", ReportFuelParams.PorogLslPsegH05NormRkrMax));
                    switch (item.FlagsKlp2[4])
                    {
                        case 0:
                            state = "Узкий";
                            break;
                        case 1:
                            state = "Норма";
                            break;
                        case 2:
                            state = "Расплылся";
                            break;
                    }
                    report.Add(string.Format("Флаг  Lсл-Псегh05_норм_Lркр = {0}{1}", item.FlagsKlp2[4], state));
                    report.Add(string.Format("ОЗК №{0} ВИАС1", item.Count));
                    // Reads Time2, so this must run before Process clears it.
                    report.Add(string.Format("1.a) Начало ВИАС-1   = {0}", Time2[viasFormulars[index].I1]));
                    report.Add(string.Format("1.б) Конец ВИАС-1  = {0}", Time2[viasFormulars[index].I2]));
                    report.Add(string.Format("2.) Длительность ВИАС-1 (сек)  = {0}", viasFormulars[index].Dt));
                    report.Add(string.Format("3.) Число на ВИАС-1 интервалов неподвижности Nинп = {0}", viasFormulars[index].CountStop));
                    report.Add(string.Format("4.) Число на ВИАС-1 интервалов движения Nид = {0}", viasFormulars[index].CountDrive));
                    report.Add("5.) Цепочка интервалов движений и стоянок");
                    var intervalsCount = viasFormulars[index].ViasIntervals.Count;
                    for (var j = 0; j < intervalsCount; j++)
                    {
                        var intervalType = viasFormulars[index].ViasIntervals[j].Flag == 0 ? "" : "";
                        var interval = viasFormulars[index].ViasIntervals[j];
                        // One line per interval with its position, bounds and length.
                        var line = string.Format("T({0}){1}; с {2} по {3}; Длительность: {4}", j, intervalType, interval.BeginDateTime, interval.EndDateTime, interval.TimeSpan);
                        report.Add(line);
                    }
                }
                report.Add(string.Format("--- Конец формуляра ОЗК №{0} ---", item.Count));
                report.Add("");
            }
            return report;
        }

        /// <summary>
        /// An event is selected (FlagR = 1) only when all six flags are 1. flag[5] is always set,
        /// so five checks decide. For a drain the area limit applies to |S|.
        /// </summary>
        private static void SelectOzk(out double[] flagR, IList<Pozk> form, double sPorog, double sPorogDrain, 
            double lsOtnPorog, double lminOzk, double lmaxOzk, double prHPorog, double prLPorog, double n05Porog)
        {
            var len = form.Count;
            flagR = new double[len];
            for (int i = 0; i < len; i++)
            {
                var flag = new double[6];
                var pozk = form[i];

                // L is overwritten with Lsrotn before the checks.
                pozk.L = pozk.Lsrotn;
                // For example S -60 passes with sPorogDrain 50, and S 40 fails with sPorog 40
                // because the test is strict.
                if (pozk.S < 0)
                {
                    if (Math.Abs(pozk.S) > sPorogDrain)
                    {
                        flag[0] = 1;
                    }
                }
                else
                {
                    if (pozk.S > sPorog)
                    {
                        flag[0] = 1;
                    }
                }

                // Strict range on |LsrotnAn|; for example limits 0.5 and 3 pass 2 and fail 3.
                if (Math.Abs(pozk.LsrotnAn) > lminOzk && Math.Abs(pozk.LsrotnAn) < lmaxOzk)
                {
                    flag[1] = 1;
                }
                // Strictly above lsOtnPorog.
                if (pozk.Lsrotn > lsOtnPorog)
                {
                    flag[2] = 1;
                }
                // Both squareness figures must be strictly above their limits.
                if (pozk.PrPrh > prHPorog)
                {
                    flag[3] = 1;
                }
                if (pozk.PrL > prLPorog)
                {
                    flag[4] = 1;
                }
                flag[5] = 1;

                // Flags are written onto the run itself, and FlagR is reset to 0 before the
                // verdict, so a run judged again starts afresh.
                form[i].Flag = flag;
                form[i].FlagR = 0;
                // The sum of six flags equals 6 only when each is 1.
                if (VectorHelper.Summ(flag) == flag.Length)
                {
                    form[i].FlagR = 1;
                    flagR[i] = 1;
                }
            }
        }

        /// <summary>
        /// Grades each event's segmentation lengths: 1 is within the limit, 2 exceeds it, and 0 is
        /// below the range where a range applies.
        /// </summary>
        private void SelectOzkKlp2V2(IList<LinkOzk> linksOzk, double porogLslPseg1NormRkr,
            double porogLslPseg2NormRkr, double porogLslPseg3NormRkrMin, double porogLslPseg3NormRkrMax,
            double porogLslPseg4NormRkrMin, double porogLslPseg4NormRkrMax,
            double porogLslPsegH05NormRkrMin, double porogLslPsegH05NormRkrMax, IList<Pozk> pozk)
        {
            var l = pozk.Count;
            for (var i = 0; i < l; i++)
            {
                var flagKlp2 = new int[5];

                // Levels 1 and 2: 1 when strictly below the limit, otherwise 2; for example limit
                // 1.5 and length 1.5 give 2.
                flagKlp2[0] = porogLslPseg1NormRkr > pozk[i].LslPseg1NormRkr ? 1 : 2;
                flagKlp2[1] = porogLslPseg2NormRkr > pozk[i].LslPseg2NormRkr ? 1 : 2;
                // Levels 3 and 4 are graded by range through ComparePozkPorog.
                flagKlp2[2] = ComparePozkPorog(porogLslPseg3NormRkrMin, porogLslPseg3NormRkrMax,
                    pozk[i].LslPseg3NormRkr);
                flagKlp2[3] = ComparePozkPorog(porogLslPseg4NormRkrMin, porogLslPseg4NormRkrMax,
                    pozk[i].LslPseg4NormRkr);
                // The h05 grade uses PrL, and its upper bound counts as inside: max 2 and PrL 2
                // give 1, where ComparePozkPorog would give 2.
                if (pozk[i].PrL > porogLslPsegH05NormRkrMin && pozk[i].PrL <= porogLslPsegH05NormRkrMax)
                {
                    flagKlp2[4] = 1;
                }
                else
                {
                    if (pozk[i].PrL <= porogLslPsegH05NormRkrMin)
                    {
                        flagKlp2[4] = 0;
                    }
                    if (pozk[i].PrL > porogLslPsegH05NormRkrMax)
                    {
                        flagKlp2[4] = 2;
                    }
                }

                // A new array per run replaces any earlier grades.
                pozk[i].FlagsKlp2 = flagKlp2;
            }
        }

        /// <summary>
        /// Writes the four series as raw 8-byte doubles to four binary files with relative names,
        /// replacing earlier ones.
        /// </summary>
        private void SaveDataToFile(IEnumerable<double> engine, IEnumerable<double> dt, IEnumerable<double> fuel, IEnumerable<double> speed)
        {
            //Запись двоичных данных для проверки в Matlab
            try
            {
                // Each series is written by a BinaryWriter into a memory stream and then copied to
                // the file in one call.
                using (var engineBinaryFile = new FileStream("matlab_engine.bin", FileMode.Create))
                {
                    var stream = new MemoryStream();
                    var writer = new BinaryWriter(stream);
                    foreach (var eng in engine)
                    {
                        var e = (double)eng;
                        writer.Write(e);
                    }
                    engineBinaryFile.Write(stream.ToArray(), 0, (int)stream.Length);
                }

                using (var dtBinaryFile = new FileStream("matlab_dt.bin", FileMode.Create))
                {
                    var stream = new MemoryStream();
                    var writer = new BinaryWriter(stream);
                    foreach (var dtTemp in dt)
                    {
                        var t = (double)dtTemp;
                        writer.Write(t);
                    }
                    dtBinaryFile.Write(stream.ToArray(), 0, (int)stream.Length);
                }

                using (var fuelBinaryFile = new FileStream("matlab_fuel.bin", FileMode.Create))
                {
                    var stream = new MemoryStream();
                    var writer = new BinaryWriter(stream);
                    foreach (var fuelTemp in fuel)
                    {
                        var f = (double)fuelTemp;
                        writer.Write(f);
                    }
                    fuelBinaryFile.Write(stream.ToArray(), 0, (int)stream.Length);
                }

                using (var speedBinaryFile = new FileStream("matlab_speed.bin", FileMode.Create))
                {
                    var stream = new MemoryStream();
                    var writer = new BinaryWriter(stream);
                    foreach (var speedTemp in speed)
                    {
                        var s = (double)speedTemp;
                        writer.Write(s);
                    }
                    speedBinaryFile.Write(stream.ToArray(), 0, (int)stream.Length);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged; files not yet written are skipped.
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Определяет флаг ордината клиппирования для заправки
        /// </summary>
        /// <param name="flag">Флаг, 0 - узкая сегментация (занижение объема), 1</param>
        /// <returns>Ордината клиппирования</returns>
        public string GetKlipFlag(int flag)
        {
            // 0, 1 and 2 map to У, Н and Р; any other value maps to an empty string.
            string result = "";
            switch (flag)
            {
                case 0:
                    result = "У";
                    break;
                case 1:
                    result = "Н";
                    break;
                case 2:
                    result = "Р";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Returns 0 at or below min, 2 at or above max, and 1 strictly between.
        /// </summary>
        private static int ComparePozkPorog(double min, double max, double pozk)
        {
            var result = 0;
            if (pozk > min && pozk < max)
            {
                result = 1;
            }
            else
            {
                if (pozk <= min)
                {
                    result = 0;
                }
                // When min is at or above max a value can meet both checks; this later check then
                // wins and 2 is returned.
                if (pozk >= max)
                {
                    result = 2;
                }
            }
            return result;
        }

        private static double[] Klip(double[] vector, double porog)
        {
            var result = new double[vector.Length];
            for (var j = 0; j < vector.Length; j++)
            {
                // Strictly above porog gives 1, the rest 0; used on speed, so a speed equal to the
                // limit counts as a stop.
                if (vector[j] > porog) result[j] = 1;
            }
            return result;
        }

        /// <summary>
        /// Links each event to the level-4 segment containing it, then the level-3 segment
        /// containing that one, and so on down to level 1. The bounds kept are from the last match;
        /// the lengths copied into pozk are from the first. With no match, segment 0 is used. Any
        /// exception is logged and the links built so far are returned.
        /// </summary>
        private List<LinkOzk> OzkToOzkV3(IList<Pozk> pozk, IList<FormularOzk> form1, IList<FormularOzk> form2,
            IList<FormularOzk> form3, IList<FormularOzk> form4)
        {
            var linksOzk = new List<LinkOzk>();
            try
            {
                int l = pozk.Count;

                // All links are created before any lookup, so an exception part-way still returns
                // one entry per run.
                for (int i = 0; i < l; i++)
                {
                    linksOzk.Add(new LinkOzk());
                }

                int l1 = form1.Count;
                int l2 = form2.Count;
                int l3 = form3.Count;
                int l4 = form4.Count;


                for (int i = 0; i < l; i++)
                {
                    int index1 = pozk[i].Index1;
                    int index2 = pozk[i].Index2;

                    // Run bounds in the compressed series.
                    linksOzk[i].PMin = index1;
                    linksOzk[i].PMax = index2;

                    int min4 = 0;
                    int max4 = 0;

                    int index = 0;
                    for (int j = 0; j < l4; j++)
                    {
                        int index14 = form4[j].Index1;
                        int index24 = form4[j].Index2;

                        // Inclusive containment: segment [3, 9] contains run [3, 9].
                        if (index1 >= index14 && index2 <= index24)
                        {
                            linksOzk[i].P4Min = index14;
                            linksOzk[i].P4Max = index24;
                            min4 = index14;
                            max4 = index24;
                            linksOzk[i].Links4.Add(j);

                            linksOzk[i].Form4.Add(form4[j]);
                            index++;
                        }
                    }

                    int min3 = 0;
                    int max3 = 0;

                    index = 0;
                    for (int j = 0; j < l3; j++)
                    {
                        int index13 = form3[j].Index1;
                        int index23 = form3[j].Index2;

                        // min4 and max4 stay 0 when no level-4 segment matched, so this then looks
                        // for a segment containing position 0.
                        if (min4 >= index13 && max4 <= index23)
                        {
                            linksOzk[i].P3Min = index13;
                            linksOzk[i].P3Max = index23;
                            min3 = index13;
                            max3 = index23;
                            linksOzk[i].Links3.Add(j);
                            linksOzk[i].Form3.Add(form3[j]);
                            index++;
                        }
                    }

                    int min2 = 0;
                    int max2 = 0;

                    index = 0;
                    for (int j = 0; j < l2; j++)
                    {
                        int index12 = form2[j].Index1;
                        int index22 = form2[j].Index2;

                        // Level 2 is matched against the last level-3 segment found.
                        if (min3 >= index12 && max3 <= index22)
                        {
                            linksOzk[i].P2Min = index12;
                            linksOzk[i].P2Max = index22;
                            min2 = index12;
                            max2 = index22;
                            linksOzk[i].Links2.Add(j);
                            linksOzk[i].Form2.Add(form2[j]);
                            index++;
                        }
                    }

                    index = 0;
                    for (int j = 0; j < l1; j++)
                    {
                        int index11 = form1[j].Index1;
                        int index21 = form1[j].Index2;

                        // Level 1 is matched against the last level-2 segment found.
                        if (min2 >= index11 && max2 <= index21)
                        {
                            linksOzk[i].P1Min = index11;
                            linksOzk[i].P1Max = index21;
                            linksOzk[i].Links1.Add(j);
                            linksOzk[i].Form1.Add(form1[j]);
                            index++;
                        }
                    }
                }

                for (var i = 0; i < l; i++)
                {
                    // Segment 0 stands in when nothing matched, so each level's list must be
                    // non-empty; an empty list throws, the exception is logged and runs not yet
                    // reached keep their previous lengths.
                    var index = linksOzk[i].Links4.Count > 0 ? linksOzk[i].Links4[0] : 0;
                    pozk[i].LslPseg4NormRkr = form4[index].Lotn;
                    index = linksOzk[i].Links3.Count > 0 ? linksOzk[i].Links3[0] : 0;
                    pozk[i].LslPseg3NormRkr = form3[index].Lotn;
                    index = linksOzk[i].Links2.Count > 0 ? linksOzk[i].Links2[0] : 0;
                    pozk[i].LslPseg2NormRkr = form2[index].Lotn;
                    index = linksOzk[i].Links1.Count > 0 ? linksOzk[i].Links1[0] : 0;
                    pozk[i].LslPseg1NormRkr = form1[index].Lotn;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
           
            return linksOzk;
        }

        /// <summary>
        /// Splits the clipped series into runs of equal level, one Pozk per run. A run closes at i
        /// when klip[i + 1] differs. The remaining run is closed at the last index using the level
        /// last entered. Level-0 runs are counted in countZero but dropped from the result.
        /// </summary>
        private void Ozk3(double[] klip, double[] arrMnpf, int lan, out int countMinus, out int countZero,
            out int countPlus, out List<Pozk> pozk)
        {
            var l = klip.Length;

            // Start of the run being built.
            var ind1 = 0;
            // 0 means a new run starts at the current sample.
            var index = 0;

            // Running number given to every closed run, level-0 runs included.
            var t = 1;
            // Level of the run being built, used to type the final run.
            var flagZ = 0;
            countMinus = 0;
            countPlus = 0;
            countZero = 0;

            var mOzk = new List<Pozk>();
            for (var i = 0; i < l; i++)
            {
                if (i == 0) flagZ = (int)klip[0];
                if (index == 0)
                {
                    index = 1;
                    ind1 = i;
                }

                // Transitions are only examined while i < l - 2, so a change between the last two
                // samples does not split a run.
                if (i < l - 2 && index == 1)
                {
                    // The current sample is the candidate end of the run.
                    var ind2 = i;
                    // Each recognised change between neighbours closes the run at i and sets the
                    // level of the next one; pairs not listed, such as equal levels or -2, do not
                    // close a run.
                    if (klip[i] == 0 && klip[i + 1] == 1)
                    {
                        countZero = countZero + 1;
                        index = 0;
                        Pozk ozk = GetrOzkFormular(ind1, ind2, arrMnpf, lan);
                        ozk.Count = t;
                        ozk.T = 0;
                        mOzk.Add(ozk);
                        t++;
                        flagZ = 1;
                    }
                    if (klip[i] == 0 && klip[i + 1] == -1)
                    {
                        countZero = countZero + 1;
                        index = 0;
                        Pozk ozk = GetrOzkFormular(ind1, ind2, arrMnpf, lan);
                        ozk.Count = t;
                        ozk.T = 0;
                        mOzk.Add(ozk);
                        t++;
                        flagZ = -1;
                    }

                    if (klip[i] == 1 && klip[i + 1] == 0)
                    {
                        index = 0;
                        countPlus = countPlus + 1;
                        Pozk positOzk = GetrOzkFormular(ind1, ind2, arrMnpf, lan);
                        positOzk.Count = t;
                        positOzk.T = 1;
                        mOzk.Add(positOzk);
                        t++;
                        flagZ = 0;
                    }
                    if (klip[i] == -1 && klip[i + 1] == 0)
                    {
                        index = 0;
                        countMinus = countMinus + 1;
                        Pozk negatOzk = GetrOzkFormular(ind1, ind2, arrMnpf, lan);
                        negatOzk.Count = t;
                        negatOzk.T = -1;
                        mOzk.Add(negatOzk);
                        t++;
                        flagZ = 0;
                    }

                    if (klip[i] == 1 && klip[i + 1] == -1)
                    {
                        index = 0;
                        countPlus = countPlus + 1;
                        Pozk positOzk = GetrOzkFormular(ind1, ind2, arrMnpf, lan);
                        positOzk.Count = t;
                        positOzk.T = 1;
                        mOzk.Add(positOzk);
                        t++;
                        flagZ = -1;
                    }
                    if (klip[i] == -1 && klip[i + 1] == 1)
                    {
                        index = 0;
                        countMinus = countMinus + 1;
                        Pozk negatOzk = GetrOzkFormular(ind1, ind2, arrMnpf, lan);
                        negatOzk.Count = t;
                        negatOzk.T = -1;
                        mOzk.Add(negatOzk);
                        t++;
                        flagZ = 1;
                    }
                }
                // At the last sample the open run is closed. For example, 0,0,1,1 gives a level-0
                // run [0, 1] and a level-1 run [2, 3].
                if (i == l - 1)
                {
                    var ind2 = l - 1;
                    var formularOzk = GetrOzkFormular(ind1, ind2, arrMnpf, lan);
                    formularOzk.Count = t;
                    switch (flagZ)
                    {
                        case -1:
                            countMinus = countMinus + 1;
                            formularOzk.T = -1;
                            break;
                        case 0:
                            countZero = countZero + 1;
                            formularOzk.T = 0;
                            break;
                        case 1:
                            countPlus = countPlus + 1;
                            formularOzk.T = 1;
                            break;
                    }
                    mOzk.Add(formularOzk);
                    t++;
                }
            }
            // Count keeps the numbering from before this filter, so kept runs can skip numbers,
            // such as 2, 4, 6.
            List<Pozk> pozk2 = mOzk.Where(o => o.T != 0).ToList();
            pozk = pozk2;
        }

        /// <summary>
        /// Shape figures of one run. S is the sum. Hmax is the peak on the side of S's sign.
        /// Hmax09Koord is the first absolute index whose magnitude reaches 90% of Hmax. The ratios
        /// are normalised by the run length l and by `lan`.
        /// </summary>
        private Pozk GetrOzkFormular(int ind1, int ind2, double[] arrMnpf, int lan)
        {
            var sform = new Pozk
            {
                Index1 = ind1,
                Index2 = ind2
            };
            // Slice of the series between the run's first and last index.
            var mas = arrMnpf.SubArray(ind1, ind2);
            sform.S = mas.Sum();
            // Hmax takes the maximum when S is zero or positive.
            sform.Hmax = (sform.S >= 0) ? mas.Max() : mas.Min();
            if (sform.S > 0)
                sform.T = 1;
            if (sform.S == 0)
                sform.T = 0;
            if (sform.S < 0)
                sform.T = -1;

            sform.Hmax09 = 0.9 * sform.Hmax;
            var ind1A = ind1;
            var k09 = 0;
            var flag09 = 1;
            var hmax09Koord = 0;
            // The peak itself reaches the 90% mark, so a non-empty slice always yields a position
            // inside the run.
            while (flag09 == 1)
            {
                if (k09 >= mas.Length)
                {
                    break;
                }
                if (Math.Abs(mas[k09]) >= Math.Abs(sform.Hmax09))
                {
                    hmax09Koord = ind1A;
                    flag09 = 0;
                }
                k09++;
                ind1A++;
            }
            sform.Hmax09Koord = hmax09Koord;
            // Run length counted inclusively; ind1 4 and ind2 9 give 6.
            var l = ind2 - ind1 + 1;
            sform.L = l;
            // Mean height; S 30 and l 6 give 5.
            sform.Hcp = sform.S / l;
            // Fill ratio against a rectangle of peak height; S 30, Hmax 10 and l 6 give 0.5.
            sform.PrPrS = sform.S / (sform.Hmax * l);
            var hmax05 = sform.Hmax * 0.5;
            sform.Hmax05 = hmax05;

            int countSled; //Counter
            List<double> la;
            // Runs of samples beyond half the peak, with their lengths.
            SubSled(sform.Hmax05, mas, out countSled, out la);
            sform.Count05 = countSled;
            // Longest of those runs; SubSled lists at least one length, so Max has a value.
            sform.Lmax = la.Max();
            // S is summed again after Lsr is taken; both use the same slice, so the value does not
            // change.
            sform.Lsr = sform.S / sform.Hmax;
            sform.S = mas.Sum();
            // Continuing the example with lan 3: Lsr 3, Lsrotn 0.5, LsrotnAn 1 and PrPrh 0.5.
            sform.Lsrotn = sform.Lsr / l;
            sform.LsrotnAn = sform.Lsr / lan;
            sform.PrPrh = sform.Hcp / sform.Hmax;
            sform.PrL = sform.Lmax / l;

            return sform;
        }

        /// <summary>
        /// Same run splitting as Ozk3, but it records only position, length, centre and length
        /// relative to `lan`. For example, L = 6 and lan = 3 give Lotn = 2.
        /// </summary>
        private static OzkResult Ozk3Sf(double[] klip, int lan)
        {
            var l = klip.Length;

            var formOzk = new List<FormularOzk>();
            var ind1 = 0;
            var ind2 = 0;
            var flag1 = 0;

            var t = 1;

            var countPlus = 0;
            var countMinus = 0;
            var countZero = 0;
            var flagZ = 0;

            for (var i = 0; i < l; i++)
            {
                if (i == 0) flagZ = (int)klip[0];
                if (flag1 == 0)
                {
                    flag1 = 1;
                    ind1 = i;
                }

                // Run splitting follows the same transition rules as Ozk3.
                if (i < l - 2 && flag1 == 1)
                {
                    ind2 = i;
                    if (klip[i] == 0 && klip[i + 1] == 1)
                    {
                        countZero = countZero + 1;
                        flag1 = 0;
                        var ozk = new FormularOzk();

                        ozk.Index1 = ind1;
                        ozk.Index2 = ind2;
                        ozk.L = ind2 - ind1 + 1;
                        // Math.Round rounds halves to even, so L 5 adds 2 and L 6 adds 3; with
                        // ind1 4 the centres are 5 and 6.
                        ozk.Center = ind1 + (int)Math.Round((ozk.L / 2.0)) - 1;
                        // Run length as a fraction of lan.
                        ozk.Lotn = ozk.L / (double)lan;
                        ozk.T = 0;
                        formOzk.Add(ozk);
                        t++;
                        flagZ = 1;
                    }
                    if (klip[i] == 0 && klip[i + 1] == -1)
                    {
                        countZero = countZero + 1;
                        flag1 = 0;

                        var ozk = new FormularOzk();

                        ozk.Index1 = ind1;
                        ozk.Index2 = ind2;
                        ozk.L = ind2 - ind1 + 1;
                        ozk.Center = ind1 + (int)Math.Round((ozk.L / 2.0)) - 1;
                        ozk.Lotn = ozk.L / (double)lan;
                        ozk.T = 0;
                        formOzk.Add(ozk);
                        t++;
                        flagZ = -1;
                    }

                    if (klip[i] == 1 && klip[i + 1] == 0)
                    {
                        flag1 = 0;
                        countPlus = countPlus + 1;
                        var positOzk = new FormularOzk();

                        positOzk.Index1 = ind1;
                        positOzk.Index2 = ind2;
                        positOzk.L = ind2 - ind1 + 1;
                        positOzk.Center = ind1 + (int)Math.Round((positOzk.L / 2.0)) - 1;
                        positOzk.Lotn = positOzk.L / (double)lan;
                        positOzk.T = 1;
                        formOzk.Add(positOzk);
                        t++;
                        flagZ = 0;
                    }
                    if (klip[i] == -1 && klip[i + 1] == 0)
                    {
                        flag1 = 0;
                        countMinus = countMinus + 1;
                        var negatOzk = new FormularOzk();

                        negatOzk.Index1 = ind1;
                        negatOzk.Index2 = ind2;
                        negatOzk.L = ind2 - ind1 + 1;
                        negatOzk.Center = ind1 + (int)Math.Round((negatOzk.L / 2.0)) - 1;
                        negatOzk.Lotn = negatOzk.L / (double)lan;
                        negatOzk.T = -1;
                        formOzk.Add(negatOzk);
                        t++;
                        flagZ = 0;
                    }

                    if (klip[i] == 1 && klip[i + 1] == -1)
                    {
                        flag1 = 0;
                        countPlus = countPlus + 1;
                        var positOzk = new FormularOzk();

                        positOzk.Index1 = ind1;
                        positOzk.Index2 = ind2;
                        positOzk.L = ind2 - ind1 + 1;
                        positOzk.Center = ind1 + (int)Math.Round((positOzk.L / 2.0)) - 1;
                        positOzk.Lotn = positOzk.L / (double)lan;
                        positOzk.T = 1;
                        formOzk.Add(positOzk);
                        t++;
                        flagZ = -1;
                    }
                    if (klip[i] == -1 && klip[i + 1] == 1)
                    {
                        flag1 = 0;
                        countMinus = countMinus + 1;
                        var negatOzk = new FormularOzk();

                        negatOzk.Index1 = ind1;
                        negatOzk.Index2 = ind2;
                        negatOzk.L = ind2 - ind1 + 1;
                        negatOzk.Center = ind1 + (int)Math.Round((negatOzk.L / 2.0)) - 1;
                        negatOzk.Lotn = negatOzk.L / (double)lan;
                        negatOzk.T = -1;
                        formOzk.Add(negatOzk);
                        t++;
                        flagZ = 1;
                    }
                }
                if (i == l - 1)
                {
                    var formularOzk = new FormularOzk();
                    switch (flagZ)
                    {
                        case -1:
                            countMinus = countMinus + 1;
                            formularOzk.T = -1;
                            break;
                        case 0:
                            countZero = countZero + 1;
                            formularOzk.T = 0;
                            break;
                        case 1:
                            countPlus = countPlus + 1;
                            formularOzk.T = 1;
                            break;
                    }
                    formularOzk.Index1 = ind1;
                    // Index2 of the closing run is set to l, one past the last index.
                    formularOzk.Index2 = l;
                    formularOzk.L = ind2 - ind1 + 1;
                    formularOzk.Center = ind1 + (int)Math.Round(formularOzk.L / 2.0) - 1;
                    formularOzk.Lotn = formularOzk.L / (double)lan;

                    formOzk.Add(formularOzk);
                }
            }

            // Level-0 runs are dropped; the counts still include them.
            List<FormularOzk> formOzk2 = formOzk.Where(o => o.T != 0).ToList();
            return new OzkResult {CountMinus = countMinus, CountPlus = countPlus, CountZero = countZero, FormularsOzk = formOzk2};
        }

        /// <summary>
        /// Splits rkr into fragments of lFragm samples and takes a histogram median of each. It
        /// then interpolates linearly between fragment centres and holds the first and last median
        /// flat to the ends. The last fragment takes the remainder. An extra fragment is counted
        /// only when the remainder exceeds half of lFragm.
        /// </summary>
        private double[] MeFunc(double[] rkr, int lFragm)
        {
            var me = new double[0];

            var len = rkr.Length;
            // Whole fragments and remainder: len 27 and lFragm 10 give fix 2, ost 7 and cen 5; 7
            // is above 5, so there are three fragments.
            double fix = Math.Truncate((double)len / (double)lFragm);
            double ost = (len) - (lFragm * fix);
            var cen = Math.Round((double)lFragm / 2);
            int l = (int)fix;


            // With len 23 the remainder 3 is not above 5, so two fragments remain and the last
            // runs from 10 to 22.
            if (ost > Math.Round((double)lFragm / 2))
            {
                l = l + 1;
            }

            var meforms = new List<MeForm>();
            int ind1 = 0;
            for (int i = 0; i < l; i++)
            {
                // Every fragment but the last has exactly lFragm samples and its centre cen - 1
                // past its start, for example 4 for [0, 9].
                if (i < l - 1)
                {
                    int ind2 = ind1 + lFragm - 1;
                    double centr = ind1 + cen - 1;
                    var a = VectorHelper.GetSubArray(rkr, ind1, ind2);
                    int medium = HistRkrFragment(a, 40);
                    var meform = new MeForm();
                    meform.X1 = ind1;
                    meform.X2 = ind2;
                    meform.XMe = centr;
                    meform.Me = medium;
                    meforms.Add(meform);
                    ind1 = ind2 + 1;
                }
                // The last fragment ends at len - 1 and its centre is counted back from that end,
                // for example 18 for [10, 22].
                if (i == l - 1)
                {
                    int ind2 = len - 1;
                    double centr = ind2 - cen + 1;
                    var a = rkr.SubArray(ind1, ind2);
                    int medium = HistRkrFragment(a, 40);
                    var me2 = new MeForm();
                    me2.X1 = ind1;
                    me2.X2 = ind2;
                    me2.XMe = centr;
                    me2.Me = medium;
                    meforms.Add(me2);
                }
            }

            // Fills every sample between neighbouring centres by interpolation.
            for (int i = 0; i < l - 1; i++)
            {
                ind1 = (int)meforms[i].XMe;
                int ind2 = (int)meforms[i + 1].XMe;
                int kk = ind1;
                double y1 = meforms[i].Me;
                double y2 = meforms[i + 1].Me;
                int l2 = ind2 - ind1 + 1;
                double[] yy = new double[l2];
                for (int j = 0; j < l2; j++)
                {
                    // Linear interpolation between neighbouring fragment centres. For example, y1
                    // = 2 at 10 and y2 = 6 at 14 give 4 at 12.
                    yy[j] = ((y2 - y1) / (ind2 - ind1)) * (kk - ind1) + y1;
                    kk++;
                }
                VectorHelper.SetArrayToSubArray(ref me, yy, ind1, ind2);
            }
            // From 0 up to the first centre the first median is held.
            if (meforms.Count > 0)
            {
                int xx = (int)meforms[0].XMe;
                VectorHelper.SetValueToSubArray(ref me, meforms[0].Me, 0, xx);
            }
            // From the last centre to the end the last median is held. When no fragment is built,
            // for example len 4 and lFragm 10, an empty array is returned.
            if (meforms.Count > 0 && meforms.Count >= l - 1)
            {
                int xx = (int)meforms[l - 1].XMe;
                VectorHelper.SetValueToSubArray(ref me, meforms[l - 1].Me, xx, len - 1);
            }

            return me;
        }

        /// <summary>
        /// Histogram of truncated values over bins -40..40, with values beyond ±40 folded into the
        /// end bins. It returns the first bin at which the cumulative count reaches half the sample
        /// count. The return is offset by one: the zero bin maps to 1, which is why the caller
        /// subtracts 1 from every element.
        /// </summary>
        private int HistRkrFragment(double[] rkr, int histLengthParam)
        {
            var medium = 0;
            // 81 bins for histLengthParam 40: -40 to -1, zero, then 1 to 40.
            var hist = new double[histLengthParam * 2 + 1];
            var histMinus = new double[histLengthParam];
            var histPlus = new double[histLengthParam];
            var countZero = 0;
            var l = hist.Length;
            var l2 = rkr.Length;
            try
            {
                for (var i = 0; i < l2; i++)
                {
                    // Truncation toward zero sends both 0.9 and -0.9 to the zero bin.
                    var rkrInt = (int)Math.Truncate(rkr[i]);
                    if (rkrInt == 0)
                    {
                        countZero++;
                    }
                    if (rkrInt > 0)
                    {
                        // Values of 40 and above share the top bin.
                        if (Math.Abs(rkrInt) >= histLengthParam)
                        {
                            rkrInt = histLengthParam;
                        }
                        histPlus[rkrInt - 1] += 1;
                    }

                    if (rkrInt < 0)
                    {
                        int index;

                        if (Math.Abs(rkrInt) >= histLengthParam)
                        {
                            index = 0;
                        }
                        else
                        {
                            // -1 lands in histMinus[39] and -39 in histMinus[1]; -40 and below
                            // share histMinus[0].
                            index = histLengthParam - Math.Abs(rkrInt);
                        }
                        histMinus[index] += 1;
                    }
                }
                VectorHelper.SetArrayToSubArray(ref hist, histMinus, 0, histLengthParam - 1);
                hist[histLengthParam] = countZero;
                VectorHelper.SetArrayToSubArray(ref hist, histPlus, histLengthParam + 1, l - 1);

                var k = 0;
                var i2 = 0;
                // Half the sample count, rounded down, for example 3 for 7 samples. With 0 or 1
                // samples the loop is skipped and 0 is returned.
                var l23 = l2 / 2;
                while (k < l23)
                {
                    if (i2 >= hist.Length)
                    {
                        var msg = string.Format("HistRkrFragment - index = {0} > hist.Length {1}", i2, hist.Length);
                        // Shows a message box and logs the same text at Info level.
                        System.Windows.Forms.MessageBox.Show(msg);
                        _logger.Info(msg);
                        return medium;
                    }
                    // For samples 0, 0, 0, 2, 2 the target is 2; the negative bins add nothing,
                    // the zero bin brings the count to 3, and medium becomes 1.
                    k += (int)hist[i2];
                    medium = i2 - (histLengthParam - 1);
                    i2++;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            return medium;

        }


        /// <summary>
        /// Each call overwrites every element of engineFlag. When several channels are enabled, the
        /// last enabled channel's minimum decides the result.
        /// </summary>
        private void EngineMinMaxFilter(ref double[] engineFlag, List<RoutePoint> points, double[] analogValues,
            double analogMin, double analogMax)
        {
            for (var i = 0; i < points.Count; i++)
            {
                if (!UseEngineBit)
                {
                    // Inclusive range; with min 50 and max 400, 30 gives 0, 200 gives 1 and 450
                    // gives 0.
                    if (analogValues[i] < analogMin || analogValues[i] > analogMax)
                    {
                        engineFlag[i] = 0;
                    }
                    else
                    {
                        engineFlag[i] = 1;
                    }
                }
                else
                {
                    // With the engine bit the logged flag is copied and the range is not checked.
                    engineFlag[i] = points[i].EngineFlag ? 1 : 0;
                }
            }
        }

        /// <summary>
        /// In every run of ignition-on samples longer than one sample, clears the first and last
        /// sample. For example, 0,1,1,1,0 becomes 0,0,1,0,0. A run that reaches the end of the
        /// array is left as it is.
        /// </summary>
        private static void EngineFilter(ref double[] engineFlag)
        {
            var tStart = 0;
            var tStop = 0;
            var start = false;
            for (var i = 0; i < engineFlag.Length; i++)
            {
                // Only exactly 1 counts as on.
                var engine = (engineFlag[i] == 1);
                if (start)
                {
                    if (!engine)
                    {
                        start = false;
                        // A one-sample run never moves tStop past tStart and is kept; a two-sample
                        // run, as in 0,1,1,0, loses both samples.
                        if (tStop > tStart)
                        {
                            engineFlag[tStart] = 0;
                            engineFlag[tStop] = 0;
                        }
                    }
                    else
                    {
                        tStop = i;
                    }
                }
                else
                {
                    if (!engine) continue;
                    start = true;
                    tStart = i;
                }
            }
        }

        /// <summary>
        /// Clears the ignition flag on every point whose summed sensor value lies outside [min,
        /// max]. The flags on `points` are changed in place.
        /// </summary>
        private static void EngineFromFuelFilter(double min, double max, double[] analogValue, IList<RoutePoint> points)
        {
            for (int i = 0; i < analogValue.Length; i++)
            {
                double value = analogValue[i];
                // Inclusive bounds: a sum of exactly min or max keeps the flag.
                if (value < min || value > max)
                {
                    points[i].EngineFlag = false;
                }
            }
        }
        /// <summary>
        /// Clears the ignition flag on a rising edge. It also clears the following samples until
        /// `span` of elapsed time has accumulated, so short ignition bursts are dropped. The flags
        /// on `points` are changed in place.
        /// </summary>
        private static void EngineFilter(TimeSpan span, IList<RoutePoint> points)
        {
            var tStart = false;
            var tStop = false;
            var tempStart = new TimeSpan();
            var tempStop = new TimeSpan();
            for (int i = 0; i < points.Count; i++)
            {
                var engine = points[i].EngineFlag;
                // A rising edge is cleared and starts the timing.
                if (engine && !tStart)
                {
                    tStart = true;
                    tempStart = new TimeSpan();
                    tStop = false;
                    points[i].EngineFlag = false; //прореживание первого фронта
                }
                else
                {
                    // An off sample ends the timing, so the next on sample is a new rising edge.
                    if (!engine && !tStop)
                    {
                        tStop = false;
                        tempStop = new TimeSpan();
                        tStart = false;
                    }
                    if (tStart)
                    {
                        //накапливаем время но пока в кеше
                        tempStart += points[i].DateTime - points[i - 1].DateTime;
                        // With span 60 s and on-samples every 20 s, the edge and the next two are
                        // cleared, and the sample at 60 s is the first kept.
                        if (tempStart < span)
                        {
                            points[i].EngineFlag = false;
                        }
                    }

                    if (tStop)
                    {
                        tempStop += points[i].DateTime - points[i - 1].DateTime;
                        if (tempStop < span)
                        {
                            points[i].EngineFlag = true;
                        }
                    }
                }
            }
        }

        private double[] NormDatTopl(double[] Udt, double[] Uakk)
        {
            var un = new double[Udt.Length];
            for (int i = 0; i < un.Length; i++)
            {
                // Element-wise ratio, for example 6 over 12 gives 0.5; a zero numerator gives 0
                // without dividing.
                if (Udt[i] == 0)
                {
                    un[i] = 0;
                }
                else
                {
                    un[i] = Udt[i] / Uakk[i];
                }
            }
            return un;
        }

        private double[] CountOilRule(double[] unorm)
        {
            var h1 = new double[unorm.Length];
            for (int i = 0; i < unorm.Length; i++)
            {
                // For example 0.35 gives 1000 × 0.30 / 3 = 100, and 0.05 gives 0.
                h1[i] = 1000 * (unorm[i] - 0.05) / 3;

            }
            return h1;
        }

        private void DrawTarirovka(double[] fuel, double[] ain)
        {
            // One line pane with fuel on X and ain on Y.
            AddSubPlot("Тарировочная кривая", fuel, ain, Color.Blue, "Значения АЦП", "Топливо, л", XAxisType.Double);
        }

        /// <summary>
        /// Every overload appends a new pane to Panes and returns it; panes stay in the order
        /// added.
        /// </summary>
        private Pane AddSubPlot(string title, object x, object y, Color color, string xt, string yt, XAxisType xat)
        {
            var pane = new Pane
            {
                Title = title,
                XTitle = xt,
                YTitle = yt,
                XAxisType = xat
            };
            pane.Plots.Add(new Plot { Title = title, X = x, Y = y, Color = color, PlotType = PlotType.Line });
            Panes.Add(pane);
            return pane;
        }

        public Pane AddSubPlot(object x, object y, Color color, string xt, string yt, XAxisType xat, string title)
        {
            return AddSubPlot(title, x, y, color, xt, yt, xat);
        }

        /// <summary>
        /// The new pane gets its own line first and then the plots of p; p itself is not added to
        /// Panes.
        /// </summary>
        public void AddSubPlot(Pane p, object x, object y, Color color, string xt, string yt, XAxisType xat,
            string title)
        {
            var pane = AddSubPlot(title, x, y, color, xt, yt, xat);
            pane.Plots.AddRange(p.Plots);
        }

        /// <summary>
        /// Two lines on one pane, both titled with the pane title.
        /// </summary>
        private Pane AddSubPlot(string title, object x1, object y1, Color color1, object x2, object y2, Color color2,
            string xt, string yt, XAxisType xat)
        {
            var pane = new Pane
            {
                Title = title,
                XTitle = xt,
                YTitle = yt,
                XAxisType = xat
            };
            pane.Plots.Add(new Plot { Title = title, X = x1, Y = y1, Color = color1, PlotType = PlotType.Line });
            pane.Plots.Add(new Plot { Title = title, X = x2, Y = y2, Color = color2, PlotType = PlotType.Line });
            Panes.Add(pane);
            return pane;
        }

        /// <summary>
        /// Same as the single-line form but drawn as sticks.
        /// </summary>
        private Pane AddSubPlotStick(string title, object x, object y, Color color, string xt, string yt, XAxisType xat)
        {
            var pane = new Pane
            {
                Title = title,
                XTitle = xt,
                YTitle = yt,
                XAxisType = xat
            };
            pane.Plots.Add(new Plot { Title = title, X = x, Y = y, Color = color, PlotType = PlotType.Stick });
            Panes.Add(pane);
            return pane;
        }

        /// <summary>
        /// Seconds since DateTime.MinValue. Converting back with TimeSpan.FromSeconds rounds to
        /// whole milliseconds on .NET Framework.
        /// </summary>
        private static double[] TimeToDouble(DateTime[] dt)
        {
            var len = dt.Length;
            var t = new double[len];
            for (var i = 0; i < len; i++)
            {
                // For example one second after DateTime.MinValue, 10,000,000 ticks, gives 1.0.
                t[i] = TimeSpan.FromTicks(dt[i].Ticks).TotalSeconds;
            }
            return t;
        }

        /// <summary>
        /// Replaces timestamps after a gap of more than 400 s, or after a backward step, with a
        /// linear ramp between the good neighbours. For example, 0, 1000, 1100, 20 becomes 0, 6.67,
        /// 13.33, 20.
        /// </summary>
        private double[] IrregularDataCorrect(double[] tin)
        {
            var l = tin.Length;
            var subL = new int[l];
            var tOut = (double[])tin.Clone();
            var count = 0;
            for (var i = 1; i < l; i++)
            {
                var dTti = tin[i] - tin[i - 1];
                // A step over 400 s, or a backward step, marks the later sample as bad.
                if (dTti > 400 || dTti < 0)
                {
                    subL[i] = 1;
                    count++;
                }
            }
            // A bad stretch that reaches the end of the array is never closed, so its values stay
            // as they were.
            if (count > 0)
            {
                int indi = -1;
                int indf = -1;
                for (var i = 1; i < l; i++)
                {

                    // indi is the last good sample before a bad stretch.
                    if (subL[i] == 1 && subL[i - 1] == 0)
                    {
                        indi = i - 1;
                    }
                    // indf is the first good sample after it; the stretch between is filled with
                    // evenly spaced values.
                    if (subL[i] == 0 && subL[i - 1] == 1)
                    {
                        indf = i;
                        var l1 = indf - indi;
                        double a = Math.Abs((tin[indi] - tin[indf]) / l1);
                        for (int j = 1; j < l1; j++)
                        {
                            tOut[indi + j] = tin[indi] + a * j;
                        }
                    }
                }
            }
            return tOut;
        }

        /// <summary>
        /// Two panes over raw sample times: summed readings, and the engine flag as sticks.
        /// </summary>
        private void DrawIn(DateTime[] x, double[] fuel, double[] deltaTti, double[] zag1)
        {
            AddSubPlot("Объем топлива (Первичная дискретизация)", x, fuel, Color.Blue, "Дата/Время", "Топливо, л", XAxisType.DateTime);
            AddSubPlotStick("Признак Зажигание 1 (Первичная дискретизация)", x, zag1, Color.Blue, "(i)", "Зажигание 1(i)", XAxisType.DateTime);
        }

        private bool DecodeEngine(double value)
        {
            // Only exactly 1 is on; 0.5 or -2 count as off.
            return value == 1;
        }

        public int GetEngineOffCount(Formular f)
        {
            return GetEngineState(f, false);
        }

        public int GetEngineOnCount(Formular f)
        {
            return GetEngineState(f, true);
        }

        private int GetEngineState(Formular f, bool state)
        {
            var result = 0;
            // Counts the window's samples whose flag equals state.
            for (var i = 0; i < f.EngineFlag.Count; i++)
            {
                if (f.EngineFlag[i] == state)
                {
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// Window averages and Zag2 at the window centres.
        /// </summary>
        private void DrwPeredeskr(DateTime[] xd, double[] td, double[] zag2, double[] count)
        {
            AddSubPlot("Группированные значения показаний топлива (во вторичных формулярах)", xd, td, Color.Blue, "(k)", "Топливо(k)", XAxisType.DateTime);
            AddSubPlotStick("Признак Зажигание 2 (во вторичных формулярах)", xd, zag2, Color.Blue, "(k)", "Зажигание 2(k)", XAxisType.DateTime);
        }

        /// <summary>
        /// Three panes over window centres: Zcount, Zcount1 and Group.
        /// </summary>
        private void DrawStat1(DateTime[] xd, double[] zCount, double[] zCount1, double[] group)
        {
            AddSubPlot("Общее число изменений признака \"Зажигание 1\" в 5-ти минутных интервалах", xd, zCount, Color.Blue, "(k)", "EngineCount", XAxisType.DateTime);
            AddSubPlot("Число первичных отсчетов с включенным \"Зажиганием 1\" в интервалах вторичной дискретизации", xd, zCount1, Color.Blue, "(k)", "EngineOnCount(k)", XAxisType.DateTime);
            AddSubPlot("Маркировка подпоследовательностей вторичных формуляров (Номера подпоследовательностей вторичных формуляров)", xd, group, Color.Blue, "(k)", "Group(k)", XAxisType.DateTime);
        }

        /// <summary>
        /// Four panes over window centres for the per-window counts.
        /// </summary>
        private void DrawStat2(DateTime[] xd, double[] propusk, double[] zCount1, double[] zCount, double[] nobK)
        {
            AddSubPlot("Пропуски отсчетов в 5-ти минутных интервалах", xd, propusk, Color.Blue, "(k)", "Пропуски", XAxisType.DateTime);
            AddSubPlot("Число первичных отсчетов с включенным \"Зажиганием 1\" в интервалах вторичной дискретизации", xd, zCount1, Color.Blue, "(k)", "EngineOnCount(k)", XAxisType.DateTime);
            AddSubPlot("Общее число изменений признака \"Зажигание 1\" в 5-ти минутных интервалах", xd, zCount, Color.Blue, "(k)", "EngineCount", XAxisType.DateTime);
            AddSubPlot("Отношение числа первичных отсчетов с \"Заж_1 == 1\" к общему числу первичных отсчетов в интервалах вторичной дискретизации)", xd, nobK, Color.Blue, "(k)", "n_z_1_=_1 (k)/n_о_б_щ (k)", XAxisType.DateTime);
        }

        /// <summary>
        /// Three panes over window centres for the per-window counts.
        /// </summary>
        private void DrawStat3(DateTime[] xd, double[] ZCount1, double[] Count, double[] Nob_k)
        {
            AddSubPlot("Число первичных отсчетов с включенным \"Зажиганием 1\" в интервалах вторичной дискретизации", xd, ZCount1, Color.Blue, "(k)", "EngineOnCount(k)", XAxisType.DateTime);
            AddSubPlot("Число первичных отсчетов в интервалах вторичной дискретизации", xd, Count, Color.Blue, "(k)", "n_о_б_щ (k)", XAxisType.DateTime);
            AddSubPlot("Отношение числа первичных отсчетов с \"Заж_1 == 1\" к общему числу первичных отсчетов в интервалах вторичной дискретизации)", xd, Nob_k, Color.Blue, "(k)", "n_z_1_=_1 (k)/n_о_б_щ (k)", XAxisType.DateTime);
        }

        private List<int> FindZag2EqOn(double[] zag2)
        {
            var zag2OnIndexes = new List<int>();
            for (var i = 0; i < zag2.Length; i++)
            {
                // Positions holding exactly 1, in ascending order.
                if (zag2[i] == 1)
                {
                    zag2OnIndexes.Add(i);
                }
            }
            return zag2OnIndexes;
        }


        /// <summary>
        /// Subtracts the local median only from negative differences; non-negative values pass
        /// unchanged.
        /// </summary>
        private static double[] Centrirovanie(double[] krRazn, double[] me)
        {
            var res = new double[krRazn.Length];
            var indMe = 0;
            for (var i = 0; i < krRazn.Length; i++)
            {
                // indMe moves with i, so me is read at the same position; -3 with median 1 gives
                // -4, while 2 stays 2. Past the end of me values are copied.
                if (indMe < krRazn.Length)
                {
                    if (me.Length > indMe)
                    {
                        if (krRazn[i] < 0)
                        {
                            res[i] = krRazn[i] - me[indMe];
                        }
                        else
                        {
                            res[i] = krRazn[i];
                        }
                    }
                    else
                    {
                        res[i] = krRazn[i];
                    }
                    indMe++;

                }
            }
            return res;
        }

        /// <summary>
        /// Sliding median over `app` samples, using a padded copy of the input. The result has the
        /// same length as the input. For example, app = 5 gives indCetr = 3, so the third of five
        /// sorted values is taken. app = 0 returns a copy.
        /// </summary>
        private double[] MedFiltr(double[] array, int app)
        {
            if (app == 0)
            {
                return (double[])array.Clone();
            }
            var len = array.Length;
            // Padded length: len + app - 1.
            var d = len + app - 1;
            var out1 = new double[d];
            // Centre rank: app 5 gives 3, and app 4 also gives 3, so even windows take the upper
            // middle value.
            var koef = app / 2.0;
            var indCetr = (int)(Math.Truncate(koef)) + 1;
            var j = 0;

            // middle of the array along 'axix'
            for (var i = (indCetr - 1 - 1); i < d - indCetr; i++)
            {
                if (j < array.Length)
                {
                    out1[i] = array[j];
                }
                j++;
            }

            // middle of the left part along 1-st dimension
            for (var i = 0; i < indCetr - 2; i++)
            {
                out1[i] = array[i];
            }

            // middle of the right part along 1-st dimension
            var m = d - 1 - indCetr;
            for (var i = len - 1 - indCetr; i <= len - 1; i++)
            {
                if (i >= 0)
                {
                    out1[m] = array[i];
                    m++;
                }

            }
            var k = 0;
            var out2 = new double[len];
            for (var i = 0; i < out2.Length; i++)
            {
                // Output i takes the window out1[i .. i + app - 1] of the padded copy.
                var temp = new double[app];
                var t = 0;
                for (var j2 = i; j2 < (i + app); j2++)
                {
                    temp[t] = out1[j2];
                    t += 1;
                }
                var arr1 = Sort(temp);
                if (k < out2.Length)
                {
                    // The indCetr-th smallest value of the window.
                    out2[k] = arr1[indCetr - 1];
                }
                k++;
            }
            var result = new double[len];
            for (var i = 0; i < len; i++)
            {
                result[i] = out2[i];
            }
            return result;
        }

        /// <summary>
        /// Ascending bubble sort on a copy; the input is not changed.
        /// </summary>
        public double[] Sort(double[] input)
        {
            var res = (double[])input.Clone();
            var n = res.Length;

            for (var i = n - 1; i >= 0; i--)
            {
                // Each pass carries the largest remaining value to position i; 3, 1, 2 becomes 1,
                // 2, 3.
                for (var j = 1; j <= i; j++)
                {
                    if (res[j - 1] <= res[j]) continue;
                    var d = res[j - 1];
                    res[j - 1] = res[j];
                    res[j] = d;
                }
            }
            return res;
        }

        private void DrawStat7(List<AvgFuelZag1> vTsr1)
        {
            // Plots the list as given, so it shows any trimming already done.
            var vTsr2 = new double[vTsr1.Count];
            var xd1 = new DateTime[vTsr1.Count];
            for (int i = 0; i < vTsr1.Count; i++)
            {
                vTsr2[i] = vTsr1[i].Value;
                xd1[i] = vTsr1[i].Date;
            }

            AddSubPlot(FuelGraphTimeName, xd1, vTsr2, Color.Blue, "Дата/Время", "Топливо, л", XAxisType.DateTime);
        }

        private void DrawStat7()
        {
            // Variant that plots FuelValues instead of AvgFuelZag1.
            var vTsr2 = new double[FuelValues.Length];
            var xd1 = new DateTime[FuelValues.Length];
            for (int i = 0; i < FuelValues.Length; i++)
            {
                vTsr2[i] = FuelValues[i].ControlValue;
                xd1[i] = FuelValues[i].Date;
            }

            AddSubPlot(FuelGraphTimeName, xd1, vTsr2, Color.Blue, "Дата/Время", "Топливо, л", XAxisType.DateTime);
        }

        /// <summary>
        /// Maps each value to 1 above max, -1 below -min and 0 in between. The initial -2 survives
        /// only for NaN, because NaN fails every comparison.
        /// </summary>
        private double[] Klipirovanie_v2(double[] arrMnpf, double max, double min)
        {
            var l = arrMnpf.Length;
            var klip = new double[l];
            for (var j = 0; j < l; j++)
            {
                klip[j] = -2;
            }

            for (var i = 0; i < l; i++)
            {
                var arrv = arrMnpf[i];
                if (arrv > max)
                {
                    klip[i] = 1;
                }
                if (arrv < -min)
                {
                    klip[i] = -1;
                }
                // Inclusive band; with max 20 and min 10, 25 gives 1, -15 gives -1, and -10 and 20
                // give 0.
                if (arrv <= max && arrv >= -min)
                {
                    klip[i] = 0;
                }
            }

            return klip;
        }

        /// <summary>
        /// Alternative run splitter: a run starts on a step away from 0 and is emitted when it
        /// ends, and zero stretches produce no entry.
        /// </summary>
        private void OZK_2(double[] Klip, double[] arrMNPF, int Lan, out int CountMinus, out int CountZero, out int CountPlus, out List<Pozk> pozk)
        {
            CountMinus = 0;
            CountZero = 0;
            CountPlus = 0;
            pozk = new List<Pozk>();
            var ind1 = 0;
            var ind2 = 0;
            var flag = 0;

            var l = arrMNPF.Length;
            // Stops at l - 2 so Klip[i + 1] stays in range, and Klip must be at least as long as
            // arrMNPF; a run still open at the last sample is not emitted.
            for (var i = 0; i < l - 1; i++)
            {
                // A series that starts away from 0 opens a run at position 0.
                if (i == 0)
                {
                    if (Klip[0] == 0)
                    {
                        flag = 0;
                    }
                    if (Klip[0] != 0)
                    {
                        ind1 = 0;
                        flag = 1;
                    }
                }

                if (flag == 0)
                {
                    if (Klip[i] == 0 && Klip[i + 1] == 1)
                    {
                        CountPlus = CountPlus + 1;
                        flag = 1;
                        ind1 = i + 1;
                    }
                    if (Klip[i] == 0 && Klip[i + 1] == -1)
                    {
                        CountMinus = CountMinus + 1;
                        flag = 1;
                        ind1 = i + 1;
                    }
                }

                if (flag != 1) continue;

                // The current sample is the candidate end of the open run.
                ind2 = i;
                if (Klip[i] == 1 && Klip[i + 1] == 0)
                {
                    flag = 0;
                    CountZero = CountZero + 1;
                    var pozkz = new Pozk();
                    pozkz.Index1 = ind1;
                    pozkz.Index2 = ind2;
                    var masPq = VectorHelper.GetSubArray(arrMNPF, ind1, ind2);
                    pozkz.S = VectorHelper.Summ(masPq);
                    pozkz.Hmax = (pozkz.S >= 0) ? VectorHelper.Max(masPq) : VectorHelper.GetMin(masPq);
                    var l1 = ind2 - ind1 + 1;
                    pozkz.Hcp = pozkz.S / l1;
                    pozkz.PrPrh = pozkz.Hcp / pozkz.Hmax;
                    pozkz.PrPrS = pozkz.S / (pozkz.Hmax * l1);
                    var x = pozkz.Hmax * 0.5;
                    pozkz.Hmax05 = x;
                    if (pozkz.S > 0)
                    {
                        pozkz.T = 1;
                    }
                    int c = 0;
                    List<double> la = new List<double>();
                    SubSled(pozkz.Hmax05, masPq, out c, out la);
                    pozkz.Count05 = c;
                    pozkz.Lmax = VectorHelper.GetMax(la);
                    pozkz.PrL = pozkz.Lmax / l1;
                    pozkz.Lsr = pozkz.S / pozkz.Hmax;
                    pozkz.Lsrotn = pozkz.Lsr / l1;
                    pozkz.LsrotnAn = pozkz.Lsr / Lan;
                    pozk.Add(pozkz);
                    // Count is the run's zero-based position in pozk.
                    pozkz.Count = pozk.Count - 1;
                }
                if (Klip[i] == -1 && Klip[i + 1] == 0)
                {
                    flag = 0;
                    CountZero = CountZero + 1;
                    var pozkz = new Pozk();
                    pozkz.Index1 = ind1;
                    pozkz.Index2 = ind2;
                    var masPq = VectorHelper.GetSubArray(arrMNPF, ind1, ind2);
                    pozkz.S = VectorHelper.Summ(masPq);
                    pozkz.Hmax = (pozkz.S >= 0) ? VectorHelper.Max(masPq) : VectorHelper.GetMin(masPq);
                    var l1 = ind2 - ind1 + 1;
                    pozkz.Hcp = pozkz.S / l1;
                    pozkz.PrPrh = pozkz.Hcp / pozkz.Hmax;
                    pozkz.PrPrS = pozkz.S / (pozkz.Hmax * l1);
                    var x = pozkz.Hmax * 0.5;
                    pozkz.Hmax05 = x;
                    if (pozkz.S < 0)
                    {
                        pozkz.T = -1;
                    }
                    var c = 0;
                    var la = new List<double>();
                    SubSled(pozkz.Hmax05, masPq, out c, out la);
                    pozkz.Count05 = c;
                    pozkz.Lmax = VectorHelper.GetMax(la);
                    pozkz.PrL = pozkz.Lmax / l1;
                    pozkz.Lsr = pozkz.S / pozkz.Hmax;
                    pozkz.Lsrotn = pozkz.Lsr / l1;
                    pozkz.LsrotnAn = pozkz.Lsr / Lan;
                    pozk.Add(pozkz);
                    pozkz.Count = pozk.Count - 1;
                }

                // A direct step from 1 to -1 closes the run and opens the next at i + 1.
                if (Klip[i] == 1 && Klip[i + 1] == -1)
                {
                    CountMinus = CountMinus + 1;
                    flag = 1;
                    var pozkz = new Pozk();
                    pozkz.Index1 = ind1;
                    pozkz.Index2 = ind2;
                    var masPq = VectorHelper.GetSubArray(arrMNPF, ind1, ind2);
                    pozkz.S = VectorHelper.Summ(masPq);
                    pozkz.Hmax = (pozkz.S >= 0) ? VectorHelper.Max(masPq) : VectorHelper.GetMin(masPq);
                    var l1 = ind2 - ind1 + 1;
                    pozkz.Hcp = pozkz.S / l1;
                    pozkz.PrPrh = pozkz.Hcp / pozkz.Hmax;
                    pozkz.PrPrS = pozkz.S / (pozkz.Hmax * l1);
                    pozkz.Hmax05 = pozkz.Hmax * 0.5;
                    var x = pozkz.Hmax * 0.5;
                    pozkz.Hmax05 = x;
                    ind1 = i + 1;
                    if (pozkz.S > 0)
                    {
                        pozkz.T = 1;
                    }
                    if (pozkz.S < 0)
                    {
                        pozkz.T = -1;
                    }
                    if (pozkz.S == 0)
                    {
                        pozkz.T = 0;
                    }
                    var c = 0;
                    var la = new List<double>();
                    SubSled(pozkz.Hmax05, masPq, out c, out la);
                    pozkz.Count05 = c;
                    pozkz.Lmax = VectorHelper.GetMax(la);
                    pozkz.PrL = pozkz.Lmax / l1;
                    pozkz.Lsr = pozkz.S / pozkz.Hmax;
                    pozkz.Lsrotn = pozkz.Lsr / l1;
                    pozkz.LsrotnAn = pozkz.Lsr / Lan;
                    pozk.Add(pozkz);
                    pozkz.Count = pozk.Count - 1;
                }
                // Only a direct step from -1 to 1 reaches the code below.
                if (Klip[i] != -1 || Klip[i + 1] != 1)
                {
                    continue;
                }
                flag = 1;
                CountPlus = CountPlus + 1;
                var pozkz2 = new Pozk();
                pozkz2.Index1 = ind1;
                pozkz2.Index2 = ind2;
                var masPq2 = VectorHelper.GetSubArray(arrMNPF, ind1, ind2);
                pozkz2.S = VectorHelper.Summ(masPq2);
                pozkz2.Hmax = (pozkz2.S >= 0) ? VectorHelper.Max(masPq2) : VectorHelper.GetMin(masPq2);
                var l2 = ind2 - ind1 + 1;
                pozkz2.Hcp = pozkz2.S / l2;
                pozkz2.PrPrh = pozkz2.Hcp / pozkz2.Hmax;
                pozkz2.PrPrS = pozkz2.S / (pozkz2.Hmax * l2);
                var x2 = pozkz2.Hmax * 0.5;
                pozkz2.Hmax05 = x2;
                if (pozkz2.S < 0)
                {
                    pozkz2.T = -1;
                }
                if (pozkz2.S > 0)
                {
                    pozkz2.T = 1;
                }
                if (pozkz2.S == 0)
                {
                    pozkz2.T = 0;
                }
                var c2 = 0;
                var la2 = new List<double>();
                SubSled(pozkz2.Hmax05, masPq2, out c2, out la2);
                pozkz2.Count05 = c2;
                pozkz2.Lmax = VectorHelper.GetMax(la2);
                pozkz2.PrL = pozkz2.Lmax / l2;
                pozkz2.Lsr = pozkz2.S / pozkz2.Hmax;
                pozkz2.Lsrotn = pozkz2.Lsr / l2;
                pozkz2.LsrotnAn = pozkz2.Lsr / Lan;
                pozk.Add(pozkz2);
                pozkz2.Count = pozk.Count - 1;
                // The next run starts at the following sample.
                ind1 = i + 1;
            }
        }

        /// <summary>
        /// Counts the runs of samples that lie beyond `h` on the side of its sign, and lists their
        /// lengths in `la`. When no run is closed, it reports one run of length 100. That way
        /// callers that take la.Max() always get a value.
        /// </summary>
        private void SubSled(double h, double[] vector, out int count, out List<double> la)
        {
            count = 0;
            la = new List<double>();
            var flag = 0;
            var l = vector.Length;
            var ost = new double[l];
            var delitel = 0;
            for (var j = 0; j < l; j++)
            {
                var lt = vector[j];
                // A positive h selects samples strictly above it, a negative h samples strictly
                // below it, and h 0 selects none.
                if (h > 0 && lt > h)
                {
                    ost[j] = 1;
                }
                if (h < 0 && lt < h)
                {
                    ost[j] = 1;
                }
                // delitel ends up equal to the vector length, so the branch below runs for any
                // non-empty vector.
                delitel = delitel + 1;
            }
            var ind1 = 0;
            var ind2 = 0;
            if (delitel > 0)
            {
                if (ost[0] == 0)
                {
                    flag = 0;
                }
                if (ost[0] == 1)
                {
                    ind1 = 0;
                    flag = 1;
                }
            }

            // A run is closed only by a 1 to 0 step, so a run reaching the last sample is not
            // counted; 0,1,1,0,1 gives one run of length 2.
            for (var i = 0; i < l - 1; i++)
            {
                if (flag == 1)
                {
                    ind2 = i;
                    if (ost[i] == 1 && ost[i + 1] == 0)
                    {
                        flag = 0;
                        la.Add(ind2 - ind1 + 1);
                        count = count + 1;
                        ind1 = i + 1;
                    }
                }
                // A 0 to 1 step opens a run at the next sample.
                if (flag != 0 || ost[i] != 0 || ost[i + 1] != 1) continue;
                ind1 = i + 1;
                flag = 1;
            }
            if (count != 0) return;
            // Nothing closed, for example with h 0: one run of length 100 is reported.
            count = 1;
            la.Add(100);
        }

        /// <summary>
        /// Buckets the event areas into bins of 100 units, 30 bins per sign. It writes the bin
        /// number into each Pozk.Koridor, negative for drains. For example, S = 250 gives raz = 2.5
        /// and Koridor = 3.
        /// </summary>
        private static void Hist53(out double[] arrHist, out double[] xHist, out double km, IList<Pozk> form)
        {
            var len = form.Count;
            // No runs: empty arrays and km 30.
            if (len == 0)
            {
                arrHist = new double[0];
                xHist = new double[0];
                km = 30;
                return;
            }
            var max = new double[len];
            for (var i = 0; i < len; i++)
            {
                max[i] = form[i].S;
            }

            km = 30;
            var arrGist = new double[(int)km];
            var arrHist1 = new double[(int)km];

            var m = max.Length;
            var k1 = 0;
            var k2 = 0;
            for (var i = 0; i < m; i++)
            {
                var raz = max[i] / 100d;
                // Areas above 100 go to bin Ceiling(S/100); for S 3050 bin 31 lies past the 30
                // slots and is not counted, but Koridor still becomes 31.
                if (raz > 1)
                {
                    var ceil = (int)Math.Ceiling(raz);
                    if (ceil < arrGist.Length)
                    {
                        arrGist[ceil] += 1;
                    }
                    form[i].Koridor = ceil;
                    k2++;
                }
                // Small positive areas, above 0.001 up to 100, go to bin 0 with Koridor 1.
                if (raz > 1e-05 && raz <= 1)
                {
                    arrGist[0] += 1;
                    k2++;
                    form[i].Koridor = 1;
                }
                // Drains below -100 are numbered from the top: S -250 gives Floor(-2.5) = -3, i1 =
                // 28 and Koridor -28.
                if (raz < -1)
                {
                    var i1 = (int)Math.Abs(Math.Floor(raz));
                    i1 = 30 - i1 + 1;
                    if (i1 < 0)
                    {
                        i1 = 0;
                    }
                    form[i].Koridor = -i1;
                    arrHist1[i1] += 1;
                    k1++;
                }
                // Drains from -100 up to just below zero go to bin 29 with Koridor -1; areas
                // within 0.001 of zero leave Koridor unchanged.
                if (!(raz < -1e-05) || !(raz >= -1)) continue;
                arrHist1[29] += 1;
                k1++;
                form[i].Koridor = -1;
            }
            arrHist = new double[61];
            VectorHelper.CopyArray(arrHist, 0, 29, arrHist1, 0, 29);
            VectorHelper.CopyArray(arrHist, 31, 60, arrHist1, 0, 29);
            xHist = new double[61];
            var xx = -30;
            // Bin labels from -30 to 30.
            for (var i = 0; i < 61; i++)
            {
                xHist[i] = xx;
                xx = xx + 1;
            }
        }

        private void DrawStat9(DateTime[] xd1, double[] klip, double[] arrMedF, double[] xHist1, double[] arrHist1,
            int countMinus, int countZero, int countPlus, double porogClip)
        {
            // Levels scaled by the threshold, so with threshold 20 the clipping is drawn at -20, 0
            // and 20 beside the filtered series.
            var klip1 = klip.Mul(porogClip);
            AddSubPlot("Клиппирование фильтрованной КР", xd1, klip1, Color.Blue,
                xd1, arrMedF, Color.Red,
                "(s)", "Klip(s),MeF(s)", XAxisType.DateTime);
        }

        /// <summary>
        /// For each event, the window runs from dlinaVias2 compressed samples before the 90% point
        /// to one sample after. It is mapped through engine2On and Formulars to raw sample indexes.
        /// Dt is in seconds, counted inclusively (+1).
        /// </summary>
        private List<ViasFormular> ViasCreateV2(IList<Formular> formulars, IList<Pozk> pozks, double[] rkr,
            double speedPorog, double[] speed, IList<int> engine2On, int dlinaVias2, double[] aTime)
        {
            var vias = new List<ViasFormular>();
            var l = pozks.Count;
            for (var i = 0; i < l; i++)
            {
                // For example Hmax09Koord 12 and dlinaVias2 5 give positions 7 to 13.
                var index1 = pozks[i].Hmax09Koord - dlinaVias2;
                if (index1 < 0)
                {
                    index1 = 0;
                }
                var index2 = pozks[i].Hmax09Koord + 1;
                var via = new ViasFormular();
                via.N1 = index1;
                via.N2 = index2;

                var j11 = (int)index1;
                var j22 = (int)index2;
                // Positions past the compressed series are held at its last entry.
                if (j11 >= engine2On.Count)
                {
                    j11 = engine2On.Count - 1;
                }
                if (j22 >= engine2On.Count)
                {
                    j22 = engine2On.Count - 1;
                }

                // Compressed positions map to window indexes, whose Index1 and Index2 give raw
                // sample indexes.
                var j1 = engine2On[j11];
                var j2 = engine2On[j22];

                via.K1 = j1;
                via.K2 = j2;

                var t1 = formulars[j1].Index1;
                var t2 = formulars[j2].Index2;
                via.I1 = t1;
                via.I2 = t2;
                via.L = t2 - t1 + 1;
                var d1 = aTime[t2];
                var d2 = aTime[t1];
                // Inclusive duration; samples at 100 s and 400 s give 301.
                via.Dt = d1 - d2 + 1;

                vias.Add(via);
            }
            for (var i = 0; i < l; i++)
            {
                var index1 = vias[i].I1;
                var index2 = vias[i].I2;
                var lt = vias[i].L;
                var intervals = new List<ViasIntervalFormular>();
                var countStop = 0;
                var countDrive = 0;
                // Intervals are built from the speed slice when it holds more than one sample.
                if (lt > 1)
                {
                    var speedTemp = speed.SubArray(index1, index2);
                    var klip = Klip(speedTemp, speedPorog);
                    intervals = IntervalV0(klip, index1, aTime, out countStop, out countDrive);
                }
                if (lt == 1)
                {
                    var vFormular = new ViasIntervalFormular
                    {
                        Index1 = index1,
                        Index2 = index2,
                        L = 1,
                        T1 = (aTime[index1]),
                        T2 = (aTime[index2]),
                        Dt = (aTime[index2] - aTime[index1]) + 1
                    };
                    vFormular.Flag = speed[index1] < speedPorog ? 0 : 1;
                }
                // Stored even when empty, together with the counts found.
                vias[i].ViasIntervals = intervals;
                vias[i].CountStop = countStop;
                vias[i].CountDrive = countDrive;
            }
            return vias;
        }

        /// <summary>
        /// Splits a speed-clipped slice into stop (0) and drive (1) intervals; indexes are shifted
        /// by i1 back to raw samples. The last interval is closed at the slice end with the level
        /// last entered. Exceptions are logged and the intervals built so far are returned.
        /// </summary>
        private List<ViasIntervalFormular> IntervalV0(double[] klip, int i1, double[] aTime, out int stop, out int drive)
        {
            var intervals = new List<ViasIntervalFormular>();
            var countStop = 0;
            var countDrive = 0;
            try
            {
                var len = klip.Length;
                var index1 = 0;
                var index2 = 0;
                var flag = 0;
                var count = 1;
                var temp = 0.0;
                for (int i = 0; i < len; i++)
                {
                    if (i == 0)
                    {
                        temp = klip[0];
                    }
                    // Every neighbouring pair is examined, up to the last one.
                    if (i <= len - 2)
                    {
                        if (flag == 0)
                        {
                            flag = 1;
                            index1 = i;
                        }
                        if (flag == 1)
                        {
                            index2 = i;
                            // A 0 to 1 step closes a stop interval at i.
                            if (klip[i] == 0 && klip[i + 1] == 1)
                            {
                                flag = 0;
                                var viasStop = new ViasIntervalFormular();
                                viasStop.Index1 = index1 + i1;
                                viasStop.Index2 = index2 + i1;
                                viasStop.L = index2 - index1 + 1;
                                viasStop.Flag = 0;
                                viasStop.T1 = aTime[viasStop.Index1];
                                viasStop.T2 = aTime[viasStop.Index2];
                                // Inclusive duration in seconds; T1 1000 and T2 1090 give 91.
                                viasStop.Dt = viasStop.T2 - viasStop.T1 + 1;
                                viasStop.BeginDateTime = new DateTime(TimeSpan.FromSeconds(viasStop.T1).Ticks);
                                viasStop.EndDateTime = new DateTime(TimeSpan.FromSeconds(viasStop.T2).Ticks);
                                viasStop.TimeSpan = TimeSpan.FromSeconds(viasStop.Dt);
                                viasStop.IsStopInterval = true;
                                intervals.Add(viasStop);
                                count++;
                                countStop++;
                                // temp remembers the level of the interval that follows, for the
                                // final one.
                                temp = 1;
                            }
                            if (klip[i] == 1 && klip[i + 1] == 0)
                            {
                                flag = 0;
                                var viasDrive = new ViasIntervalFormular();
                                viasDrive.Index1 = index1 + i1;
                                viasDrive.Index2 = index2 + i1;
                                viasDrive.L = index2 - index1 + 1;
                                viasDrive.Flag = 1;
                                viasDrive.T1 = aTime[viasDrive.Index1];
                                viasDrive.T2 = aTime[viasDrive.Index2];
                                viasDrive.Dt = viasDrive.T2 - viasDrive.T1 + 1;
                                viasDrive.BeginDateTime = new DateTime(TimeSpan.FromSeconds(viasDrive.T1).Ticks);
                                viasDrive.EndDateTime = new DateTime(TimeSpan.FromSeconds(viasDrive.T2).Ticks);
                                viasDrive.TimeSpan = TimeSpan.FromSeconds(viasDrive.Dt);
                                intervals.Add(viasDrive);
                                count++;
                                countDrive++;
                                temp = 0;
                            }
                        }
                    }

                    if (i != len - 1)
                    {
                        continue;
                    }
                    // The final interval is counted by the level remembered in temp.
                    switch ((int)temp)
                    {
                        case 0:
                            {
                                countStop++;
                                break;
                            }
                        case 1:
                            {
                                countDrive++;
                                break;
                            }
                    }
                    // The final interval runs to the end of the slice. For example, levels 0,0,1,1
                    // with i1 100 give a stop [100, 101] and a final drive [102, 103].
                    var viasFinish = new ViasIntervalFormular
                    {
                        IsStopInterval = ((int)temp) == 0,
                        Index1 = index1 + i1,
                        Index2 = len - 1 + i1,
                        L = index2 - index1 + 1,
                        Flag = temp
                    };
                    viasFinish.T1 = aTime[viasFinish.Index1];
                    viasFinish.T2 = aTime[viasFinish.Index2];
                    viasFinish.Dt = viasFinish.T2 - viasFinish.T1 + 1;
                    viasFinish.BeginDateTime = new DateTime(TimeSpan.FromSeconds(viasFinish.T1).Ticks);
                    viasFinish.EndDateTime = new DateTime(TimeSpan.FromSeconds(viasFinish.T2).Ticks);
                    viasFinish.TimeSpan = TimeSpan.FromSeconds(viasFinish.Dt);
                    intervals.Add(viasFinish);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            stop = countStop;
            drive = countDrive;
            return intervals;
        }

        /// <summary>
        /// Returns the first point on the `seconds` grid from 2000-01-01 that is at or after
        /// `from`. The loop walks the grid one step at a time, so the cost grows with the distance
        /// from 2000.
        /// </summary>
        private static DateTime GetLeftTime(DateTime from, int seconds)
        {
            var result = new DateTime();
            var date = new DateTime(2000, 1, 1);
            // The walk stops at from + seconds, by which a grid point at or after from has been
            // met; if the loop never runs, the default DateTime is returned.
            for (DateTime d = date; d <= from.AddSeconds(seconds); d = d.AddSeconds(seconds))
            {
                if (d >= from)
                {
                    result = d;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Groups the raw samples into consecutive windows of `interval` seconds, one Formular per
        /// window. A window with no samples is still emitted, with Propusk = 1, Zag2 = false and
        /// the previous window's AvgFuel. That keeps the output evenly spaced in time. `dateTime`,
        /// `fuel`, `engineArray` and Points must all have the same length and order.
        /// </summary>
        private List<Formular> Oversampling(int interval, DateTime[] dateTime, double[] fuel, double[] engineArray)
        {
            var app = interval;
            var result = new List<Formular>();
            if (dateTime.Length == 0)
            {
                return result;
            }
            // The first sample's flag opens the first window.
            var engineFlag = DecodeEngine(engineArray[0]);
            var lastEngineState = engineFlag;
            var start = false;
            // countEng counts on-samples and countState counts flag changes in the current window.
            var countEng = 0;
            if (engineFlag)
            {
                countEng = 1;
                start = true;
            }
            var index1 = 0;
            var index2 = 0;
            var countState = 1;
            DateTime left;
            left = new DateTime();
            // With a 60-second aperture the first window starts at the whole minute. For example,
            // 10:15:42.300 gives 10:15:00.
            if (app == 60)
            {
                left = dateTime[0].Subtract(new TimeSpan(0, 0, 0, dateTime[0].Second, dateTime[0].Millisecond));
            }
            else
            {
                // For any other aperture the window grid is anchored at 2000-01-01 00:00. For
                // example, 180 s and a first sample at 00:04:10 give left = 00:06:00.
                left = GetLeftTime(dateTime[0], app);
            }
            // Windows are half-open: [left, right).
            var right = left.AddSeconds(app);
            var formular = new Formular { Zag2 = engineFlag, LeftTime = left, RightTime = right, Zcount = 1, Zcount1 = 0, Propusk = 0, Index1 = index1, Index2 = index2 };
            formular.Fuel.Add(fuel[0]);
            formular.EngineFlag.Add(engineFlag);
            formular.AvgFuel = fuel[0];

            // Windows keep clones of their points, so later changes to Points do not reach them.
            var pointCloned = Points[0].Clone() as RoutePoint;
            formular.Points.Add(pointCloned);

            result.Add(formular);
            // Loops over Points, so dateTime, fuel and engineArray need at least that many
            // entries.
            for (var i = 1; i < Points.Count; i++)
            {
                var pointDateTime = dateTime[i];
                // Samples before the first window's left edge are skipped. This can happen because
                // GetLeftTime returns a grid point at or after the first sample.
                if (pointDateTime < left) continue;
                // When time runs backwards, the current window is closed and a new window is
                // started at the latest 02:00 at or before the current sample. The window walk
                // that follows starts again from there.
                if (dateTime[i] < dateTime[i - 1])
                {
                    left = dateTime[i].AddHours(-2).Date.Add(TimeSpan.FromHours(2));
                    right = left;
                }

                // Inside the current window the sample is added and the counters updated.
                if (pointDateTime >= left && pointDateTime < right)
                {
                    index2 = i;
                    pointCloned = Points[i].Clone() as RoutePoint;
                    formular.Points.Add(pointCloned);
                    formular.Fuel.Add(fuel[i]);
                    engineFlag = DecodeEngine(engineArray[i]);
                    formular.EngineFlag.Add(engineFlag);
                    if (engineFlag != lastEngineState)
                    {
                        lastEngineState = engineFlag;
                        countState++;
                    }

                    if (engineFlag)
                    {
                        countEng++;
                    }

                    formular.Index2 = index2;
                }
                else
                {
                    // Flag of the previous sample, normally the closing window's last.
                    var prevEngFlag = DecodeEngine(engineArray[i - 1]);

                    // A closing window with more than one sample gets its ignition state from the
                    // mix of on/off samples and the previous sample's flag. Its AvgFuel is the
                    // mean of its samples.
                    if (formular.Points.Count > 1)
                    {

                        var noEngine = GetEngineOffCount(formular);
                        countEng = GetEngineOnCount(formular);

                        // Taken together the rules below give: opened on and last sample on is on
                        // only without off samples; opened on and last off is on; opened off and
                        // last on is off; opened off and last off is on when any sample was on.
                        if (countEng > 0 && !start && !prevEngFlag)
                        {
                            engineFlag = true;
                        }
                        if (countEng == 0 && !start && !prevEngFlag)
                        {
                            engineFlag = false;
                        }
                        if (noEngine > 0 && start)
                        {
                            if (prevEngFlag)
                            {
                                engineFlag = false;
                            }
                        }
                        if (noEngine == 0 && start)
                        {
                            if (prevEngFlag)
                            {
                                engineFlag = true;
                            }
                        }

                        if (start && !prevEngFlag)
                        {
                            engineFlag = true;
                        }

                        if (!start)
                        {
                            if (prevEngFlag)
                            {
                                engineFlag = false;
                            }
                        }

                        var fuelValues = formular.Fuel;
                        var sum = VectorHelper.Summ(fuelValues);
                        // Mean of the window's samples, for example 10, 12 and 14 give 12.
                        formular.AvgFuel = sum / fuelValues.Count;
                    }
                    else
                    {
                        // A window holding a single sample keeps that sample's value. Its ignition
                        // state is whether the window opened with ignition on.
                        formular.AvgFuel = fuel[i - 1];
                        engineFlag = start;
                        index2 = index1;
                    }
                    formular.Zag2 = engineFlag;
                    formular.Zcount = countState;
                    formular.Zcount1 = countEng;

                    var end = true;
                    // Advances right-to-right until the current sample falls inside. Each window
                    // skipped on the way is added as a gap window.
                    while (end)
                    {
                        left = right;
                        right = right.AddSeconds(app);
                        if (pointDateTime >= left && pointDateTime < right)
                        {
                            end = false;
                        }
                        else
                        {
                            // Gap windows copy the closed window's counters and AvgFuel. With 180
                            // s windows, a window [0, 180) followed by a sample at 780 s adds gaps
                            // [180, 360), [360, 540) and [540, 720).
                            formular = new Formular
                            {
                                LeftTime = left,
                                RightTime = right,
                                Zag2 = false,
                                Zcount = countState,
                                Zcount1 = countEng,
                                Propusk = 1,
                                AvgFuel = result[result.Count - 1].AvgFuel
                            };
                            result.Add(formular);
                        }
                    }


                    // A new window opens at the current sample.
                    index1 = i;
                    index2 = i;
                    // AvgFuel starts as the previous window's value and is replaced when this
                    // window closes.
                    formular = new Formular { LeftTime = left, RightTime = right, Zag2 = false, Zcount = 0, Zcount1 = 0, Propusk = 0, AvgFuel = 0, Index1 = index1, Index2 = index2 };
                    if (result.Count > 0)
                    {
                        formular.AvgFuel = result[result.Count - 1].AvgFuel;
                    }

                    pointCloned = Points[i].Clone() as RoutePoint;
                    formular.Points.Add(pointCloned);
                    formular.Fuel.Add(fuel[i]);
                    // Added at once; if no later sample closes it, it keeps Zag2 false and the
                    // copied AvgFuel.
                    result.Add(formular);
                    engineFlag = DecodeEngine(engineArray[i]);
                    formular.EngineFlag.Add(engineFlag);
                    countState = 1;
                    countEng = 0;
                    start = false;
                    // start records whether the window opened with the engine on.
                    if (engineFlag)
                    {
                        countEng = 1;
                        start = true;
                    }
                }
            }

            // Second pass: numbers runs of windows with equal Zag2 (Group starts at 1). It also
            // records each run's first and last window index in IndF1/IndF2.
            var count = 1;
            var engine2 = result[0].Zag2;
            result[0].Group = 1;
            result[0].GroupCount = 0;
            var start2 = 0;
            var stop2 = 0;
            result[0].IndF1 = 0;
            result[0].IndF2 = 0;
            for (var i = 1; i < result.Count; i++)
            {
                // Consecutive windows with the same Zag2 share a Group number.
                if (result[i].Zag2 == engine2)
                {
                    result[i].Group = count;
                    stop2 = i;
                }
                else
                {
                    // On a change, IndF1 and IndF2 are written for the run that just ended.
                    result[i - 1].IndF2 = i - 1;
                    for (var j = start2; j < stop2; j++)
                    {
                        result[j].IndF1 = start2;
                        result[j].IndF2 = stop2;
                    }
                    start2 = i;
                    stop2 = i;
                    count++;
                    result[i].Group = count;
                    engine2 = result[i].Zag2;
                }

            }
            return result;
        }

        /// <summary>
        /// Title of the fuel-over-time pane added by DrawStat7.
        /// </summary>
        public static string FuelGraphTimeName = "Уровень топлива в баке от времени";

        /// <summary>
        /// Title of the fuel-over-mileage pane added by DrawFuelFromStage.
        /// </summary>
        public static string FuelGraphStageName = "Уровень топлива в баке от пробега";

        /// <summary>
        /// Title of the speed pane added by DrawSpeedGraph.
        /// </summary>
        public static string FuelGraphSpeedName = "График скорости от времени";

        /// <summary>
        /// Per-run record from OzkToOzkV3: the run bounds, the bounds of the last matching segment
        /// at each level, and every matching segment index and formular.
        /// </summary>
        private class LinkOzk
        {
            public int PMin { get; set; }
            public int PMax { get; set; }
            public int P1Min { get; set; }
            public int P1Max { get; set; }

            public int P2Min { get; set; }
            public int P2Max { get; set; }

            public int P3Min { get; set; }
            public int P3Max { get; set; }

            public int P4Min { get; set; }
            public int P4Max { get; set; }

            public List<int> Links1 { get; set; }
            public List<int> Links2 { get; set; }
            public List<int> Links3 { get; set; }
            public List<int> Links4 { get; set; }

            public List<FormularOzk> Form1 { get; set; }
            public List<FormularOzk> Form2 { get; set; }
            public List<FormularOzk> Form3 { get; set; }
            public List<FormularOzk> Form4 { get; set; }

            /// <summary>
            /// Lists start empty so OzkToOzkV3 can add to them directly.
            /// </summary>
            public LinkOzk()
            {
                Links1 = new List<int>();
                Links2 = new List<int>();
                Links3 = new List<int>();
                Links4 = new List<int>();

                Form1 = new List<FormularOzk>();
                Form2 = new List<FormularOzk>();
                Form3 = new List<FormularOzk>();
                Form4 = new List<FormularOzk>();
            }
        }

        /// <summary>
        /// A run from Ozk3Sf: bounds, length, centre, length relative to lan, and level.
        /// </summary>
        private class FormularOzk
        {
            public int Index1 { get; set; }
            public int Index2 { get; set; }
            public int L { get; set; }
            public int Center { get; set; }
            public double Lotn { get; set; }
            public int T { get; set; }
        }

        /// <summary>
        /// What Ozk3Sf returns: counts by level, level-0 runs included, and the runs with non-zero
        /// level.
        /// </summary>
        private class OzkResult
        {
            public int CountPlus { get; set; }
            public int CountMinus { get; set; }
            public int CountZero { get; set; }
            public List<FormularOzk> FormularsOzk { get; set; }
        }

        private class PozkResult
        {
            public int CountPlus { get; set; }
            public int CountMinus { get; set; }
            public int CountZero { get; set; }
            public List<Pozk> FormularsOzk { get; set; }
        }

        /// <summary>
        /// Serializable IFuelInfo value; Clone returns a new value with the same Date and Value.
        /// </summary>
        [Serializable]
        public struct FuelEventInfo : IFuelInfo
        {
            public DateTime Date { get; set; }
            public double Value { get; set; }

            public override string ToString()
            {
                return string.Format("Date:{0}, Value:{1}", Date, Value);
            }

            public IFuelInfo Clone()
            {
                return new FuelEventInfo { Date = Date, Value = Value };
            }
        }

        /// <summary>
        /// One fragment of MeFunc: bounds X1 and X2, centre XMe and median Me.
        /// </summary>
        private class MeForm
        {
            public double XMe { get; set; }
            public double Me { get; set; }
            public int X1 { get; set; }
            public int X2 { get; set; }

            public MeForm()
            {
                XMe = 0;
                Me = 0;
                X1 = 0;
                X2 = 0;
            }
        }
    }
}
