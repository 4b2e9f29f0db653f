/*
 * Spells a non-negative long out in Croatian words. It splits the number into three-digit groups
 * starting from the lowest, spells each group and prepends it with its scale word, and the words
 * are joined with no spaces. Example: 1234 gives "jednatisućadvijestotinetridesetčetiri", and 1000
 * gives "jednatisuća" because the zero group is skipped. A negative number never enters the loop
 * and returns null.
 */
namespace BelveTro.Common
{
    class NumberToWords
    {
        public static string CroatianFromNumber(long number)
        {
            // Zero is the only case that yields "nula"; anywhere else, zero groups and zero digits
            // produce no word.
            if (number == 0)
                return onesMappingJednina[number];

            string toReturn = null;

            int groupCount = 0;  // which group of 000  (thousand, million, billion, etc) - to see how long is the mapping table


            while (number > 0)
            {
                int numberGroup = (int)(number % 1000);   // pick last 3 digits ( starting with ( 1 - 999 )
                number /= 1000;                           // get the rest of them

                string processedGroup = ProcessGroup(numberGroup);
                if (processedGroup != null)
                {

                    if (groupCount > 0)
                    {
                        // Only the last digit of the group picks the scale form: 2, 3 or 4 take
                        // the plural array ("tisuće") and any other digit the singular one
                        // ("tisuća"), so 12 also takes the plural.
                        string temp = numberGroup.ToString()[numberGroup.ToString().Length - 1].ToString();

                        if (temp != "2" && temp != "3" && temp != "4")
                        {
                            toReturn = groupMappingJednina[groupCount] + toReturn;
                        }
                        else
                        {
                            toReturn = groupMappingMnožina[groupCount] + toReturn;
                        }
                    }

                    // The group goes in front of its scale word, so lower groups built in earlier
                    // passes stay to the right.
                    toReturn = processedGroup + toReturn;
                }

                // groupCount grows even for zero groups, so 1000000 still gets the million word
                // from index 2.
                groupCount++;

            }

            return toReturn;
        }


        /// <summary>
        /// Spells 0 to 999. The hundreds digit is followed by "stotina", or "stotine" for 2 to 4.
        /// Values 1 to 19 come straight from the ones table, and 20 to 99 become a tens word plus
        /// an optional ones word. Returns null for 0, which the caller uses to skip the group.
        /// </summary>
        private static string ProcessGroup(int number)
        {
            int lessHundred = number % 100;
            int lessThousand = number / 100;

            string ret = null;

            if (lessThousand > 0)
            {
                if (lessThousand != 2 && lessThousand != 3 && lessThousand != 4)
                {
                    ret = onesMappingMnožina[lessThousand] + groupMappingJednina[0];
                }
                else
                {
                    ret = onesMappingMnožina[lessThousand] + groupMappingMnožina[0];
                }
            }

            if (lessHundred > 0)
            {
                if (lessHundred < 20)
                {
                    ret += (ret != null ? "" : "") + onesMappingMnožina[lessHundred];
                }
                else
                {
                    int ones = lessHundred % 10;
                    // Example: 34 gives ones 4 and tens index 3 - 2 = 1, "trideset", since the
                    // tens table starts at twenty.
                    lessHundred = lessHundred / 10 - 2;

                    ret += (ret != null ? "" : "") + tensMapping[lessHundred];

                    if (ones > 0)
                    {
                        ret += (ret != null ? "" : "") + onesMappingMnožina[ones];
                    }
                }
            }

            return ret;
        }



        /// <summary>
        /// Feminine forms ("jedna", "dvije"), used for hundreds, teens, units and every group.
        /// </summary>
        private static string[] onesMappingMnožina = 
{ "nula", 									"jedna", 								"dvije", 								"tri",
 "četiri", 								"pet", 									"šest", 								"sedam", 
"osam", 								"devet", 								"deset", 								"jedanaest", 
"dvanaest", 							"trinest", 								"četrnest",
 "petnest", 							"šesnest", 								"sedamnest", 							"osamenest", 
"devetnaest" 
};

        /// <summary>
        /// Masculine forms, read only for zero.
        /// </summary>
        private static string[] onesMappingJednina = 
{ "nula", 									"jedan", 								"dva", 								"tri",
 "četiri", 								"pet", 									"šest", 								"sedam", 
"osam", 								"devet", 								"deset", 								"jedanaest", 
"dvanaest", 							"trinest", 								"četrnest",
 "petnest", 							"šesnest", 								"sedamnest", 							"osamenest", 
"devetnaest" 
};



private static string[] tensMapping = 
{ "dvadeset", 									"trideset", 								"četrdeset", 								"pedeset",
 "šezdeset", 								"sedamdeset", 									"osamdeset", 								"devedeset"
};


        /// <summary>
        /// Index 0 is the hundreds word used by ProcessGroup; indices 1 to 4 are the scale words
        /// for groups 1 to 4.
        /// </summary>
        private static string[] groupMappingJednina =
        {
            "stotina", "tisuća", "miliun", "biliun", "triliun"
        };



        private static string[] groupMappingMnožina =
        {
            "stotine", "tisuće", "miliuna", "biliuna", "triliuna"
        };

    }
}
