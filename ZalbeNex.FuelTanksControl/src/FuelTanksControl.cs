/*
 * Detects filling and draining episodes in a series of fuel readings and returns them as
 * FuelTankEvent objects. Process runs a fixed pipeline. It splits the series into runs of
 * same-direction change, merges nearby runs of one type, drops small and short events, reconciles
 * levels where neighbouring events meet, and retypes each event by its final levels. The
 * thresholds come from the constructor. The last step trims the stored readings to the report
 * interval, so MarkAsIsInInterval has to run before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Reports.Fuel;
using Scout.Interfaces;

namespace ZalbeNex.FuelTanksControl
{
	public class FuelTanksControl
	{
		public IFuelInfo[] AverageFuelValues { get; set; }

		public DateTime BeginDateTime { get; set; }
		public DateTime EndDateTime { get; set; }

		private readonly int _minDurationBetween;
		private readonly int _minFuelEventTime;
		/// <summary>
		/// Minimum absolute volume an event must exceed to survive the volume filter.
		/// </summary>
		private readonly double _detectionLevel;

		public FuelTanksControl(IFuelInfo[] averageFuelValues, double maxCalibrationLevel, DateTime beginDateTime, DateTime endDateTime, int minDurationBetween, int minFuelEventTime,
			float percentageError = 1.05f, int minutes = 90)
		{
			if (averageFuelValues == null)
			{
				throw new ArgumentNullException("averageFuelValues", GetType().ToString());
			}
			AverageFuelValues = averageFuelValues;
			BeginDateTime = beginDateTime;
			EndDateTime = endDateTime;
			_minDurationBetween = minDurationBetween;
			_minFuelEventTime = minFuelEventTime;
			_detectionLevel = DefineDetectionLevel(maxCalibrationLevel, percentageError);
		}

		public IEnumerable<FuelTankEvent> Process()
		{
			var fuelTankEvents = DefineFuelEvents();
			var filteredByDuration = MergeFuelEventsBy(fuelTankEvents);
			var filteredByVolume = FilterByMinFuelEventVolume(filteredByDuration);
			// Adjusts boundary levels in place, so the second merge works on the corrected values.
			CorrectFuelEventVolume(filteredByVolume);
			filteredByDuration = MergeFuelEventsBy(filteredByVolume);
			var filteredByTime = FilterByMinFuelEventTime(filteredByDuration);
			filteredByDuration = CorrectFuelEventVolume2(filteredByTime);
			filteredByDuration = ReProcessFuelEventsTypeAfterCorrection(filteredByDuration);
			
			// Must run while AverageFuelValues still holds the full series, because it compares
			// against the series' last reading; RemoveRedundant trims the series afterwards.
			MarkAsIsInInterval(filteredByDuration);
			RemoveRedundant();
			return filteredByDuration;
		}

		private IList<FuelTankEvent> ReProcessFuelEventsTypeAfterCorrection(IList<FuelTankEvent> filteredByTime)
		{
			foreach (var item in filteredByTime)
			{
				// If the begin and end levels are equal, the type assigned earlier is kept.
				if (item.BeginFuelLevel > item.EndFuelLevel)
				{
					item.FuelEventType = AvozkType.Draining;
				}
				if (item.BeginFuelLevel < item.EndFuelLevel)
				{
					item.FuelEventType = AvozkType.Filling;					
				}
			}
			return new List<FuelTankEvent>(filteredByTime);
		}

		private void MarkAsIsInInterval(IList<FuelTankEvent> result)
		{
			if (result == null || result.Count == 0)
			{
				return;
			}
			for (var i = 0; i < result.Count(); i++)
			{
				var item = result[i];
				// An event is marked out only when both its start and its end lie on or outside
				// the interval bounds. An event that starts before the interval and ends after it
				// is marked out as well.
				if (item.BeginDateTime <= BeginDateTime || item.BeginDateTime >= EndDateTime)
				{
					if (item.EndDateTime <= BeginDateTime || item.EndDateTime >= EndDateTime)
					{
						item.IsInInterval = false;
					}
				}
			}
			// If the last event's final reading is the last reading of the whole series, that
			// event is still open at the end of the data, so it is marked out.
			if (result.Last().AverageFuelValues.Last().Date == AverageFuelValues.Last().Date)
			{
				result.Last().IsInInterval = false;
			}
		}

		public void RemoveRedundant()
		{
			// Both bounds are inclusive. Events hold their own cloned readings, so trimming here
			// does not change them.
			AverageFuelValues = AverageFuelValues.Where(i => i.Date >= BeginDateTime && i.Date <= EndDateTime).ToArray();
		}

		private IList<FuelTankEvent> FilterByMinFuelEventTime(IList<FuelTankEvent> fuelTankEvents)
		{
			var result = new List<FuelTankEvent>(fuelTankEvents.Count);
			foreach (var fuelTankEvent in fuelTankEvents)
			{
				if (fuelTankEvent.Duration >= _minFuelEventTime)
				{
					result.Add(fuelTankEvent);
				}
			}
			return result;
		}

		private IList<FuelTankEvent> FilterByMinFuelEventVolume(IList<FuelTankEvent> fuelTankEvents)
		{
			var result = new List<FuelTankEvent>(fuelTankEvents.Count);
			foreach (var fuelTankEvent in fuelTankEvents)
			{
				// The test is strictly greater: with a detection level of 5.25, an event that
				// spends exactly 5.25 is dropped.
				if (Math.Abs(fuelTankEvent.FuelSpent) > _detectionLevel)
				{
					result.Add(fuelTankEvent);
				}
			}
			return result;
		}

		/// <summary>
		/// Folds an event into the previous result entry when both have the same type and the gap
		/// from the previous end to the next begin is under _minDurationBetween minutes. Because
		/// prewItem becomes the last result entry each time, a chain of close events collapses into
		/// one event. A list of zero or one event is returned as given.
		/// </summary>
		internal IList<FuelTankEvent> MergeFuelEventsBy(IList<FuelTankEvent> fuelEvents)
		{
			if (fuelEvents == null)
			{
				throw new ArgumentNullException("fuelEvents", GetType() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
			}
			if (fuelEvents.Count <= 1)
			{
				return fuelEvents;
			}
			var result = new List<FuelTankEvent>();
			var prewItem = fuelEvents[0];
			for (var i = 1; i < fuelEvents.Count; i++)
			{
				if ((fuelEvents[i].BeginDateTime.Subtract(prewItem.EndDateTime).TotalMinutes < _minDurationBetween) && fuelEvents[i].FuelEventType == prewItem.FuelEventType)
				{
					var values = prewItem.AverageFuelValues.ToList();
					values.AddRange(fuelEvents[i].AverageFuelValues);	
					// AverageFuelValues must be assigned first, because the level and time setters
					// write into its first and last readings.
					var mergedEvent = new FuelTankEvent
					{
						AverageFuelValues = values,
						BeginDateTime = prewItem.BeginDateTime,
						BeginFuelLevel = prewItem.BeginFuelLevel,
						EndDateTime = fuelEvents[i].EndDateTime,
						EndFuelLevel = fuelEvents[i].EndFuelLevel,
						FuelEventType = prewItem.FuelEventType
					};
					if (result.Count > 0)
					{
						// The last result entry here is prewItem itself, and the merged event
						// replaces it.
						result.RemoveAt(result.Count - 1);
					}
					result.Add(mergedEvent);
				}
				else
				{
					// On the first pass prewItem is not yet in the result; after that it is
					// already the last entry, so it is not added twice.
					if (result.Count == 0 || !Equals(prewItem, result.Last()))
					{
						result.Add(prewItem);
					}
					result.Add(fuelEvents[i]);
				}
				prewItem = result.Last();
			}
			return result;
		}

		/// <summary>
		/// Reconciles, in place, the levels where consecutive events meet. Draining followed by
		/// filling takes the lower of the two levels, and filling followed by draining takes the
		/// higher. Two events of the same type meet at the midpoint: an end of 40 and a next begin
		/// of 30 give a delta of 10, so both become 35.
		/// </summary>
		private void CorrectFuelEventVolume(IList<FuelTankEvent> fuelEvents)
		{
			if (fuelEvents == null)
			{
				throw new ArgumentNullException("fuelEvents", GetType() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
			}
			if (fuelEvents.Count <= 1)
			{
				return;
			}
			var previousEvent = fuelEvents[0];

			for (var i = 1; i < fuelEvents.Count; i++)
			{
				var delta = previousEvent.EndFuelLevel - fuelEvents[i].BeginFuelLevel;
				if (previousEvent.FuelEventType == AvozkType.Draining && fuelEvents[i].FuelEventType == AvozkType.Filling)
				{
					if (fuelEvents[i].BeginFuelLevel < previousEvent.EndFuelLevel)
					{
						previousEvent.EndFuelLevel = fuelEvents[i].BeginFuelLevel;
					}
					else
					{
						fuelEvents[i].BeginFuelLevel = previousEvent.EndFuelLevel;
					}
				}
				else if (previousEvent.FuelEventType == AvozkType.Draining && fuelEvents[i].FuelEventType == AvozkType.Draining)
				{
					if (Math.Abs(delta) > 0)
					{
						previousEvent.EndFuelLevel -= delta/2;
						fuelEvents[i].BeginFuelLevel += delta/2;
					}
				}
				else if (previousEvent.FuelEventType == AvozkType.Filling && fuelEvents[i].FuelEventType == AvozkType.Filling)
				{
					if (Math.Abs(delta) > 0)
					{
						previousEvent.EndFuelLevel -= delta / 2;
						fuelEvents[i].BeginFuelLevel += delta / 2;
					}
				}
				else if (previousEvent.FuelEventType == AvozkType.Filling && fuelEvents[i].FuelEventType == AvozkType.Draining)
				{
					if (previousEvent.EndFuelLevel < fuelEvents[i].BeginFuelLevel)
					{
						previousEvent.EndFuelLevel = fuelEvents[i].BeginFuelLevel;
					}
					else
					{
						fuelEvents[i].BeginFuelLevel = previousEvent.EndFuelLevel;
					}
				}
				previousEvent = fuelEvents[i];
			}
		}
	
		/// <summary>
		/// When an event's begin level differs from the previous event's end level, that event is
		/// dropped, along with every following non-filling event. The next filling event is kept,
		/// with its begin level set to the level where the gap started. For example, an end of 50
		/// followed by a begin of 48 drops the second event, and the next filling event then starts
		/// at 50.
		/// </summary>
		private List<FuelTankEvent> CorrectFuelEventVolume2(IList<FuelTankEvent> fuelEvents)
		{
			if (fuelEvents == null)
			{
				throw new ArgumentNullException("fuelEvents", GetType() + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
			}
			if (fuelEvents.Count <= 1)
			{
				return new List<FuelTankEvent>(fuelEvents);
			}
			var result = new List<FuelTankEvent>();
			var previousEvent = fuelEvents[0];

			var equalevelInterval = false;
			double fuelLevel = 0;
			result.Add(fuelEvents[0]);
			for (var i = 1; i < fuelEvents.Count; i++)
			{
				var delta = previousEvent.EndFuelLevel - fuelEvents[i].BeginFuelLevel;
				if (equalevelInterval)
				{
					if (fuelEvents[i].FuelEventType == AvozkType.Filling)
					{
						fuelEvents[i].BeginFuelLevel = fuelLevel;
						result.Add(fuelEvents[i]);
						equalevelInterval = false;
					}
				}
				else if (delta != 0)
				{
          fuelLevel = previousEvent.EndFuelLevel;
					equalevelInterval = true;
				}
				else
				{
					result.Add(fuelEvents[i]);
        }
				previousEvent = fuelEvents[i];
			}
			return result;
		}

		/// <summary>
		/// Walks through consecutive readings. A nonzero change opens or extends an event, a change
		/// of direction stores the current event and opens a new one, and an unchanged reading
		/// closes the event. Each new event starts with the reading taken just before its first
		/// change, so two events split by a reversal share that boundary reading.
		/// </summary>
		private List<FuelTankEvent> DefineFuelEvents()
		{
			var fuelEvents = new List<FuelTankEvent>();
			if (AverageFuelValues.Length == 0)
			{
				return fuelEvents;
			}
			FuelTankEvent fuelEvent = null;
			var old = AverageFuelValues[0].Clone();
			bool inEvent = false;
			for (var j = 1; j < AverageFuelValues.Length; j++)
			{
				// A positive delta means the level fell (draining) and a negative one that it
				// rose: readings of 40 then 45 give -5, which is a filling.
				var delta = old.Value - AverageFuelValues[j].Value;
				if (Math.Abs(delta) > 0)
				{
					if (fuelEvent == null)
					{
						inEvent = true;
						fuelEvent = InitFuelEvent(delta);
					}
					else
					{
						var fueleventNewType = GetFueleventType(delta);
						if (fueleventNewType != null && fuelEvent.FuelEventType != fueleventNewType.Value)
						{
							fuelEvents.Add(fuelEvent);
							fuelEvent = InitFuelEvent(delta);
						}
					}
          if (fuelEvent.AverageFuelValues.Count == 0)
          {
            fuelEvent.AverageFuelValues.Add(AverageFuelValues[j - 1].Clone());
          }
          fuelEvent.AverageFuelValues.Add(AverageFuelValues[j].Clone());
					// Without this step, an event still open at the last reading would never be
					// stored.
					if (j == AverageFuelValues.Length - 1)
					{
						fuelEvents.Add(fuelEvent);
					}
				}
				else if (inEvent)
				{
					var fueleventType = GetFueleventType(delta);
					if (fueleventType != null && fuelEvent.FuelEventType == fueleventType.Value)
					{
						fuelEvent.AverageFuelValues.Add(AverageFuelValues[j].Clone());
					}
					inEvent = false;
					fuelEvents.Add(fuelEvent);
					fuelEvent = null;
				}
				old = AverageFuelValues[j].Clone();
			}
			return fuelEvents;
		}

		private FuelTankEvent InitFuelEvent(double delta)
		{
			FuelTankEvent ft = null;
			var fueleventType = GetFueleventType(delta);
			if (fueleventType != null)
			{
				ft = new FuelTankEvent
				{
					FuelEventType = fueleventType.Value
				};
			}
			return ft;
		}

		/// <summary>
		/// Returns null for zero change, so InitFuelEvent produces an event only for a nonzero
		/// delta, which is all its callers pass.
		/// </summary>
		private AvozkType? GetFueleventType(double delta)
		{
			return delta == 0 ? null : (AvozkType?)(Math.Sign(delta) == -1 ? AvozkType.Filling : AvozkType.Draining);
		}

    /// <summary>
    /// Treats percentageError as a percentage of the maximum calibration level: 500 × 1.05 × 0.01 =
    /// 5.25.
    /// </summary>
    private double DefineDetectionLevel(double maxCalibrationLevel, float percentageError)
		{
			return maxCalibrationLevel*percentageError*0.01;
		}
	}
}
