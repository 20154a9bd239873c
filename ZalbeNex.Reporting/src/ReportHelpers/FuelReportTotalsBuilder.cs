using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Linq;
using Scout.Interfaces;
using ZalbeNex.Data.Reports;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Properties;
using ZalbeNex.Reports.Fuel;

namespace ZalbeNex.Reporting.ReportHelpers
{
	/// <summary>
	/// Fuel report totals builder
	/// </summary>
	public class FuelReportTotalsBuilder
	{
		/// <summary>
		/// Fuel sensor precision
		/// </summary>
		public double FuelSensorPrecision { get; set; }

		/// <summary>
		/// Fuel values collection
		/// </summary>
		public List<AvgFuelZag1> FuelValues { get; set; }
		
		/// <summary>
		/// Filling and drain periods list
		/// </summary>
		public List<OzkPeriod> OzkPeriods { get; set; }

		/// <summary>
		/// Fuel report total info
		/// </summary>
		public FuelSpentDetectionInfo Info { get; set; }

		public bool AllowSpentAtStops { get; set; }

		#region CalculateTotals

		/// <summary>
		/// Rebuild route periods. Splits periods by fuel recording events.
		/// </summary>
		/// <param name="periods">Route periods</param>
		/// <param name="results">Fuel report result</param>
		/// <returns>Splitted periods</returns>
		private static List<SpecialRoutePeriod> RebuildPeriods(IEnumerable<RoutePeriodBase> periods, FuelReportResults results)
		{
			var newPeriods = new List<SpecialRoutePeriod>();
			var fFormular = results.FuelFillings;
			foreach (var p in periods)
			{
				// The window is half-open: a fueling exactly at BeginDateTime belongs to the
				// previous period, one exactly at EndDateTime to this one.
				var fuelingsInPeriod = fFormular.Where(f => f.Dt > p.BeginDateTime && f.Dt <= p.EndDateTime).OrderBy(f => f.Dt).ToList();
				// определение типа периода для корректного выбора типа периода заправки или слива
				int period = 0;
				switch (p.PeriodType)
				{
					case RoutePeriodType.Stop:
						period = (int)PeriodType.Stop;
						break;
					case RoutePeriodType.Move:
						period = (int)PeriodType.Move;
						break;
					case RoutePeriodType.Break:
					case RoutePeriodType.NoGps:
						period = (int)PeriodType.StopIdle;
						break;
					case RoutePeriodType.None:
						// Special periods keep the type they were already given; any other class
						// throws in GetTypePeriod.
						period = GetTypePeriod(p);
						break;
					default:
						throw new InvalidEnumArgumentException(Resources.FuelReportTotalsBuilder_RebuildPeriods_Данный_тип_периода_отсутствует_);
				}
				
				// Only two or more fuelings trigger splitting; with one or none the period is
				// copied whole by FromPeriod.
				if (fuelingsInPeriod.Count > 1)
				{
					var n = 0;
					var counter = 0;
					var counterStart = 0;

					var time = fuelingsInPeriod[n].Dt;
					// A fueling event closes a sub-period at the first point more than 30 seconds
					// after it; that point ends the closed piece and starts the next one.
					var down = time.AddSeconds(30);

					var points = new List<RoutePoint>();
					var begin = p.BeginDateTime;
					foreach(var point in p.Points)
					{
						// The boundary point is added before the check, so it ends the closed
						// piece, and the next piece begins at its timestamp with an empty point
						// list.
						points.Add(point);
						if (point.DateTime > down)
						{
							var distant = p as IRouteMovePeriod != null ? ((IRouteMovePeriod)p).Distance : 0;
							var address = p as IRouteStopPeriod != null ? ((IRouteStopPeriod)p).Address : string.Empty;
							// Distance is recomputed from the point index range only for move
							// periods; stop and idle pieces keep zero.
							var sp = distant > 0 ? p.CalcStage(counterStart, counter, true) : 0;
							//создаем и добавляем новый период
							newPeriods.Add(new SpecialRoutePeriod
							{
								Address = address,
								BeginDateTime = begin,
								Distance = sp,
								EndDateTime = point.DateTime,
								PeriodType = p.PeriodType,
								Points = points,
								SpecialPeriodType = (PeriodType)period
							});
						
							//сброс
							points = new List<RoutePoint>();
							if (n == fuelingsInPeriod.Count - 1)
							{
								// After the last fueling the threshold is moved past the period
								// end so no further split happens and the remaining points go to
								// the final piece.
								down = p.EndDateTime.AddDays(1);
							}
							else
							{
								n++;
								down = fuelingsInPeriod[n].Dt.AddSeconds(30);
							}
							counterStart = counter;
							begin = point.DateTime;
						}
						counter++;
					}

					// Points after the last split form the final piece, which always ends at the
					// source period's EndDateTime.
					if (points.Count > 0)
					{
						var address = p as IRouteStopPeriod != null ? ((IRouteStopPeriod)p).Address : string.Empty;
						//добавляем последний период
						newPeriods.Add(new SpecialRoutePeriod
						{
							Address = address,
							BeginDateTime = begin,
							Distance = p.CalcStage(counterStart, counter, true),
							EndDateTime = p.EndDateTime,
							PeriodType = p.PeriodType,
							Points = points,
							SpecialPeriodType = (PeriodType)period
						});
					}
				}
				else
				{
					newPeriods.Add(SpecialRoutePeriod.FromPeriod(p));
				}
			}
			return newPeriods;
		}

		/// <summary>
		/// Приведение типа периода к нужному
		/// </summary>
		/// <param name="p">Период</param>
		/// <returns>Тип периода</returns>
		private static int GetTypePeriod(RoutePeriodBase p)
		{
			var sp = p as SpecialRoutePeriod;
			if (sp == null)
			{
				throw new InvalidEnumArgumentException(Resources.FuelReportTotalsBuilder_RebuildPeriods_Ошибка_приведения_типа_);
			}
			return (int)sp.SpecialPeriodType;
		}
		/// <summary>
		/// Determines the minimum calibration value across provided AIN channels.
		/// </summary>
		/// <param name="analogSensorCollection">Collection of analog sensors.</param>
		/// <param name="ainCollection">List of AIN channel descriptors.</param>
		/// <returns>Minimum calibration value or zero when none.</returns>
		public static double GetMinCalibrationValue(Data.DeviceProfiles.Sensors.Analog.AnalogSensorCollection analogSensorCollection, List<AinChannelInfo> ainCollection)
		{
			var analogSensorValues = new List<double>();
			for (var g = 0; g < ainCollection.Count; g++)
			{
				if (ainCollection[g].Ain)
				{
					// Each enabled channel contributes its lowest calibration output; the overall
					// minimum of these is returned.
					var pointCollection = analogSensorCollection[ainCollection[g].AinChannel].CalibrationPoints;
					if (pointCollection.Any())
						analogSensorValues.Add((from item in pointCollection select item.OutputValue).Min());
				}
			}
			// Returns zero when no enabled channel has calibration points, so callers then accept
			// every level reading.
			return analogSensorValues.Count > 0 ? analogSensorValues.Min() : 0;
		}

		public static void CalculateTotals(FuelControl fc, List<IFuelPeriod> periods)
		{
			if (fc.Avozk == null)
			{
				return;
			}

			var fuelParams = fc.ReportFuelParams;
			// Будет пересчитана в каждом периоде. Нужна для того чтобы определить сколько топлива было потрачено.
			var performance = 0.0;
			double lastValue = 0, fuelMaxTemp = 0;
			var isAvozkInPeriod = false;

			//Первое значение из таблицы Avg_Fuel_Zag1
			// With no averaged readings in the period the first value is a zero reading, which
			// counts as an unknown level below.
			var prp = fc.AvgFuelZag1.FirstOrDefault();
			var previousValue = prp.Value;
			double maxY = 0;

			foreach (var period in periods)
			{
				//Значения на протяжение одного периода
				var fuelValuesList = new List<double>();
				for (var i = 0; i < fc.AvgFuelZag1.Count; i++)
				{
					var prf = fc.AvgFuelZag1[i];
					if (prf.Date >= period.BeginDateTime)
					{
						var prf1 = fc.AvgFuelZag1[i];
						if (prf1.Date <= period.EndDateTime)
						{
							fuelValuesList.Add(fc.AvgFuelZag1[i].Value);
						}
					}
				}
				// проверка, если ничего не нашли, то один из заметок должен быть либо до или после периода
				if (fc.AvgFuelZag1.Count != 0 && fuelValuesList.Count == 0)
				{
					// Fallback takes the first reading at or after the period start when the
					// previous reading is at or before it, so a period without samples still gets
					// a level.
					for (var i = 0; i < fc.AvgFuelZag1.Count; i++)
					{
						if (i + 1 == fc.AvgFuelZag1.Count) continue;
						var prf = fc.AvgFuelZag1[i];
						if (prf.Date > period.BeginDateTime) continue;
						var prf1 = fc.AvgFuelZag1[i + 1];
						if (prf1.Date < period.BeginDateTime) continue;
						fuelValuesList.Add(fc.AvgFuelZag1[i + 1].Value);
						break;
					}

				}

				isAvozkInPeriod = false;

				var indexes = VectorHelper.FindIndexesAboveZero(fc.FlagR);
				for (int j = 0, c = indexes.Length; j < c; j++)
				{
					int i = (int)indexes[j];
					if (fc.Avozk[i].BeginDateTime >= period.BeginDateTime &&
						fc.Avozk[i].BeginDateTime < period.EndDateTime)
					{
						isAvozkInPeriod = true;
						var type = fc.Avozk[i].EnumType;
						if (type == AvozkType.Filling ||
							(type == AvozkType.Draining))
						{
							var timeStop = fc.ViasFormulars[i].ViasIntervals;
							var pp = timeStop.Where(o => o.TimeSpan >= TimeSpan.FromSeconds(fuelParams.StopTimeLimit) && o.IsStopInterval);
							// A filling or drain counts if a stop interval lasted at least
							// StopTimeLimit seconds, or if events of its type are not ignored
							// during movement.
							if (pp.Count() != 0 || (type == AvozkType.Filling && !fuelParams.IgnoreFillingsAtMove ||
								(type == AvozkType.Draining && !fuelParams.IgnoreDrainingsAtMove)))
							{
								fuelMaxTemp = fc.Avozk[i].Vtopliva;
								// A zero previous level is treated as unknown, so no consumption
								// is added before the first event.
								if (previousValue != 0)
								{
									double dut = 0;
									dut += (previousValue - fuelMaxTemp);
									performance += dut;
								}
								// After a qualifying event the level is taken as the event volume
								// plus its Max, and this becomes the start level for what follows.
								maxY = fc.Avozk[i].Vtopliva + fc.Avozk[i].Max;
								previousValue = maxY;
							}
						}
					}
				}

				lastValue = fuelValuesList.Count == 0 ? 0 : fuelValuesList.Last();

				period.BeginFuelLevel = previousValue;


				if (isAvozkInPeriod)
				{
					previousValue = lastValue;

					double topliv = 0;
					// With an event the spent value is measured from the post-event level maxY,
					// not from the level at the start of the period.
					topliv += (maxY - lastValue);
					performance += topliv;
				}
				else
				{
					performance += (previousValue - lastValue);
					previousValue = lastValue;
				}
				period.EndFuelLevel = lastValue;
				period.FuelSpent = performance;
				// Consumption is per period, so the accumulator is reset after being stored.
				performance = 0;
			}
		}
		/// <summary>
		/// Рассчитывает количество потраченного топлива для списка периодов.
		/// </summary>
		/// <param name="periods">Список периодов, для которых необходимо посчитать потраченное топливо.</param>
		/// <param name="FuelValues">Значения топлива для каждого периода.</param>
		/// <param name="type">Тип стоянки.</param>
		/// <param name="results">Отчет по топливу</param>
		/// <param name="minCalibrationValue">Минимальное значение левела</param>
		public void CalculateTotals(List<IFuelPeriod> periods, List<AvgFuelZag1> FuelValues, StopFuelSpentType type, FuelReportResults results, double minCalibrationValue = 0)
		{
			var fuelValuesList = FuelValues ?? new List<AvgFuelZag1>();
			// Copies are taken so removing matched fillings never changes the caller's lists.
			var ozkPeriods = OzkPeriods == null ? new List<OzkPeriod>() : new List<OzkPeriod>(OzkPeriods);
			var fuelSensorPrecision = FuelSensorPrecision;

			// Первое НЕ НОЛЕВОЕ значение из таблицы Avg_Fuel_Zag1
			var prp = GetFirstNotNullPoint(fuelValuesList, minCalibrationValue);

			// В переменную записывается первое значение, и в цикле она обновляется на переменную для следующего периода
			var previousValue = prp;
			var fillingsList = new List<FuelFillingFormular>(results.FuelFillings ?? new List<FuelFillingFormular>());

			var periodscount = periods.Count;
			var counter = 0;

			var maxFuel = 0.0;
			
			var fillingTime = periods.Count == 0 ? default(DateTime) : periods.First().BeginDateTime;
			foreach (var period in periods)
			{
				counter++;
				if (period == null) continue;
				// Находим предыдущий период таким образом, чтобы он был в пределах текущего и заканчивался раньше текущего. Нужен чтобы найти первую точку периода для поиска заправок в предыдущем периоде.
				OzkPeriod previousPeriodWithinTheCurrent = ozkPeriods.Where(o => o.EndDateTime > period.BeginDateTime &&
					o.EndDateTime < period.EndDateTime && fillingTime <= period.BeginDateTime).FirstOrDefault();
				// When a filling/drain period ends inside this one, readings are taken only from
				// its end so samples from before the event are left out.
				var beginTimeOfPeriod = previousPeriodWithinTheCurrent == null ? period.BeginDateTime : previousPeriodWithinTheCurrent.EndDateTime;

				//Значения за текущий период
				var fuelValuesList1 = fuelValuesList.Where(o => o.Date >= beginTimeOfPeriod && o.Date <= period.EndDateTime).Select(o => o.Value).ToList();

				var fillingDistant = 0.0;
				var drainDistant = 0.0;

				var fillingBefore = 0.0;
				// Поиск заправок в текущем периоде
				var values = fillingsList.Where(val => val.Dt >= period.BeginDateTime && val.Dt <= period.EndDateTime).FirstOrDefault();
				// Если нашли, то вычитаем/прибавляем
				if (values != null)
				{
					if (values.Dt > period.EndDateTime)
					{
						values.Dt = period.EndDateTime;
					}
					fillingBefore = values.Before;
					fillingTime = values.Dt;
					if (values.After > values.Before)
					{
						// Если в середине периода, то -  -  -  -|-  -  -  -
						// Если в 00:00 предыдущего периода, то 00:00 текущего периода не добавляем
						if (fuelValuesList1.Count == 0 ||
							(fuelValuesList1.Max() < values.After && beginTimeOfPeriod == period.BeginDateTime))
						{
							// The post-filling level is added only when no sample already reached
							// it; if readings start after a prior event, it is skipped so it is
							// not counted twice.
							fuelValuesList1.Add(values.After);
						}
						fillingDistant += values.Volume;
					}
					else
					{
						if (fuelValuesList1.Count == 0 ||
							fuelValuesList1.Min() > values.After)
						{
							// For a drain the post-drain level is added only when it is below
							// every sample, so the last value may then be the drained level.
							fuelValuesList1.Add(values.After);
						}
						drainDistant += values.Volume;
					}
					fillingsList.Remove(values);
				}

				// Проверка на то, начался ли следующий трек после текущего периода. Если да, то считать в текущему периоде "сток в пути"
				OzkPeriod endInsidePeriods = ozkPeriods.Where(o => o.EndDateTime > period.EndDateTime && o.BeginDateTime < period.EndDateTime).FirstOrDefault();
				bool hasEndInsidePeriods = endInsidePeriods != null;
				if (fillingDistant > 0)
				{
					maxFuel = fillingDistant;
				}
				double topl = 0;
				// Если количество заправленного топлива больше количества слитого топлива
				bool isFillingMoreThanDrain = fillingDistant - drainDistant > 0;
				// Consumption is measured from the last reading only after a net filling, or when
				// there are more than three samples and spending at stops is allowed.
				var isTakeLast = isFillingMoreThanDrain || (fuelValuesList1.Count > 3 &&  AllowSpentAtStops);
				// An event period still open past this period's end defers consumption to the next
				// period unless filling exceeded draining.
				if (hasEndInsidePeriods && !isFillingMoreThanDrain)
				{
					isTakeLast = false;
				}
				var minFuel = isTakeLast ? fuelValuesList1.Last() : 0.0;
				var fuelMiddle = minFuel;
				// Example: start 100, last 140, filled 60, drained 0 gives 100 - 140 + 60 = 20
				// spent.
				topl = isTakeLast ? previousValue.Value - fuelMiddle + fillingDistant + drainDistant : 0;

				// Если расход совпадает с заправленным объемом, то не учитывать его
				if (type == StopFuelSpentType.SensorValues && topl == maxFuel ||
					type == StopFuelSpentType.SpentRate && Math.Abs(topl - maxFuel) < fuelSensorPrecision)
				{
					topl = 0;
					isTakeLast = false;
				}

				// Если потрачено меньше нуля
				var isEndPeriod = counter >= periodscount;
				// Если это последний период или была заправка, то не обнулять отрицательное потребляемое топливо
				var isToSmall = !isEndPeriod && !isFillingMoreThanDrain && topl < 0.0;
				if (isToSmall)
				{
					topl = 0;
				}
				var spendMinusFilPlusDrain = isTakeLast ? fuelMiddle : 0;
				AddSpentInfo(isFillingMoreThanDrain, fillingDistant, drainDistant, previousValue.Value, period, spendMinusFilPlusDrain, fillingBefore);
				// The running level is carried forward only when a positive last reading was taken
				// and no clamping occurred.
				if (spendMinusFilPlusDrain > 0 && !isToSmall )
				{
					previousValue.Value = spendMinusFilPlusDrain;
				}
			}
		}

		/// <summary>
		/// Рассчитывает количество потраченного топлива для списка периодов.
		/// </summary>
		/// <param name="routePeriods">Список периодов, для которых необходимо посчитать потраченное топливо.</param>
		/// <param name="type">Тип стоянки.</param>
		/// <param name="norms">Нормы</param>
		/// <param name="totalSpent">Данные расхода топлива</param>
		/// <param name="results">Отчет по топливу</param>
		/// <param name="stage">Дистанция</param>
		/// <param name="minCalibrationValue">Минимальное значение левела</param>
		public List<FuelSpentDataInfo> CalculateTotals(IEnumerable<RoutePeriodBase>routePeriods, StopFuelSpentType type, FuelSpentNorms norms,
			FuelSpentBase totalSpent, FuelReportResults results, double stage, double minCalibrationValue = 0)
		{
			var fuelSpentInfo = new List<FuelSpentDataInfo>{
				// Расход хода.
				new FuelSpentDataInfo { Data = new MoveFuelSpentData(), DataType = DataType.Move },
				// Расход работы двигателя.
				new FuelSpentDataInfo { Data = new FuelSpentData(), DataType = DataType.Idle },
				// Расход на работу.
				new FuelSpentDataInfo { Data = new FuelSpentData(), DataType = DataType.Work },
				// Общий расход.
				new FuelSpentDataInfo { Data = new FuelSpentData(), DataType = DataType.Total },
			};

			var fuelValuesList = FuelValues ?? new List<AvgFuelZag1>();
			var ozkPeriods = OzkPeriods == null ? new List<OzkPeriod>() : new List<OzkPeriod>(OzkPeriods);
			var periods = RebuildPeriods(routePeriods, results);
			var fuelSensorPrecision = FuelSensorPrecision;
			double spentTimeHours = 0;
			// Первое НЕ НОЛЕВОЕ значение из таблицы Avg_Fuel_Zag1
			var prp = GetFirstNotNullPoint(fuelValuesList, minCalibrationValue);

			// В переменную записывается первое значение, и в цикле она обновляется на переменную для следующего периода
			var previousValue = prp.Value;

			if (results.FuelFillings.Count > 0)
			{
				// When fillings exist the report's begin volume replaces the first sensor reading
				// as the starting level.
				previousValue = results.BeginVolume;
			}

			var fillingsList = new List<FuelFillingFormular>(results.FuelFillings ?? new List<FuelFillingFormular>());

			var periodscount = periods.Count;
			var counter = 0;

			var maxFuel = 0.0;
			
			var fillingTime = periods.Count == 0 ? default(DateTime) : periods.First().BeginDateTime;
			foreach (var period in periods)
			{
				counter++;
				if (period == null) continue;
				// Находим предыдущий период таким образом, чтобы он был в пределах текущего и заканчивался раньше текущего. Нужен чтобы найти первую точку периода для поиска заправок в предыдущем периоде.
				OzkPeriod previousPeriodWithinTheCurrent = ozkPeriods.Where(o => o.EndDateTime > period.BeginDateTime &&
					o.EndDateTime < period.EndDateTime && fillingTime <= period.BeginDateTime).FirstOrDefault();
				var beginTimeOfPeriod = previousPeriodWithinTheCurrent == null ? period.BeginDateTime : previousPeriodWithinTheCurrent.EndDateTime;

				//Значения за текущий период
				var fuelValuesList1 = fuelValuesList.Where(o => o.Date >= beginTimeOfPeriod && o.Date <= period.EndDateTime).Select(o => o.Value).ToList();

				var fillingDistant = 0.0;
				var drainDistant = 0.0;

				var fillingBefore = 0.0;
				var fillingAfter = 0.0;

				// Поиск заправок в текущем периоде
				var values = fillingsList.Where(val => val.Dt >= period.BeginDateTime && val.Dt <= period.EndDateTime).FirstOrDefault();
				// Если нашли, то вычитаем/прибавляем
				if (values != null)
				{
					if (values.Dt > period.EndDateTime)
					{
						values.Dt = period.EndDateTime;
					}
					fillingBefore = values.Before;
					fillingAfter = values.After;
					fillingTime = values.Dt;
					if (values.After > values.Before)
					{
						// Если в середине периода, то -  -  -  -|-  -  -  -
						// Если в 00:00 предыдущего периода, то 00:00 текущего периода не добавляем
						if (fuelValuesList1.Count == 0 || (fuelValuesList1.Max() < values.After && beginTimeOfPeriod == period.BeginDateTime))
						{
							fuelValuesList1.Add(values.After);
						}
						fillingDistant += values.Volume;
					}
					else
					{
						if (fuelValuesList1.Count == 0 ||
							fuelValuesList1.Min() > values.After)
						{
							fuelValuesList1.Add(values.After);
						}
						drainDistant += values.Volume;
					}
					// The period address is replaced by the filling place so the report rows show
					// where the event happened.
					period.Address = values.Place;
					fillingsList.Remove(values);
				}

				// Проверка на то, начался ли следующий трек после текущего периода. Если да, то считать в текущему периоде "сток в пути"
				OzkPeriod endInsidePeriods = ozkPeriods.Where(o => o.EndDateTime > period.EndDateTime && o.BeginDateTime < period.EndDateTime).FirstOrDefault();
				bool hasEndInsidePeriods = endInsidePeriods != null;
				if (fillingDistant > 0)
				{
					maxFuel = fillingDistant;
				}

				var dataType = PeriodTypeConverter.ToDataType(period.SpecialPeriodType);

				double fuelSpent = 0;
				
				// Если количество заправленного топлива больше количества слитого топлива
				bool isFillingMoreThanDrain = fillingDistant - drainDistant > 0;

				// Если тип стоянки 1 - норма, и если тип периода это стояк
				if (type == StopFuelSpentType.SpentRate && 
					(dataType == DataType.Idle))
				{
					// рассчитываем потраченное топливо
					var spent = norms.CalcNormsData(period);
					//потраченное топливо
					if (spent.FactSpent > 0)
					{
						fuelSpent = spent.FactSpent;
						fuelSpentInfo.AddNormsData(spent, dataType);
                        spentTimeHours += period.Duration.TotalHours;
						// Example: start 80, norm 5, filled 0, drained 0 gives next level 75.
						var spentMinusFilPlusDrain = previousValue - fuelSpent + fillingDistant + drainDistant;
						this.AddSpentInfo(isFillingMoreThanDrain, fillingDistant, drainDistant, fuelSpent, previousValue, period, spentMinusFilPlusDrain, fillingTime, fillingBefore, fillingAfter);
						// Записываем потребленное топливо за период
						// в переменную для того чтобы при делении на 6ой период не возникало проблем
						if (spentMinusFilPlusDrain > 0)
						{
							previousValue = spentMinusFilPlusDrain;
						}
					}
				}
				else
				{
					// Если в периоде заправок больше чем 3 точки или кол-во заправок больше кол-ва слитого
					bool isTakeLast = isFillingMoreThanDrain ||
						(fuelValuesList1.Count > 3 && (AllowSpentAtStops || dataType != DataType.Stop));
					if (hasEndInsidePeriods && !isFillingMoreThanDrain)
					{
						isTakeLast = false;
					}
					var minFuel = isTakeLast ? fuelValuesList1.Last() : 0.0;
					var minLastValue = isTakeLast ? fuelValuesList1.Min() : 0.0;
					// Without net filling, if the last reading rose above the start level, the
					// period minimum is used so a rebound does not give negative consumption.
					var middle = !isFillingMoreThanDrain && minFuel > previousValue ? minLastValue : minFuel;

					fuelSpent = isTakeLast ? previousValue - middle + fillingDistant + drainDistant : 0;
					var distantForDebug = fuelSpent + fillingDistant + drainDistant;
					// Если тип норма и расход совпадает с заправленным объемом в пределах точности датчика,
					// то расход не учитывать
					if (type == StopFuelSpentType.SpentRate &&
						Math.Abs(fuelSpent - maxFuel) < fuelSensorPrecision)
					{
						fuelSpent = 0;
						isTakeLast = false;
					}

					var periodHours = period.Duration.TotalHours;
					// Если это последний период или была заправка, то не обнулять отрицательное потребляемое топливо
					var isEndPeriod = counter >= periodscount;
					var isToSmall = !isEndPeriod && !isFillingMoreThanDrain && fuelSpent < 0.0;
					if (isToSmall)
					{
						fuelSpent = 0;
					}
					var spentMinusFilPlusDrain = isTakeLast ? middle : 0;
					AddSpentInfo(isFillingMoreThanDrain, fillingDistant, drainDistant, fuelSpent, previousValue, period, spentMinusFilPlusDrain, fillingTime, fillingBefore, fillingAfter, distantForDebug);
					// Записываем потребленное топливо за период
					// в переменную для того чтобы при делении на 6ой период не возникало проблем
					if (spentMinusFilPlusDrain > 0 && !isToSmall)
					{
						previousValue = spentMinusFilPlusDrain;
					}

					// Посчитать общее время только не для стоянки
					if (period.SpecialPeriodType != PeriodType.Stop || fuelSpent != 0)
					{
						spentTimeHours += periodHours;
					}

					// Если тип расчета стоянок - 0, или если тип периода - движение
					if (type == StopFuelSpentType.SensorValues || dataType == DataType.Move)
					{
						fuelSpentInfo.AddData(
							new FuelSpentBase { Duration = periodHours, FactSpent = fuelSpent },
							dataType);
					}
					// если тип норма, и нужно не движение
					else
					{
						// Если коэффициент меньше 0.5,
						// то смешиваем данные из посчитанного и номинального
						// иначе используем нормы. 
						// S * 0.x + N * 1-0.x
						var stageCoefficient = fuelSensorPrecision / fuelSpent;
						var normPeriod = norms.CalcNormsData(period);
						if (stageCoefficient < 0.5)
						{
							fuelSpentInfo.AddData(stageCoefficient * fuelSpent + (1 - stageCoefficient) * normPeriod, dataType);
						}
						else
						{
							fuelSpentInfo.AddData(normPeriod, dataType);
						}
					}
				}
			}
			var average = 0.0;
			foreach (var item in fuelSpentInfo)
			{
				switch (item.DataType)
				{
					case DataType.Idle:		average = norms.IdleNorm;break;
					case DataType.Move:		average = norms.MoveNorm;break;
					case DataType.Work:		average = norms.WorkNorm;break;
					// Total carries no norm, so its average is zero.
					case DataType.Total:	average = 0;break;
					default:
						break;
				}
				item.Data.AvgNormSpent = average;
			}
			return fuelSpentInfo;
		}
		#endregion

		/// <summary>
		/// Returns first non-null point from <paramref name="fuelValuesList"/> values or <see langword="null"/>.
		/// </summary>
		/// <param name="fuelValuesList">The fuel values list.</param>
		/// <returns>The <see cref="AvgFuelZag1"/>.</returns>
		private IFuelInfo GetFirstNotNullPoint(List<AvgFuelZag1> fuelValuesList, double minCalibrationValue)
		{
			return fuelValuesList.Where(i => i.Value >= minCalibrationValue).FirstOrDefault();
		}

		/// <summary>
		/// First the not null point.
		/// </summary>
		/// <param name="fuelValuesList">The fuel values list.</param>
		/// <returns>The <see cref="FuelValueDate"/>.</returns>
		private FuelValueDate GetFirstNotNullPoint(IEnumerable<FuelValueDate> fuelValuesList, double minCalibrationValue)
		{
			return fuelValuesList.Where(i => i.ControlValue >= minCalibrationValue).FirstOrDefault();
		}

		/// <summary>
		/// Add spend information to periods.
		/// </summary>
		private static void AddSpentInfo(bool isFillingInPeriod, double fuelUp, double fuelDown, double previousValue, IFuelPeriod p, double fuelAfter, double fuelBeforeFil)
		{
			if (isFillingInPeriod)
			{
				// Spent equals the drop before the event plus the drop after it: (start - before)
				// + (before + filled - drained - end).
				var dut = (previousValue - fuelBeforeFil) + ((fuelBeforeFil + fuelUp - fuelDown) - fuelAfter);

				p.FuelSpent = dut;
			}
			else
			{
				// A zero or higher end level is treated as no consumption by clamping it to the
				// start level.
				if (fuelAfter == 0 || fuelAfter > previousValue)
				{
					fuelAfter = previousValue;
				}
				p.FuelSpent = previousValue - fuelAfter;
			}
		}
		/// <summary>
		/// Add spend information to periods.
		/// </summary>
		private void AddSpentInfo(bool isFillingInPeriod, double fuelUp, double fuelDown, double spent, double previousValue, SpecialRoutePeriod p, double fuelAfter, DateTime fillingDt, double fuelBeforeFil, double fuelAfterFil, double nextValue = 0)
		{
			// Zero-length periods give an infinite or NaN average speed.
			var averageSpeed = p.Distance / p.Duration.TotalHours;
			if (isFillingInPeriod)
			{
				// Drains are also reported as negative values, so the event row shows the volume
				// with its sign flipped.
				var valueUp = fuelUp > 0 ? -fuelUp : -fuelDown;
				var str = fuelUp > 0 ? Resources.FuelFillings : Resources.FuelDrain;
				var periodType = fuelUp > 0 ? PeriodType.Filling : PeriodType.Draining;

				var firstDebugValueControl = fuelBeforeFil;
				var timeFirst = fillingDt.Subtract(p.BeginDateTime);
				var percentFirst = timeFirst.TotalSeconds / p.Duration.TotalSeconds;
				// Stage is split in proportion to time before and after the event: 10 of 40
				// minutes with Stage 20 gives 5 and 15.
				var stageFirst = percentFirst * p.Stage;

				var stageSecond = p.Stage - stageFirst;
				// An event period produces three rows: drive to the event, the zero-length event
				// itself, then the remainder from the post-event level.
				var firstPeriod = new FuelReportPeriod
				{
					BeginDateTime = p.BeginDateTime,
					EndDateTime = fillingDt,
					EndFuelLevel = firstDebugValueControl,
					BeginFuelLevel = previousValue,
					FuelSpent = previousValue - firstDebugValueControl,
					PeriodName = p.PeriodName,
					PeriodType = p.SpecialPeriodType,
					Duration = TimeFormatter.TimeRoundToSecond(fillingDt.Subtract(p.BeginDateTime)),
					Stage = stageFirst,
					Address = p.Address,
					AverageSpeed = averageSpeed
				};
				Info.Periods.Add(firstPeriod);
				Info.Periods.Add(new FuelReportPeriod
				{
					BeginDateTime = fillingDt,
					EndDateTime = fillingDt,
					EndFuelLevel = fuelAfterFil,
					BeginFuelLevel = firstDebugValueControl,
					FuelSpent = valueUp,
					PeriodName = str,
					PeriodType = periodType,
					Duration = TimeSpan.Zero,
					Stage = 0.0,
					Address = p.Address
				});

				Info.Periods.Add(new FuelReportPeriod
				{
					BeginDateTime = fillingDt,
					EndDateTime = p.EndDateTime,
					EndFuelLevel = fuelAfter,
					BeginFuelLevel = Info.Periods.Last().EndFuelLevel,
					FuelSpent = Info.Periods.Last().EndFuelLevel - fuelAfter,
					PeriodName = p.PeriodName,
					PeriodType = p.SpecialPeriodType,
					Duration = TimeFormatter.TimeRoundToSecond(p.EndDateTime.Subtract(fillingDt)),
					Stage = stageSecond,
					Address = p.Address,
					AverageSpeed = averageSpeed
				});
			}
			else
			{
				if (fuelAfter == 0 || fuelAfter > previousValue)
				{
					fuelAfter = previousValue;
				}
				Info.Periods.Add(new FuelReportPeriod
				{
					BeginDateTime = p.BeginDateTime,
					EndDateTime = p.EndDateTime,
					EndFuelLevel = fuelAfter,
					BeginFuelLevel = previousValue,
					FuelSpent = previousValue - fuelAfter,
					PeriodName = p.PeriodName,
					PeriodType = p.SpecialPeriodType,
					Duration = TimeFormatter.TimeRoundToSecond(p.Duration),
					Stage = p.Distance,
					Address = p.Address,
					AverageSpeed = averageSpeed
				});
			}
		}
	}
}
