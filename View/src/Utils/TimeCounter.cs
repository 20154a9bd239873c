/*
 * Measures milliseconds from Start to Stop using Environment.TickCount, and carries a free integer
 * counter that Start resets to zero. TimeCount throws while the timer runs, so Stop must come
 * before reading it.
 */
using System;

namespace Utils
{
	public class TimeCounter
	{
		private int _customCount;
		private int _startTime;
		private int _timeCount;
		private bool _working;
		
		public void Start ()
		{
			_startTime = Environment.TickCount;
			_customCount = 0;
			_working = true;
		}
		public void Stop ()
		{
			_timeCount = Environment.TickCount - _startTime;
			_working = false;
		}
		public int CustomCount
		{
			get
			{
				return _customCount;
			}

			set
			{
				_customCount = value;
			}
		}
		public int TimeCount
		{
			get
			{
				if(_working)
				{
					throw new Exception ("Timer must be stopped before taking meausre!");
				}

				return _timeCount;
			}
		}
	}
}
