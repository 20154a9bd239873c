/*
 * Static helpers that parse a plain digit string into an int, format a percentage as a bar
 * followed by its number, and convert degrees to radians.
 */
using System;

namespace Utils
{
	public class Converter
	{
		public static int QToInt (string str)
		{
			int result = 0;

			// An empty string yields 0; each digit multiplies the running total by 10 and adds the
			// digit's value, so "407" gives 4, then 40, then 407.
			foreach (char character in str)
			{
				if(char.IsDigit(character) == false)
				{
					throw new Exception ("Non-digit symbol was found while converting to INT");
				}

				result *= 10;
				result += (character - 48);
			}

			return result;
		}

		public static string ToPercentageString (double percentage)
		{
			string str;
			try
			{
				double percentageVal = percentage;
				
				// One block per full 10 percent, then the value with up to two decimals; 57.3
				// gives five blocks and "57.3%". A negative percentage makes a negative count,
				// which throws and is rewrapped below.
				str = new string ('▄', ((int)percentageVal)/10) + string.Format("{0:#.##}%", percentageVal);
			}
			
			catch(Exception exception)
			{
				throw new Exception ("EXCEPTION while making percentage string: [" + exception.Message + "].");
			}
			
			return str;
		}
		public static string ToPercentageString (double val, double max)
		{
			return ToPercentageString (100.0D * val / max);
		}
		public static double ToRad (double degree)
		{
			return (degree * System.Math.PI) / 180.0;
		}
	}
}
