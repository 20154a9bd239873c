/*
 * Turns per-level bit ranges into map-scale bands and finds the level for a given scale. A fixed
 * table maps each bit from 26 down to 10 to a band in metres per centimetre. The constructor walks
 * the level bit ranges in order, giving each level the span from its start bit's minimum to its
 * end bit's maximum, with the minimum lowered to meet the previous band. The public lookups
 * convert to and from metres per millimetre by a factor of ten.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Data;
using MyLib;
using View.DataManagement;
using View.Renderer;
using View.PlaneControl;
using View.PlaneSystem;
using System.Windows.Controls;

namespace View.Levels
{
	public class LevelScaleRanger
	{
		/// <summary>
		/// Keyed by bit; a bit outside 26 to 10 makes getNextRange throw KeyNotFoundException.
		/// </summary>
		private Dictionary<int, Range<int>> _scaleRangesByBits { get; set; }
		/// <summary>
		/// Keyed by each band's Max, so every Max in the table must stay distinct or Add throws.
		/// </summary>
		private Dictionary<int, int> _bitsByScaleUpLimits { get; set; }
		private List<Range<int>> _levelBitRanges;
		private ReadOnlyCollection<Range<int>> _levelScaleRangesMPerCm;
		public ReadOnlyCollection<Range<int>> LevelScaleRanges
		{ get { return _levelScaleRangesMPerCm; } }
		
		/// <summary>
		/// Both start in the no-previous-level state and are set to the same end bit after every
		/// level; _topFreeBit marks the bit whose band maximum the next level starts above.
		/// </summary>
		int _endBitLast = -1;
		int _topFreeBit = 26;

		public LevelScaleRanger(List<Range<int>> levelBitRanges)
		{
			_levelBitRanges = levelBitRanges;
			initialize();
		}

		/// <summary>
		/// The last level has no upper bound and the first always starts at 0, so only negative
		/// scales or values between two bands reach the throw, such as 500.5 m/cm with bands 0–500
		/// and 501–8000.
		/// </summary>
		public int GetLevelByScale(double scaleMPerMm)
		{
			double scaleMPerCm = scaleMPerMm * 10;

			for (int i = 0; i < _levelScaleRangesMPerCm.Count; i++)
			{
				var range = _levelScaleRangesMPerCm[i];
				if (range.Min <= scaleMPerCm)
					if (i == _levelScaleRangesMPerCm.Count - 1)
						return i;
					else
						if (_levelScaleRangesMPerCm[i].Max >= scaleMPerCm)
							return i;
			}
			throw new MyLib.AssertException("Level not found for scale = " + scaleMPerMm);
		}

		public Range<double> GetLevelScaleRangeMPerMm(int level)
		{
			if (level >= _levelScaleRangesMPerCm.Count)
				throw new MyLib.AssertException("Level = " + level + " has out of range value.");

			var levelScaleRangeMPerCm = _levelScaleRangesMPerCm[level];
			return new Range<double>(levelScaleRangeMPerCm.Min / 10.0, levelScaleRangeMPerCm.Max / 10.0);
		}
		
		private void initialize()
		{
			initScaleRanges();
			initBits();
			initLevelScaleRanges();
		}

		/// <summary>
		/// For levels (24,22) then (21,18): the first call widens min to bit 26's 0, giving 0–500;
		/// the second starts one above bit 22's 500, giving 501–8000. A level starting on the
		/// previous end bit, as (22,20) after (24,22), fails the startBit &lt; _topFreeBit test and
		/// keeps bit 22's own 500, so it shares that value with the band before.
		/// </summary>
		private Range<int> getNextRange(int startBit, int endBit)
		{
			if (startBit < endBit)
				throw new MyLib.AssertException("startBit must be more than or equal to endBit.");

			// Levels must run downward: a new start bit may not lie above the previous end bit.
			if (_endBitLast != -1 && _endBitLast < startBit)
				throw new MyLib.AssertException("Previous endBit must me more than or equal to new startBit.");
			
			var rangeStart = _scaleRangesByBits[startBit];
			int min = rangeStart.Min;

			var rangeEnd = _scaleRangesByBits[endBit];
			int max = rangeEnd.Max;

			if (startBit < _topFreeBit)
			{
				if (_topFreeBit == 26 && _endBitLast == -1)
				{
					Range<int> rangeTopFree = _scaleRangesByBits[_topFreeBit];
					min = rangeTopFree.Min;
				}
				else
					min = _scaleRangesByBits[_topFreeBit].Max + 1;
			}

			_endBitLast = _topFreeBit = endBit;
			return new Range<int>(min, max);
		}

		private void initBits()
		{
			_bitsByScaleUpLimits = new Dictionary<int, int>(_scaleRangesByBits.Count);

			foreach (var b in _scaleRangesByBits)
				_bitsByScaleUpLimits.Add(b.Value.Max, b.Key);
		}

		private void initLevelScaleRanges()
		{
			List<Range<int>> levelScaleRangesMPerCm = new List<Range<int>>(_levelBitRanges.Count);
			foreach (var bits in _levelBitRanges)
			{
				var levelScaleRange = getNextRange(bits.Min, bits.Max);
				levelScaleRangesMPerCm.Add(levelScaleRange);
			}

			_levelScaleRangesMPerCm = new ReadOnlyCollection<Range<int>>(levelScaleRangesMPerCm);
		}
		
		private void initScaleRanges()
		{
			_scaleRangesByBits = new Dictionary<int, Range<int>>();
			_scaleRangesByBits.Add(26, new Range<int>(0, 30));
			_scaleRangesByBits.Add(25, new Range<int>(50, 80));
			_scaleRangesByBits.Add(24, new Range<int>(120, 120));
			_scaleRangesByBits.Add(23, new Range<int>(200, 300));
			_scaleRangesByBits.Add(22, new Range<int>(500, 500));
			_scaleRangesByBits.Add(21, new Range<int>(800, 1200));
			_scaleRangesByBits.Add(20, new Range<int>(2000, 2000));
			_scaleRangesByBits.Add(19, new Range<int>(3000, 3000));
			_scaleRangesByBits.Add(18, new Range<int>(5000, 8000));
			_scaleRangesByBits.Add(17, new Range<int>(12000, 12000));
			_scaleRangesByBits.Add(16, new Range<int>(20000, 30000));
			_scaleRangesByBits.Add(15, new Range<int>(50000, 50000));
			_scaleRangesByBits.Add(14, new Range<int>(80000, 120000));
			_scaleRangesByBits.Add(13, new Range<int>(200000, 200000));
			_scaleRangesByBits.Add(12, new Range<int>(300000, 500000));
			_scaleRangesByBits.Add(11, new Range<int>(800000, 800000));
			_scaleRangesByBits.Add(10, new Range<int>(1200000, 1200000));
		}
		
		private Range<int> scaleRange(int bit)
		{
			var range = _scaleRangesByBits[bit];
			int min = range.Min;

			range = _scaleRangesByBits[bit];
			int max = range.Max;

			if (bit > 26)
				min = _scaleRangesByBits[bit - 1].Max + 1;

			return new Range<int>(min, max);
		}
	}
}
