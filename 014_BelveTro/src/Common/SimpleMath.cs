/*
 * Computes the product of the divisors shared by every number in a list.
 */
using System;
using System.Collections;

namespace BelveTro.Common
{
	public class SimpleMath
	{
		public SimpleMath()
		    {

		    }

		/// <summary>
		/// Divides all numbers by each divider that fits them all and multiplies it into ret,
		/// stopping once the divider exceeds any remaining number. Example: 12 and 18 give 2·3 = 6,
		/// their greatest common divisor.
		/// </summary>
		public static int LCD(IList numbers)
			{
				int[] temp_numbers = new int[numbers.Count];
				numbers.CopyTo(temp_numbers, 0);

				int ret = 1;

				int divider = 2;
				bool needToExit = false;
				do
				{
					bool canDiv = true;
					foreach(int number in temp_numbers)
					{
						canDiv = canDiv && (number % divider == 0);
						needToExit = needToExit || (divider > number);
					}

					if (canDiv)
					{
						ret *= divider;
						for (int i = 0; i < temp_numbers.Length; i++)
							temp_numbers[i] /= divider;
					}
					else
					{
						divider++;
					}
				}while(needToExit==false);

				return ret;
			}
	}
}
