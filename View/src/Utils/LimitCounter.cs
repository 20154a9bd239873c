/*
 * Counts an unsigned total up and down and reports when it has reached a limit fixed at
 * construction; with limit 3, IsOverlimited becomes true once Count is 3 or more.
 */
namespace Utils
{
	public class LimitCounter : ILimitCounter
	{
		private uint _currentNumber;
		private readonly uint _limitNumber;
		
		public LimitCounter (uint limit)
		{
			_limitNumber = limit;
			_currentNumber = 0;
		}
		public void Dec (uint n)
		{
			_currentNumber -= n;
		}
		public void Inc (uint n)
		{
			_currentNumber += n;
		}
		public uint Count
		{
			get 
			{
				return _currentNumber;
			}
		}
		public bool IsOverlimited
		{
			get
			{
				return _currentNumber >= _limitNumber;
			}
		}
	}
}
