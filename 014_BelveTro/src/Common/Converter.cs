/*
 * Turns an integer into a string of binary digits by halving it repeatedly.
 */
using System;

namespace BelveTro.Common
{
    public class Converter
    {
        public static string DecimalToBinnary(int decBroj)
        {
            // Halving in decimal shows the remainder as a fractional part: 5/2 = 2.5 gives "1",
            // 2/2 = 1 gives "0", and 1/2 = 0.5 gives "1", so 5 yields "101". Zero yields "0"
            // because the loop always runs at least once.
            decimal tmp = Convert.ToDecimal(decBroj);
            bool kraj = false;
            string binnaryNum = "";
            while(!kraj)
            {
                tmp = tmp / 2;
                if(tmp != decimal.Floor(tmp))
                {
                    binnaryNum = binnaryNum.Insert(0, "1");
                }
                else
                {
                     binnaryNum = binnaryNum.Insert(0, "0");
                }
                tmp = decimal.Truncate(tmp);
                kraj = tmp == 0 ? true : false;
            }
            return binnaryNum;
        }
    }
}
