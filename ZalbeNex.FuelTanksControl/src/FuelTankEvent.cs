/*
 * Represents one filling or draining episode as an ordered list of fuel readings. The begin and
 * end levels, the times, the spent volume and the duration are worked out again on each read. When
 * the list is non-empty, the getters take its first and last readings; when it is empty, they
 * return the last cached or directly set value. The level and time setters write into the first or
 * last reading, so the list must already hold readings before they are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scout.Interfaces;
using ZalbeNex.Reports.Fuel;

namespace ZalbeNex.FuelTanksControl
{
	public class FuelTankEvent : IFuelPeriod
	{
		public FuelTankEvent()
		{
			AverageFuelValues = new List<IFuelInfo>();
			// Events start as inside the reporting interval; FuelTanksControl sets this to false
			// for events outside it.
			IsInInterval = true;
		}

		public bool IsInInterval { get; set; }

		public AvozkType FuelEventType { get; set; }

		public List<IFuelInfo> AverageFuelValues { get; set; }

		#region	Variables

		private double _fuelSpent;
		private double _beginFuelLevel;
		private double _endFuelLevel;
		private DateTime _beginDateTime;
		private DateTime _endDateTime;
		private bool _needToChangeSign;

		#endregion

		#region IFuelPeriod Members

		public void ChangeFuelSpentSign()
		{
			// Toggles the flag, so two calls restore the original sign.
			_needToChangeSign = !_needToChangeSign;
		}

		public double FuelSpent
		{
			get
			{
				if (AverageFuelValues.Count != 0)
				{
					// Begin minus end: readings of 50 then 30 give 20, so a positive result means
					// the level fell.
					_fuelSpent = AverageFuelValues.First().Value - AverageFuelValues.Last().Value;
				}
				return _needToChangeSign ? _fuelSpent*-1.0 : _fuelSpent;
			}
			set { _fuelSpent = value;}
		}

		public double BeginFuelLevel
		{
			get
			{
				if (AverageFuelValues.Count != 0)
				{
					_beginFuelLevel = AverageFuelValues.First().Value;
				}
				return _beginFuelLevel;
			}
			set { AverageFuelValues.First().Value = value; }
		}

		public double EndFuelLevel
		{
			get
			{
				if (AverageFuelValues.Count != 0)
				{
					_endFuelLevel = AverageFuelValues.Last().Value;
				}
				return _endFuelLevel;
			}
			set {AverageFuelValues.Last().Value = value; }
		}

		public DateTime BeginDateTime
		{
			get
			{
				if (AverageFuelValues.Count != 0)
				{
					_beginDateTime = AverageFuelValues.First().Date;
				}
				return _beginDateTime;
			}
			set { AverageFuelValues.First().Date = value; }
		}

		public DateTime EndDateTime
		{
			get
			{
				if (AverageFuelValues.Count != 0)
				{
					_endDateTime = AverageFuelValues.Last().Date;
				}
				return _endDateTime;
			}
			set { AverageFuelValues.Last().Date = value; }
		}

		public double Duration
		{
			get
			{
				// Whole span in minutes; for example, 10:00 to 10:45 gives 45.
				var duration = EndDateTime.Subtract(BeginDateTime);
				return duration.TotalMinutes;
			}
		}

		public override string ToString()
		{
			return string.Format("Duration {0}", Duration);
		}
		#endregion
	}
}
