/*
 * Builds a report of how each vehicle's time splits between map zone visits and the gaps outside
 * zones. It then adds per-zone and grand totals for each vehicle and a summary across vehicles.
 * MakeReport handles one vehicle at a time: it loads and time-orders the track, turns zone visits
 * into rows and attaches points to them. It then fills in distance, engine, idle and moving time
 * and fuel, builds the vehicle's total rows and applies the display options. CreateTechObject must
 * run first for each vehicle, because it stores the motor and fuel sensors in fields that
 * CalcIdlingTime and CalcFuelSpent read, and CalcFuelSpent leaves a total that
 * CreateObjectsWhisTotalData consumes and resets. Rows in ReportData get sequential Ids that
 * ReportClick later looks up to draw the chosen row's route on the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using Scout.Interfaces;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Reports;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reports.Fuel;

namespace ZalbeNex.Reporting.Builders
{
	/// <summary>
	/// Report builder whose rows are TechObject instances; the fields below carry per-vehicle state
	/// between the steps of MakeReport, so those steps must run in MakeReport's order for each
	/// vehicle.
	/// </summary>
	internal class TechObjectsWorkReportBuilder : ReportBaseBuilder
	{
		/// <summary>
		/// Zone name given to gap rows that cover time spent outside every report zone;
		/// ApplyCustomOption, PaintTechObjectCollection and CreateObjectsWhisTotalData all
		/// recognise such rows by this value.
		/// </summary>
		private const string EmptyPlace = "---";

		/// <summary>
		/// Color index that PaintTechObjectCollection gives to out-of-zone rows, while zone rows
		/// get 1, 2, 3 and so on.
		/// </summary>
		private const int White = 0;

		private const int LemonChiffon = 999;

		/// <summary>
		/// Progress step per vehicle: 100 divided by the vehicle count of the current group.
		/// </summary>
		private double _progressPart;

		/// <summary>
		/// Set by CreateTechObject for the current vehicle and read by CalcIdlingTime.
		/// </summary>
		private MotorSensor _motorSensor;

		/// <summary>
		/// Set by CreateTechObject; CalcFuelSpent reads its options, and MakeReport only calls that
		/// method when this sensor was found.
		/// </summary>
		private FuelSensor _fuelSensor;

		/// <summary>
		/// Row number shared by all rows with the same TechObjectName; it is reset at the start of
		/// MakeReport.
		/// </summary>
		private int _numeration;

		/// <summary>
		/// Next Id to hand out; Ids stay unique across every vehicle of one MakeReport run, which
		/// ReportClick's SingleOrDefault lookup relies on.
		/// </summary>
		private int _Id;

		/// <summary>
		/// Fuel spent for the current vehicle, as returned by CalcFuelSpent;
		/// CreateObjectsWhisTotalData adds it to the grand total row and sets it back to zero so it
		/// does not carry over to the next vehicle.
		/// </summary>
		private double _fuelSpent;

		/// <summary>
		/// Drops the whole-millisecond part of a span, while ticks finer than a millisecond remain;
		/// for example, 1.2345678 s becomes 1.0005678 s. A span with zero milliseconds is returned
		/// unchanged.
		/// </summary>
		Func<TimeSpan, TimeSpan> SubtractMilliseconds = (TimeSpan t) => t.Milliseconds != 0 ? t.Subtract(TimeSpan.FromMilliseconds((double)t.Milliseconds)) : t;

        /// <summary>
        /// Share of b in a as a rounded whole percent, or 0 when a is zero; for example, a = 2 h
        /// and b = 30 min gives 25. Math.Round rounds a midpoint to the even value, so 12.5 gives
        /// 12.
        /// </summary>
        Func<TimeSpan, TimeSpan, int> CalcPercent = (TimeSpan a, TimeSpan b) => a.Ticks != 0L ? (int) Math.Round(b.TotalSeconds * 100d / a.TotalSeconds, 0) : 0;


		public TechObjectsWorkReportBuilder()
		{
			Name = ZalbeNex.Reporting.Properties.Resources.TechObjectsWorkReportBuilder_Name;
			Description = ZalbeNex.Reporting.Properties.Resources.TechObjectsWorkReportBuilder_Description;
			ReportName = "TechObjectsWork";
		}
		
		/// <summary>
		/// Returns null on cancellation or when no vehicle yielded any row; otherwise returns a
		/// report whose ReportData holds the displayed rows and whose TotalData holds the summary
		/// rows from CalcTotalData.
		/// </summary>
		protected override ReportBaseObject MakeReport(object reportParams)
		{
			TechObjectsWorkReportParams techObjectsWorkReportParams = (TechObjectsWorkReportParams) reportParams;
			TechObjectsWorkReportObject techObjectsWorkReportObject = new TechObjectsWorkReportObject
			{
				BeginDateTime = techObjectsWorkReportParams.BeginDateTime,
				EndDateTime = techObjectsWorkReportParams.EndDateTime,
				Name = Name,
				TabText = Name,
				ReportColumns = techObjectsWorkReportParams.ReportColumns
			};
			// Counts processed vehicles over all groups and drives the progress value.
			int num = 0;
			_numeration = 0;
			_Id = 0;
			foreach (VehicleGroup current in techObjectsWorkReportParams.VehiclesGroups)
			{
				_progressPart = 100d / (double) current.Vehicles.Count;
				foreach (Vehicle current2 in current.Vehicles)
				{
					if (CancellationPending)
					{
						return null;
					}
					double progress = (double) num * _progressPart;
					UpdateProgress(progress, "Обработка данных для объекта " + current2.GosNumber);
					num++;
					List<RoutePoint> source = LoadDataTrack(current2.Terminal, techObjectsWorkReportParams.BeginDateTime, techObjectsWorkReportParams.EndDateTime);
					DateTime dateTime = techObjectsWorkReportParams.EndDateTime;
					DateTime duration  = dateTime.Subtract(new TimeSpan(techObjectsWorkReportParams.BeginDateTime.Ticks));
					// The points are ordered by time because later steps treat the first and last
					// point as the start and end of the track.
					List<RoutePoint> filteredPoints = source.Where((RoutePoint point) => point.DateTime >= duration).OrderBy((RoutePoint point) => point.DateTime).ToList<RoutePoint>();
					// A vehicle with no points in range adds no rows.
					if (filteredPoints.Count != 0)
					{
						TechObject techObject = CreateTechObject(current2);
						if (techObject == null)
						{
							return null;
						}
						// Rows come back in time order, with zone visits and the gap rows between
						// them.
						List<TechObject> list = CreateTechObjectWhithZones(techObject, techObjectsWorkReportParams, filteredPoints);
						if (list.Count == 0)
						{
							continue;
						}
						UpdateProgress(50d, ZalbeNex.Reporting.Properties.Resources.Reports_DataProcess);
						List<TechObject> list2 = list;
						list2.ForEach(new Action<TechObject>(delegate(TechObject i)
						{
							i.GroupName = current.Name;
						}
						));
						// Points must be attached before CalcIdlingTime runs, because it builds a
						// route from each row's Points.
						SetZonePoints(list, filteredPoints);
						// This route over the whole track serves only to split it into move and
						// stop periods for CalculateDistance.
						Route route = new Route(current2.Terminal, techObjectsWorkReportParams.BeginDateTime, techObjectsWorkReportParams.EndDateTime, filteredPoints);
						FilterParams filterOptions = current2.Params.FilterOptions;
						route.ProcessDataByDays(filterOptions);
						CalculateDistance(list, route);
						UpdateProgress(70d, ZalbeNex.Reporting.Properties.Resources.Reports_DataProcess);
						CalcIdlingTime(list, current2);
						// IsFuelSensorPresent mirrors whether CreateTechObject found a fuel
						// sensor, so _fuelSensor is non-null inside this branch.
						if (techObject.IsFuelSensorPresent)
						{
							_fuelSpent = CalcFuelSpent(list, current2, filteredPoints);
						}
						UpdateProgress(80d, ZalbeNex.Reporting.Properties.Resources.Reports_DataProcess);
						// TotalData receives only the per-visit rows: AddRange copies the current
						// elements, so the total rows appended to list afterwards do not reach it.
						techObjectsWorkReportObject.TotalData.AddRange(list);
						UpdateProgress(90d, "Расчет итоговых данных...");
						// Appends this vehicle's subtotal and grand total rows to list and also
						// returns them.
						List<TechObject> techObjectCollection = CreateObjectsWhisTotalData(list);
						// May swap list for the total rows only, so the Id loop and ReportData
						// below see the option-filtered set.
						ApplyCustomOption(ref list, techObjectCollection, techObjectsWorkReportParams);
						List<TechObject> list3 = list;
						list3.ForEach(new Action<TechObject>(delegate(TechObject i)
						{
							i.Id = _Id++;
							i.TerminalSerialNo = current2.Terminal.SerialNo;
						}
						));
						techObjectsWorkReportObject.ReportData.AddRange(list);
					}
				}
			}
			if (!techObjectsWorkReportObject.ReportData.Any<TechObject>())
			{
				return null;
			}
			// Colors are assigned after all vehicles are processed, so a zone name gets the same
			// index across vehicles.
			PaintTechObjectCollection(techObjectsWorkReportObject.ReportData);
			// GroupBy keeps the order of first appearance, so vehicles are numbered 1, 2, 3 in the
			// order their rows were added, and every row with one name, totals included, shares
			// the number.
			foreach (IGrouping<string, TechObject> current3 in techObjectsWorkReportObject.ReportData.GroupBy((TechObject i) => i.TechObjectName))
			{
				_numeration++;
				foreach (TechObject current4 in current3)
				{
					current4.Numeration = _numeration;
				}
			}
			CalcTotalData(techObjectsWorkReportObject, techObjectsWorkReportParams);
			UpdateProgress(100d, "Расчет итоговых данных...");
			return techObjectsWorkReportObject;
		}

		/// <summary>
		/// Builds one summary row per zone and vehicle group from the per-visit rows in TotalData,
		/// averaging the times and distance over the number of distinct vehicles, then replaces
		/// TotalData with these rows.
		/// </summary>
		private void CalcTotalData(TechObjectsWorkReportObject reportObject, TechObjectsWorkReportParams options)
		{
			List<TechObject> list = new List<TechObject>();
			List<TechObject> list2 = new List<TechObject>();
			foreach (IGrouping<string, TechObject> current in reportObject.TotalData.GroupBy((TechObject o) => o.ZoneName))
			{
				foreach (IGrouping<string, TechObject> current2 in current.GroupBy((TechObject i) => i.GroupName))
				{
					TechObject techObject = new TechObject();
					foreach (TechObject current3 in current2)
					{
						techObject.ZoneName = current3.ZoneName;
						techObject.GroupName = current3.GroupName;
						// Times and distance are summed here and divided by TechObjectsCount
						// below; Filling, Draining and FuelSpent stay as plain sums.
						techObject.Duration += SubtractMilliseconds(current3.Duration);
						techObject.WorkedTime += SubtractMilliseconds(current3.WorkedTime);
						techObject.IdleTime += SubtractMilliseconds(current3.IdleTime);
						techObject.MovedTime += SubtractMilliseconds(current3.MovedTime);
						techObject.Distance += current3.Distance;
						techObject.Filling += current3.Filling;
						techObject.Draining += current3.Draining;
						techObject.FuelSpent += current3.FuelSpent;
						techObject.IsFuelSensorPresent = current3.IsFuelSensorPresent;
						techObject.IsMotorSensorPresent = current3.IsMotorSensorPresent;
					}
					foreach (IGrouping<string, TechObject> current4 in current2.GroupBy((TechObject i) => i.TechObjectName))
					{
						// Idle share per row as an integer percent of engine time; for example, 45
						// min idle of 120 min worked gives 37, since integer division truncates
						// 37.5. Rows with zero worked time are skipped so nothing divides by zero.
						IEnumerable<long> idlePercents = current4.Where((TechObject techObj) => techObj.WorkedTime.Ticks != 0L).Select(delegate(TechObject techObj)
						{
							TimeSpan idleTime = techObj.IdleTime;
							return idleTime.Ticks * 100L / techObj.WorkedTime.Ticks;
						});
						// DowntimeCount counts vehicles, not rows: each vehicle in the group adds
						// at most one, when any of its rows exceeds the IdelTime threshold.
						if (idlePercents.Any((long per) => options.IdelTime < per))
						{
							techObject.DowntimeCount++;
						}
						list2.AddRange(current4.ToList<TechObject>());
					}
					// At this point list2 holds every row of this zone and group; the count is at
					// least one because the group is not empty, so the divisions below cannot
					// divide by zero.
					techObject.TechObjectsCount = list2.Distinct<TechObject>(new TechObjectComparer()).Count<TechObject>();
					list2.Clear();
					techObject.Duration = SubtractMilliseconds(new TimeSpan(techObject.Duration.Ticks / (long)techObject.TechObjectsCount));
					techObject.TotalTime = string.Format(ZalbeNex.Reporting.Properties.Resources.TechObjectsWorkReportBuilder_TotalTime, techObject.Duration.Days, techObject.Duration.Hours, techObject.Duration.Minutes);
					techObject.WorkedTime = SubtractMilliseconds(new TimeSpan(techObject.WorkedTime.Ticks / (long)techObject.TechObjectsCount));
					// Hours include whole days, so 1 day 2 h 5 min 7 s prints as 26:05:07.
					techObject.TotalHours = string.Format("{0}:{1:00}:{2:00}", techObject.WorkedTime.Days * 24 + techObject.WorkedTime.Hours, techObject.WorkedTime.Minutes, techObject.WorkedTime.Seconds);
					TimeSpan time = default(TimeSpan);
					time = techObject.IdleTime;
					TimeSpan timeSpan = new TimeSpan(time.Ticks / (long)techObject.TechObjectsCount);
					// Rebuilding the span from days down to seconds drops the whole fraction of a
					// second, not only the whole milliseconds.
					techObject.IdleTime = new TimeSpan(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
					techObject.IdleTimePerc = CalcPercent(techObject.WorkedTime, techObject.IdleTime);
					techObject.MovedTime = SubtractMilliseconds(new TimeSpan(techObject.MovedTime.Ticks / (long)techObject.TechObjectsCount));
					techObject.MovedTimePerc = CalcPercent(techObject.WorkedTime, techObject.MovedTime);
					techObject.Distance /= (double)techObject.TechObjectsCount;
					list.Add(techObject);
				}
			}
			// The condition reduces to statistics being off while summary data or periods is on;
			// ReportData is then emptied, and with all three flags off it is kept.
			if (!options.IsShowStatistics && (options.IsShowSummaryData || options.IsShowPeriods || options.IsShowStatistics))
			{
				reportObject.ReportData.Clear();
			}
			list.ForEach(delegate(TechObject i)
			{
				i.MovedTime = SubtractMilliseconds(i.MovedTime);
				i.Duration = SubtractMilliseconds(i.Duration);
				i.IdleTime = SubtractMilliseconds(i.IdleTime);
				i.WorkedTime = SubtractMilliseconds(i.WorkedTime);
			}
			);
			reportObject.TotalData = list;
		}

		/// <summary>
		/// With no flag set, or with summary data on, the caller's list is replaced by the total
		/// rows. Otherwise, when periods are off, only the out-of-zone gap rows are removed; the
		/// total rows already appended stay because their zone names differ from EmptyPlace. With
		/// periods on and summary off, nothing changes.
		/// </summary>
		private void ApplyCustomOption(ref List<TechObject> techObjectCollection, List<TechObject> totalDataList, TechObjectsWorkReportParams options)
		{
			if (!options.IsShowSummaryData && !options.IsShowPeriods && !options.IsShowStatistics || options.IsShowSummaryData)
			{
				techObjectCollection = totalDataList;
				return;
			}
			if (!options.IsShowPeriods)
			{
				techObjectCollection.RemoveAll(new Predicate<TechObject>(p => p.ZoneName == EmptyPlace));
			}
		}

		/// <summary>
		/// Gives each distinct zone name a color number, starting at 1 in order of first
		/// appearance; out-of-zone rows get White, and the grand total rows keep LemonChiffon.
		/// Subtotal rows carry their own zone names, so each of them gets a number of its own.
		/// </summary>
		private void PaintTechObjectCollection(List<TechObject> techObjectCollection)
		{
			int num = 1;
			foreach (IGrouping<string, TechObject> current in techObjectCollection.GroupBy((TechObject p) => p.ZoneName))
			{
				IEnumerable<TechObject> zoneObjects = techObjectCollection.Where((TechObject p) => p.ZoneName == current.Key);
				foreach (TechObject current2 in zoneObjects)
				{
					if (current2.ZoneName != ZalbeNex.Reporting.Properties.Resources.TechObjectsWorkReportBuilder_Total)
					{
						current2.ColorIndex = ((current2.ZoneName == EmptyPlace) ? White : num);
					}
				}
				num++;
			}
		}

		/// <summary>
		/// Builds one subtotal row per zone name, in order of first appearance, plus one grand
		/// total row for the vehicle; all of them are made bold and appended to the input list.
		/// </summary>
		private List<TechObject> CreateObjectsWhisTotalData(List<TechObject> techObjectCollection)
		{
			List<TechObject> list = new List<TechObject>();
			IEnumerable<IGrouping<string, TechObject>> enumerable = from o in techObjectCollection
			group o by o.ZoneName;
			TechObject techObject = new TechObject();
			foreach (IGrouping<string, TechObject> current in enumerable)
			{
				techObject.GroupName = current.First<TechObject>().GroupName;
				techObject.TechObjectName = current.First<TechObject>().TechObjectName;
				techObject.BeginDateTime = current.First<TechObject>().BeginDateTime;
				// The begin time comes from the group's first visit and the end time from its
				// last, both taken in list order.
				techObject.EndDateTime = current.Last<TechObject>().EndDateTime;
				techObject.IsFuelSensorPresent = current.First<TechObject>().IsFuelSensorPresent;
				techObject.IsMotorSensorPresent = current.First<TechObject>().IsMotorSensorPresent;
				techObject.IsTotalRow = true;
				
	            foreach (TechObject current2 in current)
				{
					techObject.WorkedTime += SubtractMilliseconds(current2.WorkedTime);
					techObject.IdleTime += SubtractMilliseconds(current2.IdleTime);
					techObject.MovedTime += SubtractMilliseconds(current2.MovedTime);
					techObject.Distance += current2.Distance;
					techObject.Filling += current2.Filling;
					techObject.Draining += current2.Draining;
					techObject.FuelSpent += current2.FuelSpent;
					// Duration here is the sum of each visit's length, not the span from the first
					// entry to the last exit.
					techObject.Duration += SubtractMilliseconds(current2.EndDateTime.Subtract(current2.BeginDateTime));
					techObject.ColorIndex = current2.ColorIndex;
					// Every row in the group has the same zone name, so the label set on the last
					// pass is the same as on any other pass.
					techObject.ZoneName = ((current2.ZoneName == EmptyPlace) ? ZalbeNex.Reporting.Properties.Resources.TechObjectsWorkReportBuilder_AllOutside : string.Format(ZalbeNex.Reporting.Properties.Resources.TechObjectsWorkReportBuilder_TotalIn, new object[]
					{
						current2.ZoneName
					}));
				}
				techObject.WorkedTime = SubtractMilliseconds(techObject.WorkedTime);
				techObject.IdleTime = SubtractMilliseconds(techObject.IdleTime);
				techObject.MovedTime = SubtractMilliseconds(techObject.MovedTime);
				techObject.Duration = SubtractMilliseconds(techObject.Duration);
				techObject.IdleTimePerc = CalcPercent(techObject.WorkedTime, techObject.IdleTime);
				techObject.MovedTimePerc = CalcPercent(techObject.WorkedTime, techObject.MovedTime);
				list.Add(techObject);
				techObject = new TechObject();
			}
			// list.First() throws on an empty list, but the caller passes at least one row, since
			// it skips a vehicle whose rows AddOutOfRangeZones all removed as having zero or
			// negative length.
			techObject.GroupName = list.First<TechObject>().GroupName;
			techObject.TechObjectName = list.First<TechObject>().TechObjectName;
			techObject.IsFuelSensorPresent = list.First<TechObject>().IsFuelSensorPresent;
			techObject.IsMotorSensorPresent = list.First<TechObject>().IsMotorSensorPresent;
			techObject.BeginDateTime = list.First<TechObject>().BeginDateTime;
			techObject.EndDateTime = list.Max((TechObject v) => v.EndDateTime);
			// Unlike the subtotals, the grand total's Duration is the span from the first row's
			// begin to the latest end, gaps included.
			techObject.Duration = SubtractMilliseconds(techObject.EndDateTime.Subtract(techObject.BeginDateTime));
			techObject.TotalTime = string.Format(ZalbeNex.Reporting.Properties.Resources.TechObjectsWorkReportBuilder_TotalTime, techObject.Duration.Days, techObject.Duration.Hours, techObject.Duration.Minutes);
			// The LemonChiffon index marks the grand total row.
			techObject.ColorIndex = LemonChiffon;
			techObject.IsTotalRow = true;
			// The subtotals' FuelSpent values are not added here; the grand total's fuel comes
			// only from _fuelSpent, which is zero for a vehicle without a fuel sensor because it
			// is reset after each use.
			techObject.FuelSpent += _fuelSpent;
			_fuelSpent = 0.0;
			foreach (TechObject current3 in list)
			{
				techObject.WorkedTime += SubtractMilliseconds(current3.WorkedTime);
				techObject.IdleTime += SubtractMilliseconds(current3.IdleTime);
				techObject.MovedTime += SubtractMilliseconds(current3.MovedTime);
				techObject.Distance += current3.Distance;
				techObject.Filling += current3.Filling;
				techObject.Draining += current3.Draining;
				techObject.ZoneName = ZalbeNex.Reporting.Properties.Resources.TechObjectsWorkReportBuilder_Total;
			}
			techObject.WorkedTime = SubtractMilliseconds(techObject.WorkedTime);
			techObject.IdleTime = SubtractMilliseconds(techObject.IdleTime);
			techObject.MovedTime = SubtractMilliseconds(techObject.MovedTime);
			techObject.TotalHours = string.Format("{0}:{1:00}:{2:00}", techObject.WorkedTime.Days * 24 + techObject.WorkedTime.Hours, techObject.WorkedTime.Minutes, techObject.WorkedTime.Seconds);
			TimeSpan timeSpan = ZalbeNex.Reporting.ReportHelpers.TimeFormatter.TimeRoundToSecond(techObject.WorkedTime);
			TimeSpan timeSpan2 = ZalbeNex.Reporting.ReportHelpers.TimeFormatter.TimeRoundToSecond(techObject.IdleTime);
			techObject.IdleTimePerc = CalcPercent(timeSpan, timeSpan2);
			techObject.MovedTimePerc = CalcPercent(techObject.WorkedTime, techObject.MovedTime);
			techObject.IsLastOne = true;
			list.Add(techObject);
			list.ForEach(delegate(TechObject i)
			{
				i.IsBold = true;
			}
			);
			techObjectCollection.AddRange(list);
			return list;
		}

		/// <summary>
		/// Runs fuel analysis over the span of the track and lets FuelReportTotalsBuilder fill the
		/// rows as fuel periods. Each filling or draining event is then added to the row whose
		/// half-open range [begin, end) holds its time, so an event exactly on a boundary goes to
		/// the later row. Returns the fuel spent over the whole span.
		/// </summary>
		private double CalcFuelSpent(List<TechObject> techObjectCollection, Vehicle vehicle, List<RoutePoint> filteredpoints)
		{
			if (filteredpoints == null || filteredpoints.Count == 0)
			{
				return 0.0;
			}
			FuelControl fuelControl = new FuelControl(filteredpoints.First<RoutePoint>().DateTime, filteredpoints.Last<RoutePoint>().DateTime, (ReportFuelOptions)_fuelSensor.Options, vehicle, false, 0, 540);
			fuelControl.Process(false, false, false, null);
			FuelReportResults fuelReportResults = fuelControl.FuelResults(ReportManager);
			FuelReportTotalsBuilder.CalculateTotals(fuelControl, techObjectCollection.Cast<IFuelPeriod>().ToList<IFuelPeriod>());
			foreach (TechObject techObject in techObjectCollection)
			{
				foreach (FuelFillingFormular current in fuelReportResults.FuelFillings.Where((FuelFillingFormular fuelFormular) => techObject.BeginDateTime <= fuelFormular.Dt && fuelFormular.Dt < techObject.EndDateTime))
				{
					if (current.IsFilling)
					{
						techObject.Filling += current.Volume;
					}
					else
					{
						techObject.Draining += current.Volume;
					}
				}
			}
			return fuelReportResults.FuelSpent;
		}

		/// <summary>
		/// Re-processes each row's own points with the vehicle's filter and the motor sensor to get
		/// engine, moving and idle time, so the rows need the Points that SetZonePoints attached.
		/// </summary>
		private void CalcIdlingTime(List<TechObject> techObjectCollection, Vehicle vehicle)
		{
			foreach (TechObject current in techObjectCollection)
			{
				Route route = new Route(vehicle.Terminal, current.BeginDateTime, current.EndDateTime, current.Points);
				FilterParams filterOptions = vehicle.Params.FilterOptions;
				route.ProcessDataByDays(filterOptions);
				TimeSpan minStopTime = filterOptions.MinStopTime;
				List<SpecialRoutePeriod> periods = route.Periods.ProcessPeriods(vehicle.Terminal, _motorSensor, minStopTime, ReportManager);
				SpecialEquipmentReportStats specialEquipmentReportStats = SpecialEquipmentStatsBuilder.CalculateStats(periods);
				current.WorkedTime = SubtractMilliseconds(specialEquipmentReportStats.MotoHours);
				current.MovedTime = SubtractMilliseconds(specialEquipmentReportStats.MoveHours);
				current.IdleTime = SubtractMilliseconds(specialEquipmentReportStats.IdleHours);
				current.IdleTimePerc = CalcPercent(current.WorkedTime, current.IdleTime);
				current.MovedTimePerc = CalcPercent(current.WorkedTime, current.MovedTime);
			}
		}

		/// <summary>
		/// Both ends are inclusive, so a point exactly on the boundary between two adjacent rows is
		/// added to both.
		/// </summary>
		private void SetZonePoints(IEnumerable<TechObject> techObjectCollection, IEnumerable<RoutePoint> filtered)
		{
			foreach (TechObject current in techObjectCollection)
			{
				foreach (RoutePoint current2 in filtered)
				{
					if (current.BeginDateTime <= current2.DateTime && current2.DateTime <= current.EndDateTime)
					{
						current.Points.Add(current2);
					}
				}
			}
		}

		/// <summary>
		/// Adds to each row the distance of every move or stop period that overlaps it, cut to the
		/// overlap. The four branches exclude each other and cover every overlap: for a row from
		/// 10:00 to 11:00, a period 09:30–10:20 is cut to 10:00–10:20, 10:10–10:40 is taken whole,
		/// 10:50–11:30 is cut to 10:50–11:00, and 09:00–12:00 is cut to the row. A period that only
		/// touches the row's begin or end adds nothing.
		/// </summary>
		private void CalculateDistance(List<TechObject> techObjectCollection, Route route)
		{
			foreach (TechObject current in techObjectCollection)
			{
				foreach (RoutePeriodBase current2 in route.Periods)
				{
					if (current2.PeriodType == RoutePeriodType.Move || current2.PeriodType == RoutePeriodType.Stop)
					{
						if (current2.BeginDateTime < current.BeginDateTime && current2.EndDateTime < current.EndDateTime && current2.EndDateTime > current.BeginDateTime)
						{
							current.Distance += current2.TruncateLeft(current.BeginDateTime).CalcStage();
						}
						else
						{
							if (current.BeginDateTime <= current2.BeginDateTime && current2.EndDateTime <= current.EndDateTime)
							{
								current.Distance += current2.Truncate(current2.BeginDateTime, current2.EndDateTime).CalcStage();
							}
							else
							{
								if (current.BeginDateTime < current2.BeginDateTime && current.EndDateTime < current2.EndDateTime && current2.BeginDateTime < current.EndDateTime)
								{
									current.Distance += current2.TruncateRight(current.EndDateTime).CalcStage();
								}
								else
								{
									if (current2.BeginDateTime <= current.BeginDateTime && current.EndDateTime <= current2.EndDateTime)
									{
										current.Distance += current2.Truncate(current.BeginDateTime, current.EndDateTime).CalcStage();
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Turns the vehicle's zone visits over the report period into rows, merges repeat visits,
		/// fills the gaps with out-of-zone rows and sets each row's Duration and sensor flags.
		/// </summary>
		private List<TechObject> CreateTechObjectWhithZones(TechObject techObject, TechObjectsWorkReportParams options, List<RoutePoint> points)
		{
			Vehicle vehicle = new Vehicle();
			// If several vehicles share the serial number, the last one found is used.
			IEnumerable<Vehicle> vehicles = from g in options.VehiclesGroups
			from i in g.Vehicles
			where i.Terminal.SerialNo == techObject.TerminalSerialNo
			select i;
			foreach (Vehicle current in vehicles)
			{
				vehicle = current;
			}
			Route route = new Route(vehicle.Terminal, options.BeginDateTime, options.EndDateTime, points);
			route.ProcessDataByDays(vehicle.Params.FilterOptions);
			List<ZoneFormular> zoneFormulars = RouteDataProcessor.FillZonesFormular(route.Periods, options.ReportZones);
			// A visit still open at the end of the data has no exit time, so it is closed at the
			// report end.
			if (zoneFormulars.Count != 0 && zoneFormulars.Last<ZoneFormular>().OutputDateTime == default(DateTime))
			{
				zoneFormulars.Last<ZoneFormular>().OutputDateTime = options.EndDateTime;
			}
			List<TechObject> list = (from zoneformular in zoneFormulars
			where zoneformular.Zone.MinimalTimeInZone < zoneformular.OutputDateTime.Subtract(zoneformular.InputDateTime)
			select new TechObject
			{
				BeginDateTime = zoneformular.InputDateTime,
				EndDateTime = zoneformular.OutputDateTime,
				ZoneName = zoneformular.GeoZoneName,
				TechObjectName = techObject.TechObjectName
			}).ToList<TechObject>();
			list = UpdateZones(list, options);
			if (list.Count != 0)
			{
				// An unset begin sorts to the first row and is replaced by the report begin; an
				// unset end on the last row becomes the report end.
				if (list.First<TechObject>().BeginDateTime == default(DateTime))
				{
					list.First<TechObject>().BeginDateTime = options.BeginDateTime;
				}
				if (list.Last<TechObject>().EndDateTime == default(DateTime))
				{
					list.Last<TechObject>().EndDateTime = options.EndDateTime;
				}
			}
			list = AddOutOfRangeZones(list, techObject, points);
			list.ForEach(delegate(TechObject i)
			{
				i.Duration = SubtractMilliseconds(i.EndDateTime.Subtract(i.BeginDateTime));
				i.IsMotorSensorPresent = techObject.IsMotorSensorPresent;
				i.IsFuelSensorPresent = techObject.IsFuelSensorPresent;
			}
			);
			return list;
		}

		/// <summary>
		/// Surrounds the time-ordered visits with EmptyPlace rows: one from the first point to the
		/// first visit, one between each pair of neighbouring visits and one from the last visit to
		/// the last point. points must not be empty.
		/// </summary>
		private List<TechObject> AddOutOfRangeZones(List<TechObject> techObjectCollection, TechObject techObject, List<RoutePoint> points)
		{
			DateTime dateTime = points.First<RoutePoint>().DateTime;
			DateTime dateTime2 = points.Last<RoutePoint>().DateTime;
			if (techObjectCollection.Count == 0)
			{
				TechObject techObject2 = new TechObject
				{
					BeginDateTime = dateTime,
					EndDateTime = dateTime2,
					ZoneName = EmptyPlace,
					TechObjectName = techObject.TechObjectName
				};
				techObjectCollection.Add(techObject2);
			}
			else
			{
				TechObject techObject3 = new TechObject
				{
					BeginDateTime = dateTime,
					EndDateTime = techObjectCollection.First<TechObject>().BeginDateTime,
					ZoneName = EmptyPlace,
					TechObjectName = techObjectCollection.First<TechObject>().TechObjectName
				};
				techObjectCollection.Insert(0, techObject3);
				// Trace with visits A, B, C: after the leading gap the list is g0 A B C and num is
				// 2, so the loop inserts g1 at index 2 and g2 at index 4, giving g0 A g1 B g2 C.
				// Each insert shifts the next visit along by two, hence num2 += 2.
				int num = techObjectCollection.Count - 2;
				int i = 0;
				int num2 = 1;
				while (i < num)
				{
					techObject3 = new TechObject
					{
						BeginDateTime = techObjectCollection[num2].EndDateTime,
						EndDateTime = techObjectCollection[num2 + 1].BeginDateTime,
						ZoneName = EmptyPlace,
						TechObjectName = techObjectCollection.First<TechObject>().TechObjectName
					};
					techObjectCollection.Insert(num2 + 1, techObject3);
					num2 += 2;
					i++;
				}
				techObject3 = new TechObject
				{
					BeginDateTime = techObjectCollection[techObjectCollection.Count - 1].EndDateTime,
					EndDateTime = dateTime2,
					ZoneName = EmptyPlace,
					TechObjectName = techObjectCollection.First<TechObject>().TechObjectName
				};
				techObjectCollection.Insert(techObjectCollection.Count, techObject3);
			}
        // Gaps between touching visits have zero length and are removed here. Overlapping visits,
        // or a visit outside the track, give negative gaps that are removed too, and the same
        // checks apply to the visit rows themselves.
        techObjectCollection.RemoveAll(new Predicate<TechObject>(i => i.BeginDateTime == i.EndDateTime));
        techObjectCollection.RemoveAll(new Predicate<TechObject>(i => i.BeginDateTime > i.EndDateTime));
			return techObjectCollection;
		}

		/// <summary>
		/// Merges visits to the same zone when the next one begins less than TimeBetweenVisits
		/// after the merged row ends. With 10 minutes, for example, 10:00–10:30 and 10:35–11:00
		/// become one row from 10:00 to 11:00, while a start at 11:15 would begin a new row.
		/// Merging keeps the first row object and extends its end, so the input order within a zone
		/// matters, and the result is sorted by begin time across zones.
		/// </summary>
		private List<TechObject> UpdateZones(IEnumerable<TechObject> formulars, TechObjectsWorkReportParams options)
		{
			// TimeBetweenVisits is held in ticks.
			TimeSpan t = TimeSpan.FromTicks(options.TimeBetweenVisits);
			List<TechObject> list = new List<TechObject>();
			List<IGrouping<string, TechObject>> list2 = (from f in formulars
			group f by f.ZoneName).ToList<IGrouping<string, TechObject>>();
			foreach (IGrouping<string, TechObject> current in list2)
			{
				TechObject techObject = null;
				int num = current.Count<TechObject>();
				for (int i = 0; i < num; i++)
				{
					TechObject techObject2 = current.ElementAt(i);
					if (techObject == null)
					{
						techObject = techObject2;
						list.Add(techObject2);
					}
					else
					{
						TimeSpan timeSpan = techObject2.BeginDateTime.Subtract(techObject.EndDateTime);
						if (timeSpan < t)
						{
							techObject.EndDateTime = techObject2.EndDateTime;
							techObject.Points.AddRange(techObject2.Points);
						}
						else
						{
							techObject = techObject2;
							list.Add(techObject2);
						}
					}
				}
			}
			// List.Sort is not stable, so rows with equal begin times may come out in any order.
			list.Sort(delegate(TechObject f1, TechObject f2)
			{
				if (f1 == null && f2 == null)
				{
					return 0;
				}
				if (f1 != null && f2 == null)
				{
					return 1;
				}
				if (f1 == null)
				{
					return -1;
				}
				return f1.BeginDateTime.CompareTo(f2.BeginDateTime);
			}
			);
			return list;
		}

		/// <summary>
		/// Returns null only on cancellation. Otherwise it records the vehicle's motor sensor and
		/// first non-additional fuel sensor in fields for the later steps and sets the presence
		/// flags from them.
		/// </summary>
		private TechObject CreateTechObject(Vehicle vehicle)
		{
			if (CancellationPending)
			{
				return null;
			}
			TechObject techObject = new TechObject
			{
				TechObjectName = vehicle.GosNumber,
				TerminalSerialNo = vehicle.Terminal.SerialNo
			};
			_motorSensor = (MotorSensor)vehicle.Terminal.Profile.Sensors["MotorSensor"];
			if (_motorSensor != null)
			{
				techObject.IsMotorSensorPresent = true;
			}
			_fuelSensor = (from s in vehicle.Terminal.Profile.Sensors.GetSensors<FuelSensor>()
			where !s.IsAdditional
			select s).FirstOrDefault<FuelSensor>();
			if (_fuelSensor != null)
			{
				techObject.IsFuelSensorPresent = true;
			}
			return techObject;
		}

		/// <summary>
		/// Handles a click on a report row: Message holds a ';'-separated view index, row Id,
		/// terminal serial and flag, and when the flag is true the map is left as it is. Otherwise
		/// the view's route is refilled with the periods of the clicked row's time span and shown.
		/// The temperature view setting is switched off and saved before any check, even for a null
		/// message.
		/// </summary>
		protected override void ReportClick(object sender, ReportClickEventArgs e)
		{
			ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
			ReportManager.Config.Save();
			if (e.Message == null)
			{
				return;
			}
			string[] tockens = e.Message.Split(new char[]
			{
				';'
			});
			int num = int.Parse(tockens[0]);
			IReportView reportView = GetView(num);
			Route route = reportView.ReportRoute;
			int id = int.Parse(tockens[1]);
			if (bool.Parse(tockens[3]))
			{
				return;
			}
			route.Periods.Clear();
			reportView.EventPoints.Clear();
			// First throws if no vehicle has this serial.
			Vehicle vehicle = ReportManager.Vehicles.Where((Vehicle o) => o.Terminal.SerialNo == tockens[2]).First<Vehicle>();
			TechObjectsWorkReportObject techObjectsWorkReportObject = (TechObjectsWorkReportObject)reportView.ReportResult.ReportObject;
			// If the row is not in ReportData, for example after CalcTotalData cleared it, the
			// method returns and leaves the route's periods cleared.
			TechObject techObject = techObjectsWorkReportObject.ReportData.Where((TechObject reportObj) => reportObj.Id == id).SingleOrDefault<TechObject>();
			if (techObject == null)
			{
				return;
			}
			route.Periods.AddRange(CreateRoute(vehicle, techObject.BeginDateTime, techObject.EndDateTime));
			route.Terminal = vehicle.Terminal;
			route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
			ReportManager.Host.ScaleMap(route);
			ReportManager.RouteBuilded(route);
			ReportManager.Host.ShowMap();
			ReportManager.GisManager.CurrentMapControl.Refresh();
		}

		/// <summary>
		/// Loads the raw track for the given window and returns its processed periods as a new
		/// list.
		/// </summary>
		private List<RoutePeriodBase> CreateRoute(Vehicle vehicle, DateTime beginDateTime, DateTime endDateTime)
		{
			List<RoutePoint> source = LoadDataTrack(vehicle.Terminal, beginDateTime, endDateTime);
			Route route = new Route(vehicle.Terminal, beginDateTime, endDateTime, source);
			route.ProcessDataByDays(vehicle.Params.FilterOptions);
			return route.Periods.ToList<RoutePeriodBase>();
		}
	}
}
