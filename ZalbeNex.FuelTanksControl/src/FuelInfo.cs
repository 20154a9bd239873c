/*
 * A serializable fuel reading that pairs a timestamp with a level; Clone returns a new FuelInfo
 * holding the same date and value.
 */
using System;
using Scout.Interfaces;

namespace ZalbeNex.FuelTanksControl
{
	[Serializable]
	public struct FuelInfo : IFuelInfo
	{
		public DateTime Date { get; set; }
		public double Value { get; set; }

		public override string ToString()
		{
			return string.Format("Date:{0}, Value:{1}", Date, Value);
		}

		public IFuelInfo Clone()
		{
			return new FuelInfo
			{
				Date = Date,
				Value = Value
			};
		}
	}
}
