/*
 * Turns raw route telemetry into fuel-rate points and engine work and idle figures for reports.
 * CalculateFuelPoints is the core: ToFuelPoints and ToFuelPointsByConcreteSensor feed it route
 * points. Its output drives the fuel-based DetermineIdling and FilterRoute overloads, which
 * compare each point's engine flag and fuel rate against a sensor threshold. The MotorSensor
 * overloads pick a method by the sensor's work mode: fuel-rate thresholds, a decoded digital
 * input, or, for tachometer idling, periods computed by Route. DetermineFuelSpentInPoints and
 * DetermineFuelSpentInPoints2 work separately, spreading analog counter readings over the route
 * points as per-hour rates. CalculateFuelPoints writes EngineFlag back onto the passed RoutePoint
 * objects, so callers see that change after any fuel calculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Reporting.Objects;

namespace ZalbeNex.Reporting.ReportHelpers
{
	public static class SensorExtensions
	{
		#region ToFuelPointsByConcreteSensor
			/// <summary>
			/// Same as ToFuelPoints, but uses the caller's fuel sensor instead of the one found in
			/// the terminal profile, so that sensor's DIN0 channel and K coefficient decide which
			/// input is read and how it is scaled.
			/// </summary>
			public static List<FuelReportPoint> ToFuelPointsByConcreteSensor(this List<RoutePoint> points, Terminal terminal, bool useInternalEngineFlag, int resampleFilter, FuelCalculationSesnor fuelCalcSensor)
			{
				return CalculateFuelPoints(points, terminal, useInternalEngineFlag, resampleFilter, fuelCalcSensor);
			}
		#endregion ToFuelPointsByConcreteSensor


		#region DetermineIdling
			/// <summary>
			/// Returns one 0/1 idle flag per entry of points, chosen by WorkModeType. A work mode
			/// matching none of the branches, or digital mode with Din1 at -1 or below, yields all
			/// zeros.
			/// </summary>
			public static int[] DetermineIdling(this MotorSensor sensor, Terminal terminal, List<RoutePoint> points)
			{
				if (sensor.WorkModeType == MotorSensorWorkMode.FuelCalculationSensor) return DetermineIdling(sensor.LimitationValue, terminal, points);
				if (sensor.WorkModeType == MotorSensorWorkMode.DigitalSensor && sensor.Din1 > -1) return DetermineIdling(sensor.Din1, sensor.InverseRevolution, points);
				if (sensor.WorkModeType == MotorSensorWorkMode.TachometerSensor)
				{
					// Tachometer mode builds a Route spanning the first to last point, and First()
					// throws on an empty list. Data is split by day with the vehicle's filter
					// options before ProcessPeriods classifies the periods.
					var route = new ZalbeNex.Data.Routes.Route(terminal, points.First().DateTime, points.Last().DateTime, points);
					route.ProcessDataByDays(terminal.Vehicle.Params.FilterOptions);
					var specPoints = route.Periods.ProcessPeriods(terminal, sensor, TimeSpan.Zero, null);
					var result = new int[points.Count];
					for (int i = 0; i < points.Count; i++)
					{
						var point = points[i];
						// The first period whose span, bounds included, holds the point's time
						// decides its flag. Points outside every period keep 0.
						var period = specPoints.FirstOrDefault(x => point.DateTime >= x.Points.First().DateTime && point.DateTime <= x.Points.Last().DateTime);
						if (period != null)
						{
							result[i] = period.SpecialPeriodType == PeriodType.StopIdle ? 1 : 0;
						}
					}

					return result;
				}

				return new int[points.Count];
			}
			/// <summary>
			/// Idle means the engine flag is set and the fuel rate of this point or of the previous
			/// fuel point is below minValue. Example: minValue 2, rates 1.5 then 3, engine on at
			/// both, give 1, 1. Flags are stored by index in the fuel point list, which can be
			/// shorter than points because CalculateFuelPoints keeps only positive readings, so
			/// trailing entries stay 0.
			/// </summary>
			private static int[] DetermineIdling(double minValue, Terminal terminal, List<RoutePoint> points)
			{
				var result = new int[points.Count];
				// Always uses the internal engine flag (analog value above the motor sensor's
				// MinValue) and no resampling.
				var fuelPoints = points.ToFuelPoints(terminal, true, 0);
				FuelReportPoint prev = null;
				for (int i = 0; i < fuelPoints.Count; i++)
				{
					var point = fuelPoints[i];

					if (point.Engine > 0)
					{
						result[i] = (point.FuelValue < minValue) || (prev != null && prev.FuelValue < minValue) ? 1 : 0;
					}

					// prev advances on every point, engine on or off, so the look-back is always
					// to the immediately preceding fuel point.
					prev = point;
				}

				return result;
			}
			/// <summary>
			/// A point is idle when the digital input is active and the previous point's speed was
			/// 0. The first point is always 0 because it has no predecessor.
			/// </summary>
			private static int[] DetermineIdling(int din, bool inverted, List<RoutePoint> points)
			{
				int[] result = new int[points.Count];
				RoutePoint prev = null;
				for (int i = 0; i < points.Count; i++)
				{
					var point = points[i];

					result[i] = (DigitalSensorCollection.DecodeInputState(point.DIG_IO, din, inverted) && point.Speed >= 0 && prev != null && prev.Speed == 0) ? 1 : 0;

					prev = points[i];
				}

				return result;
			}
		#endregion DetermineIdling

		#region FilterRoute
			/// <summary>
			/// Ignores the motor sensor and works from ready fuel points, using the thresholds of
			/// the profile's FuelCalculationSesnor.
			/// </summary>
			public static EngineWorkData FilterRoute(this MotorSensor sensor, Terminal terminal, List<FuelReportPoint> points)
			{
				var fuelCalcSensor = terminal.Profile.Sensors.GetSensor<FuelCalculationSesnor>();
				return FilterRoute(fuelCalcSensor, points);
			}
			public static EngineWorkData FilterRoute(this MotorSensor sensor, Terminal terminal, List<RoutePoint> points)
			{
				// Delegates with resampleFilter 0, so fuel rates are computed per consecutive
				// point pair rather than per time bucket.
				return FilterRoute(sensor, terminal, points, 0);
			}
			public static EngineWorkData FilterRoute(this MotorSensor sensor, Terminal terminal, List<RoutePoint> points, int resampleFilter)
			{
				// Fuel mode is taken if either WorkMode or WorkModeType says so. The digital
				// branch below checks WorkMode only.
				if (sensor.WorkMode == MotorSensorWorkMode.FuelCalculationSensor || sensor.WorkModeType == MotorSensorWorkMode.FuelCalculationSensor)
				{
					var fuelCalcSensor = terminal.Profile.Sensors.GetSensor<FuelCalculationSesnor>();
					var fuelPoints = points.ToFuelPoints(terminal, true, resampleFilter);
					return FilterRoute(fuelCalcSensor, fuelPoints);
				}

				if (sensor.WorkMode == MotorSensorWorkMode.DigitalSensor)
				{
					var din0 = sensor.DIN0;
					var sensors = terminal.Profile.DigitalSensors;
					// Inversion comes from the digital sensor stored at index DIN0 in the profile.
					// The cast throws if that entry is not a DigitalSensorBase.
					var inverted = ((DigitalSensorBase)sensors[din0]).Inverted;
					var result = new EngineWorkData();

					var workedTime = TimeSpan.FromSeconds(0);
					var idleTime = TimeSpan.FromSeconds(0);
					// With fewer than two points, both totals stay zero.
					if (points.Count > 1)
					{
						var prevState = DigitalSensorCollection.DecodeInputState(points[0].DIG_IO, din0, inverted);
						var state = prevState;
						var prev = points[0];
						var prevDateTime = prev.DateTime;
						for (int i = 1; i < points.Count; i++)
						{
							var point = points[i];
							var current = DigitalSensorCollection.DecodeInputState(point.DIG_IO, din0, inverted);
							// Worked time accrues only at on-to-off transitions, measured from the
							// last transition or from the first point. prevDateTime then marks the
							// new transition.
							if (current != state)
							{
								if (!current) workedTime += point.DateTime - prevDateTime;

								prevDateTime = point.DateTime;
								state = current;
							}

							// Idle time counts each interval ending on an active point when that
							// point is stationary, or when it moves but the previous point was
							// stationary.
							if (current)
							{
								var time = point.DateTime - prev.DateTime;
								if (point.Speed == 0 || (point.Speed > 0 && prev.Speed == 0)) idleTime += time;
							}

							prev = point;
						}

						// Closes an on-period still open at the end. Example: points at 0, 10, 20
						// and 30 min, all active, give no transitions, so the tail adds 30 min.
						// With states on, on, off, on, the off at 20 adds 20 min, the on at 30
						// moves prevDateTime to 30, and the tail adds nothing.
						var lastIndex = points.Count - 1;
						var last = points[lastIndex];
						if (prevDateTime != last.DateTime)
						{
							prevState = DigitalSensorCollection.DecodeInputState(last.DIG_IO, din0, inverted);
							if (prevState) workedTime += last.DateTime - prevDateTime;
						}
					}

					result.WorkedTime = workedTime;
					result.IdlingTime = idleTime;
					return result;
				}

				// Any other work mode returns empty totals.
				return new EngineWorkData();
			}
			/// <summary>
			/// Each interval ending on an engine-on point is added to worked time, even if the
			/// previous point had the engine off. It is also added to idle time when either end's
			/// fuel rate is below MinSpent. The first point adds nothing. Example: points 5 min
			/// apart, engine on, rates 1 then 4, MinSpent 2 give 5 min worked and 5 min idle.
			/// </summary>
			public static EngineWorkData FilterRoute(this FuelCalculationSesnor sensor, List<FuelReportPoint> points)
			{
				var result = new EngineWorkData();
				FuelReportPoint prev = null;
				foreach (var point in points)
				{
					if (point.Engine > 0)
					{
						result.WorkedTime += prev != null ? point.Time - prev.Time : new TimeSpan(0);
						if (point.FuelValue < sensor.MinSpent || (prev != null && prev.FuelValue < sensor.MinSpent)) result.IdlingTime += prev != null ? point.Time - prev.Time : new TimeSpan(0);
					}
					prev = point;
				}

				return result;
			}
		#endregion FilterRoute

		#region ToFuelPoints
			/// <summary>
			/// Looks up the fuel sensor in the terminal profile and delegates to
			/// CalculateFuelPoints.
			/// </summary>
			public static List<FuelReportPoint> ToFuelPoints(this List<RoutePoint> points, Terminal terminal, bool useInternalEngineFlag, int resampleFilter)
			{
				var fuelCalcSensor = terminal.Profile.Sensors.GetSensor<FuelCalculationSesnor>();
				return CalculateFuelPoints(points, terminal, useInternalEngineFlag, resampleFilter, fuelCalcSensor);
			}
		#endregion ToFuelPoints

		/// <summary>
		/// Spreads counter readings (input / K) over the route as per-hour rates, one entry per
		/// route point in order. The first entry is always 0 at points[0]'s time, and an empty list
		/// throws on points[0]. With AinCollection entries, the enabled channels are summed at each
		/// point and Invert flips a channel's sign. Otherwise the single channel Ain[DIN0] is used.
		/// </summary>
		public static List<FuelReportPoint> DetermineFuelSpentInPoints(List<RoutePoint> points, FuelCalculationSesnor fuelCalcSensor)
		{
			List<FuelReportPoint> fuelReportPoints = new List<FuelReportPoint>();
			double value = 0;
			int differentPointsCount = 0;
			int currentIndex = 0; // Для определения индекса первой точки без смены
			int replaceIndex = 0; // Для определения индекса первой точки со смененным значением (количеством топлива)
			// When the gap between non-zero readings is longer than these 5 minutes, the gap is
			// filled with zero rates instead of a computed rate.
			TimeSpan timeDiffTreshold = new TimeSpan(0, 0, 5, 0);

			fuelReportPoints.Add(new FuelReportPoint() { InputValue = 0, Time = points[0].DateTime });

			if (fuelCalcSensor.AinCollection.Count() > 0)
			{
				#region Если работаем через настройки датчиков
				for (int i = 1; i < points.Count; i++)
				{
					double currentValue = 0;

					foreach (DrtInput item in fuelCalcSensor.AinCollection)
					{
						if (item.Enable)
						{
							value = points[i].Ain[item.AIN];
							var calculationCurrentValue = (item.K != 0) ? value / item.K : 0;

							if (item.Invert) calculationCurrentValue = -calculationCurrentValue;

							currentValue += calculationCurrentValue;
						}
						differentPointsCount++;
					}

					// A non-zero reading closes the gap since the last non-zero point,
					// currentIndex. The rate is reading / hours elapsed, written for each point
					// currentIndex+1..i with divisor j counting down from the gap length. Example:
					// readings at 0, 1, 2 and 3 min with 0.5 at 3 min give hours 0.05, rate 10,
					// and entries 10/3, 10/2, 10/1.
					if (currentValue != 0)
					{
						var timeDiff = points[i].DateTime - points[currentIndex].DateTime;
						double hours = timeDiff.TotalHours;
						int currentIndexDifCount = i - currentIndex;
						int replaceZero = currentIndex + 1;

						differentPointsCount = currentIndexDifCount;
						replaceIndex = replaceZero;

						double calculatedValue = hours != 0 ? currentValue / hours : 0;

						if (hours <= timeDiffTreshold.TotalHours)
						{
							for (int j = currentIndexDifCount; j > 0; j--)
							{
								var fuelPoint = new FuelReportPoint { InputValue = calculatedValue / j, Time = points[replaceZero].DateTime };
								fuelReportPoints.Add(fuelPoint);
								replaceZero++;
							}
						}
						else
						{
							for (int j = currentIndexDifCount; j > 0; j--)
							{
								var fuelPoint = new FuelReportPoint { InputValue = 0, Time = points[replaceZero].DateTime };
								fuelReportPoints.Add(fuelPoint);
								replaceZero++;
							}
						}

						currentIndex = i;
					}
					

					// At the last point, if the reading was zero, the indices after the last
					// non-zero point are padded with zero rates, keeping one entry per point.
					if (i == points.Count - 1)
					{
						if (currentValue == 0)
						{
							int count = points.Count;
							replaceIndex = currentIndex + 1;
							for (int j = count - replaceIndex; j > 0; j--)
							{
								if (replaceIndex == count)
								{
									return fuelReportPoints;
								}

								var fuelPoint = new FuelReportPoint { InputValue = 0, Time = points[replaceIndex].DateTime };
								fuelReportPoints.Add(fuelPoint);
								replaceIndex++;
							}
						}
					}
				}
				#endregion Если работаем через настройки датчиков
			}
			else
			{
				#region Если работаем без настроек датчиков
				// Single-channel version of the loop above. It reads Ain[DIN0] scaled by the
				// sensor's K, with the same gap threshold, divisor and zero padding.
				for (int i = 1; i < points.Count; i++)
				{
					value = fuelCalcSensor.K != 0 ? points[i].Ain[fuelCalcSensor.DIN0] / fuelCalcSensor.K : 0;
					
					if (value != 0)
					{
						var timeDiff = (points[i].DateTime - points[currentIndex].DateTime).TotalHours;
						int currentIndexDifCount = i - currentIndex;
						int replaceZero = currentIndex + 1;

						differentPointsCount = currentIndexDifCount;
						replaceIndex = replaceZero;

						double calculatedValue = timeDiff != 0 ? value / timeDiff : 0;

						if (timeDiff <= timeDiffTreshold.TotalHours) 
						{
							for (int j = currentIndexDifCount; j > 0; j--)
							{
								var fuelPoint = new FuelReportPoint { InputValue = calculatedValue / j, Time = points[replaceZero].DateTime };
								fuelReportPoints.Add(fuelPoint);
								replaceZero++;
							}
						}
						else
						{
							for (int j = currentIndexDifCount; j > 0; j--)
							{
								var fuelPoint = new FuelReportPoint { InputValue = 0, Time = points[replaceZero].DateTime };
								fuelReportPoints.Add(fuelPoint);
								replaceZero++;
							}
						}

						currentIndex = i;
					}

					if (i == points.Count - 1)
					{
						if (value == 0)
						{
							replaceIndex = currentIndex + 1;
							for (int j = points.Count - replaceIndex; j > 0; j--)
							{
								var fuelPoint = new FuelReportPoint { InputValue = 0, Time = points[replaceIndex].DateTime };
								fuelReportPoints.Add(fuelPoint);
								replaceIndex++;
							}
						}
					}
				}
				#endregion Если работаем без настроек датчиков

				return fuelReportPoints;
			}

			return fuelReportPoints;
		}

		/// <summary>
		/// Like DetermineFuelSpentInPoints, but each AinCollection channel gets its own rate list,
		/// keyed by a new FuelInfoDrt, and the lists are merged afterwards. Here rates are not
		/// divided by j, and negative rates are clamped to 0. Disabled channels still get a list,
		/// made of zero rates. The result starts with a zero point at points[0]'s time.
		/// </summary>
		public static List<FuelReportPoint> DetermineFuelSpentInPoints2(this List<RoutePoint> points, FuelCalculationSesnor fuelCalcSensor)
		{
			Dictionary<FuelInfoDrt, List<FuelReportPoint>> driverData = new Dictionary<FuelInfoDrt, List<FuelReportPoint>>();
			List<FuelInfoDrt> fuelInfoDrts = new List<FuelInfoDrt>();

			List<FuelReportPoint> fuelReportPoints = new List<FuelReportPoint>();
			double value = 0;
			int differentPointsCount = 0;
			int currentIndex = 0; // Для определения индекса первой точки без смены
			int replaceIndex = 0; // Для определения индекса первой точки со смененным значением (количеством топлива)
			TimeSpan timeDiffTreshold = new TimeSpan(0, 0, 5, 0);

			fuelReportPoints.Add(new FuelReportPoint { InputValue = 0, Time = points[0].DateTime });

			if (fuelCalcSensor.AinCollection.Count() > 0)
			{
				#region Если работаем через настройки датчиков
				foreach (DrtInput item in fuelCalcSensor.AinCollection)
				{
					// isFirstPoint and currentIndex restart for each channel, so every channel is
					// scanned from the first route point.
					bool isFirstPoint = true;
					currentIndex = 0;
					differentPointsCount = 0;

					fuelInfoDrts.Add(new FuelInfoDrt() { Inverted = item.Invert });
					List<FuelReportPoint> points1 = new List<FuelReportPoint>();
					driverData.Add(fuelInfoDrts[fuelInfoDrts.Count - 1], points1);

					for (int i = 1; i < points.Count; i++)
					{
						double currentValue = 0;

						if (item.Enable)
						{
							value = points[i].Ain[item.AIN];
							var calculationCurrentValue = (item.K != 0) ? value / item.K : 0;

							currentValue = calculationCurrentValue;
						}

						differentPointsCount++;

						// Если мы нашли предыдущую точку с DigIn > 0, с тех пор прошло меньше минуты, и мы не нашли первую точку
						if (currentValue != 0 && isFirstPoint)
						{
							TimeSpan t = new TimeSpan(0, 1, 0);

							// The first non-zero reading less than a minute after points[0] is
							// skipped without moving currentIndex, so its interval merges into the
							// next reading. The continue also skips the end-of-list padding when
							// this is the last point.
							if ((points[i].DateTime - points[currentIndex].DateTime).TotalMinutes < t.TotalMinutes)
							{
								isFirstPoint = false;
								continue;
							}
						}

						if (currentValue != 0)
						{
							isFirstPoint = false;

							var timeDiff = points[i].DateTime - points[currentIndex].DateTime;
							double hours = timeDiff.TotalHours;
							int currentIndexDifCount = i - currentIndex;
							int replaceZero = currentIndex + 1;

							differentPointsCount = currentIndexDifCount;
							replaceIndex = replaceZero;

							double calculatedValue = hours != 0 ? currentValue / hours : 0;

							if (calculatedValue < 0)
							{
								calculatedValue = 0;
							}

							// Within 5 minutes, every point of the gap gets the same rate. For
							// example, 0.5 units over 3 minutes gives 10 per hour at each of the
							// three points.
							if (hours <= timeDiffTreshold.TotalHours)
							{
								for (int j = currentIndexDifCount; j > 0; j--)
								{
									var fuelPoint = new FuelReportPoint { InputValue = calculatedValue, Time = points[replaceZero].DateTime };
									points1.Add(fuelPoint);
									replaceZero++;
								}
							}
							else
							{
								for (int j = currentIndexDifCount; j > 0; j--)
								{
									var fuelPoint = new FuelReportPoint { InputValue = 0, Time = points[replaceZero].DateTime };
									points1.Add(fuelPoint);
									replaceZero++;
								}
							}
							currentIndex = i;
						}
					

						if (i == points.Count - 1)
						{
							if (currentValue == 0)
							{
								int count = points.Count;
								replaceIndex = currentIndex + 1;
								for (int j = count - replaceIndex; j > 0; j--)
								{
									if (replaceIndex == count)
									{
										break;
									}

									var fuelPoint = new FuelReportPoint { InputValue = 0, Time = points[replaceIndex].DateTime };
									points1.Add(fuelPoint);
									replaceIndex++;
								}
							}
						}
					}
				}
				#endregion Если работаем через настройки датчиков
			}
			else
			{
				#region Если работаем без настроек датчиков
				// Same single-channel path as in DetermineFuelSpentInPoints, except that negative
				// rates clamp to 0 and rates are not divided by j. It returns here, skipping the
				// merge.
				for (int i = 1; i < points.Count; i++)
				{
					value = fuelCalcSensor.K != 0 ? points[i].Ain[fuelCalcSensor.DIN0] / fuelCalcSensor.K : 0;
					
					if (value != 0)
					{
						var timeDiff = (points[i].DateTime - points[currentIndex].DateTime).TotalHours;
						int currentIndexDifCount = i - currentIndex;
						int replaceZero = currentIndex + 1;

						differentPointsCount = currentIndexDifCount;
						replaceIndex = replaceZero;

						double calculatedValue = timeDiff != 0 ? value / timeDiff : 0;

						if (calculatedValue < 0)
						{
							calculatedValue = 0;
						}

						if (timeDiff <= timeDiffTreshold.TotalHours) 
						{
							for (int j = currentIndexDifCount; j > 0; j--)
							{
								var fuelPoint = new FuelReportPoint { InputValue = calculatedValue, Time = points[replaceZero].DateTime };
								fuelReportPoints.Add(fuelPoint);
								replaceZero++;
							}
						}
						else
						{
							for (int j = currentIndexDifCount; j > 0; j--)
							{
								var fuelPoint = new FuelReportPoint { InputValue = 0, Time = points[replaceZero].DateTime };
								fuelReportPoints.Add(fuelPoint);
								replaceZero++;
							}
						}

						currentIndex = i;
					}

					if (i == points.Count - 1)
					{
						if (value == 0)
						{
							replaceIndex = currentIndex + 1;
							for (int j = points.Count - replaceIndex; j > 0; j--)
							{
								var fuelPoint = new FuelReportPoint { InputValue = 0, Time = points[replaceIndex].DateTime };
								fuelReportPoints.Add(fuelPoint);
								replaceIndex++;
							}
						}
					}
				}
				#endregion Если работаем без настроек датчиков

				return fuelReportPoints;
			}

			int minPointsCount = 0;

			// Merging walks only as many indices as the shortest channel list. fuelInfoDrts has at
			// least one entry here because this branch needs a non-empty AinCollection.
			minPointsCount = driverData[fuelInfoDrts.First()].Count;


			foreach (FuelInfoDrt fuelInfoDrt in fuelInfoDrts)
			{
				if (minPointsCount > driverData[fuelInfoDrt].Count)
				{
					minPointsCount = driverData[fuelInfoDrt].Count;
				}
			}

			// Each merged rate is the sum of the non-inverted channels minus the inverted ones at
			// the same index, clamped to 0 and timed by the first channel's entry. Example: 6 and
			// 4 non-inverted with 3 inverted give 7.
			for (int i = 0; i < minPointsCount; i++)
			{
				double currentFuelValue = 0;

				var FuelInfos = fuelInfoDrts.Where(f => !f.Inverted).ToList();

				foreach (var info in FuelInfos)
				{
					currentFuelValue += driverData[info][i].InputValue;
				}

				FuelInfos = fuelInfoDrts.Where(f => f.Inverted).ToList();

				foreach (var info in FuelInfos)
				{
					currentFuelValue -= driverData[info][i].InputValue;
				}

				if (currentFuelValue < 0)
				{
					currentFuelValue = 0;
				}

				var fuelPoint = new FuelReportPoint { InputValue = currentFuelValue, Time = driverData[fuelInfoDrts[0]][i].Time };
				fuelReportPoints.Add(fuelPoint);
			}

			return fuelReportPoints;
		}
		#region CalculateFuelPoints
			/// <summary>
			/// Keeps only route points whose DIN0 analog value is positive, but sets EngineFlag on
			/// every route point, kept or not. The engine flag is 0 without a MotorSensor.
			/// Otherwise it is either value &gt; MinValue (internal flag) or the motor sensor's
			/// reading of the digital inputs. Two or more kept points become per-hour fuel rates,
			/// either by time buckets of resampleFilter seconds or per consecutive pair. A single
			/// kept point is returned with FuelValue 0.
			/// </summary>
			private static List<FuelReportPoint> CalculateFuelPoints(List<RoutePoint> points, Terminal terminal, bool useInternalEngineFlag, int resampleFilter, FuelCalculationSesnor fuelCalcSensor)
			{
				var result = new List<FuelReportPoint>();

				var engineSensor = terminal.Profile.Sensors.GetSensor<MotorSensor>();

				foreach (var point in points)
				{
					// DIN0 below 0 gives value 0, so no point is kept.
					var value = fuelCalcSensor.DIN0 < 0 ? 0 : point.Ain[fuelCalcSensor.DIN0];

					var engineFlag = engineSensor == null ? 0 : (useInternalEngineFlag ? value > engineSensor.MinValue ? 1 : 0 : engineSensor.GetValue((int)point.DIG_IO, terminal.Profile.DigitalSensors));
					point.EngineFlag = engineFlag > 0;

					if (value > 0)
					{
						var fuelPoint = new FuelReportPoint
						{
							InputValue = value,
							Time = point.DateTime,
							Speed = point.Speed,
							FuelValue = 0,
							Engine = engineFlag
						};

						result.Add(fuelPoint);
					}
				}

				if (result.Count > 1)
				{
					var result1 = new List<FuelReportPoint>();
					if (resampleFilter > 0)
					{
						var range = TimeSpan.FromSeconds(resampleFilter);

						var firstTime = result[0].Time;
						// Buckets start at the first kept time with its seconds component
						// subtracted, and each spans resampleFilter seconds. Example:
						// resampleFilter 60 and a first time of 10:00:25 give a bucket from
						// 10:00:00 to 10:01:00.
						firstTime = firstTime.AddSeconds(-result[0].Time.Second);

						var pointTime = firstTime;
						var rangeBeforeTime = firstTime.Add(range);
						var averageCount = 0;
						var averagePoint = new FuelReportPoint();

						for (int i = 0; i < result.Count; i++)
						{
							var point = result[i];
							// Inside the bucket, input, speed and engine are summed, and the
							// bucket takes the latest point's time.
							if (point.Time >= pointTime && point.Time <= rangeBeforeTime)
							{
								averagePoint.InputValue += point.InputValue;
								averagePoint.Speed += point.Speed;
								averagePoint.Engine += point.Engine;
								averagePoint.Time = point.Time;
								averageCount++;
							}
							else if (point.Time > rangeBeforeTime)
							{
								// A point past the bucket end closes the bucket, and that point
								// opens the next one. The next bucket moves forward by exactly one
								// range, even if the point lies further ahead.
								if (averageCount == 0) averageCount = 1;

								averagePoint.Speed = averagePoint.Speed / averageCount;
								averagePoint.Engine = averagePoint.Engine / averageCount;
								// Summed input / K / bucket hours. Example: inputs totalling 30, K
								// 10 and a 60 s range give 30 / 10 / (1/60) = 180 per hour.
								averagePoint.FuelValue = averagePoint.InputValue / fuelCalcSensor.K / range.TotalHours;
								result1.Add(averagePoint);
								averagePoint = new FuelReportPoint();
								averageCount = 0;
								averagePoint.InputValue += point.InputValue;
								averagePoint.Speed += point.Speed;
								averagePoint.Engine += point.Engine;
								averagePoint.Time = point.Time;
								averageCount++;

								pointTime = rangeBeforeTime;
								rangeBeforeTime = pointTime.Add(range);
							}
						}
					}
					else
					{
						// Without resampling, the first kept point is copied as is, with FuelValue
						// 0. Each later point gets InputValue / K / hours since the previous kept
						// point, and is dropped when that gap or K is not positive. Example: input
						// 10, K 100 and a 6 minute gap give 10 / 100 / 0.1 = 1 per hour.
						result1.Add(result[0]);

						for (int i = 1; i < result.Count; i++)
						{
							var prevPoint = result[i - 1];
							var curPoint = result[i];
							var difTime = (curPoint.Time - prevPoint.Time).TotalHours;
							if (difTime > 0 && fuelCalcSensor.K > 0)
							{
								var value = curPoint.InputValue / fuelCalcSensor.K / difTime;

								curPoint.FuelValue = value;
								result1.Add(curPoint);
							}
						}
					}

					result = result1;
				}

				return result;
			}
		#endregion CalculateFuelPoints
	}

	/// <summary>
	/// Key object for one input channel in DetermineFuelSpentInPoints2. It defines no equality, so
	/// each instance is a separate dictionary key. Inverted decides whether that channel's rates
	/// are added or subtracted.
	/// </summary>
	public class FuelInfoDrt
	{
		public string Name { get; set; }
		public bool Inverted { get; set; }

		public FuelInfoDrt()
		{
		}
	}
}
