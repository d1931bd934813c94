/*
 * Converts and normalises "hours:minutes" duration text and tick counts, caps decimals at a digit
 * pattern, and hands out sequential negative ids. Ticks become text through
 * ConvertTicksTo_HH_MM_Main, which builds "H:MM" and then passes it through FormatHour. Tick-based
 * strings therefore get the same limits as typed input. ProcessFormatHour accepts both colon form
 * and bare digits, caps the value at MaxHours and minutes at 59, and can also hold it to a
 * caller-supplied TimeSpan. MaxHours and m_NextBlank_Id are static and shared by every caller.
 */
using System;

namespace GalroTo.BusinessEntities.Common
{
    class CommonFunctions
    {
        #region Fields

        /// <summary>
        /// Upper limit for any formatted duration: 99999 hours 59 minutes, which is 359,999,940
        /// seconds or 3,599,999,400,000,000 ticks; ProcessFormatHour derives its hour and minute
        /// limits from it.
        /// </summary>
        public static long MaxHours = ConvertHH_MM_To_Ticks("99999:59");

        /// <summary>
        /// Next value GetNext_Id hands out; starting at Int32.MinValue keeps the ids negative for a
        /// very long run of calls.
        /// </summary>
        public static int m_NextBlank_Id = Int32.MinValue;
        #endregion

        /// <summary>
        /// Rounds value to decimalPlaces and caps it at the largest number with leadingDigits nines
        /// before the point and decimalPlaces nines after; e.g. (1234.567, 3, 2) builds "999.99",
        /// rounds to 1234.57 and returns 999.99. Only the upper end is capped, so negative values
        /// pass through after rounding.
        /// </summary>
        public static decimal FormatDecimal(decimal value, int leadingDigits, int decimalPlaces)
        {
            string fmt = string.Empty.PadLeft(leadingDigits, '9') + "." + string.Empty.PadLeft(decimalPlaces, '9');
            // Math.Round with no mode rounds midpoints to even, so 2.345 at two places gives 2.34,
            // not 2.35.
            value = Math.Round(value, decimalPlaces);
            if (value > Convert.ToDecimal(fmt))
            {
                value = Convert.ToDecimal(fmt);
            }
            return value;
        }
        public static string ConvertTicksTo_HH_MM(Int64 ticks)
        {
            return ConvertTicksTo_HH_MM_Main(ticks, false);
        }

        public static string ConvertTicksTo_HH_MM(Int64 ticks, bool ReturnBlankStringIfZeroHours)
        {
            return ConvertTicksTo_HH_MM_Main(ticks, ReturnBlankStringIfZeroHours);
        }

        /// <summary>
        /// Formats a signed tick count as hours and minutes, with hours not wrapped at a day and
        /// seconds dropped: 26 hours 5 minutes 40 seconds becomes "26:05", and minus 90 minutes
        /// becomes "-1:30". With ReturnBlankStringIfZeroHours set, a zero result comes back as an
        /// empty string.
        /// </summary>
        public static string ConvertTicksTo_HH_MM_Main(Int64 ticks, bool ReturnBlankStringIfZeroHours)
        {
            // The sign is taken off first so the TimeSpan parts below are all non-negative, and it
            // is put back as a leading minus after formatting.
            int iSign = ticks < 0 ? -1 : 1;
            if (iSign == -1)
            {
                ticks = -ticks;
            }

            string strResult;

            TimeSpan ts = TimeSpan.FromTicks(ticks);
            // Days are folded into hours so durations longer than a day keep counting up, e.g. 1
            // day 2 hours gives 26.
            int iHours = ts.Days * 24 + ts.Hours;
            int iMinutes = ts.Minutes;
            if (iMinutes < 0)
                iMinutes = iMinutes * (-1);
            // Pads minutes to two digits, so 5 minutes gives "0:05".
            if (iMinutes < 10)
            {
                strResult = iHours + ":0" + iMinutes;
            }
            else
            {
                strResult = iHours + ":" + iMinutes;
            }

            if (iSign == -1)
            {
                strResult = "-" + strResult;
            }
            // Passing the text through FormatHour turns anything at or above 99999 hours into
            // "99999:59".
            strResult = FormatHour(strResult);
            // Blanking applies to a zero result, also "-0:00" from a negative duration shorter than
            // one minute.
            if (ReturnBlankStringIfZeroHours & (strResult == "0:00" || strResult == "-0:00"))
            {
                strResult = "";
            }
            return strResult;
        }

        /// <summary>
        /// Parses "H:MM" text with an optional leading minus into ticks: "1:30" gives 5,400
        /// seconds, i.e. 54,000,000,000 ticks, and "-1:30" the negative of that. A missing minutes
        /// part ("130"), non-numeric text or hours beyond Int32 range makes it return 0. Minutes
        /// are not limited to 59, so "1:75" is read as 2 hours 15 minutes.
        /// </summary>
        public static Int64 ConvertHH_MM_To_Ticks(string _HHMM)
        {
            #region convert to ticks
            string s = _HHMM;
            if (_HHMM.StartsWith("-"))
            {
                s = _HHMM.Substring(1);
            }

            string[] time = s.Split(Convert.ToChar(":"));
            try
            {
                Int64 HH = Convert.ToInt32(time[0]);
                Int64 MM = Convert.ToInt32(time[1]);

                // Hours and minutes are Int64 here, so HH * 3600 cannot overflow for any Int32
                // hours value.
                Int64 ticks = Convert.ToInt64(HH * 3600 + MM * 60) * TimeSpan.TicksPerSecond;
                if (_HHMM.StartsWith("-"))
                {
                    ticks = -ticks;
                }
                return ticks;
            }
            catch
            {
                return 0;
            }
            #endregion convert to ticks
        }

        /// <summary>
        /// The zero TimeSpan has no effect because the flag passed is false.
        /// </summary>
        public static string FormatHour(string val)
        {
            TimeSpan ts = new TimeSpan(0);
            return ProcessFormatHour(val, false, ts);
        }

        /// <summary>
        /// Same normalisation, then the result is held to tsMaximumTime: capped when it is
        /// non-negative, floored when it is negative.
        /// </summary>
        public static string FormatHour(string val, TimeSpan tsMaximumTime)
        {
            return ProcessFormatHour(val, true, tsMaximumTime);
        }

        /// <summary>
        /// Normalises duration text to "H:MM" in stages. Colon input is tidied, and digit-only
        /// input gets a colon before its last two digits. Values at or above the MaxHours limit
        /// become "99999:59", minutes above 59 become 59, and optionally the value is held to
        /// tsMaximumTime.
        /// </summary>
        private static string ProcessFormatHour(string val, bool blnUseMaximumTime, TimeSpan tsMaximumTime)
        {
            #region regular formatting
            // Position of the first colon, used to put a single colon back when several were
            // typed.
            int HighlightControlCharacter = -1;
            string strDelimiter = ":";
            //Define a zero-length array to hold our split values
            string[] strArray = new string[0];
            Int64 lngHourActual;
            Int64 lngMinActual;
            Int64 lngMaxHours;
            Int64 lngMaxMinutes;

            //Check if we have a colon
            if (val.Split(":".ToCharArray()).GetUpperBound(0) > 0)
            { //We are in colon format
                HighlightControlCharacter = val.IndexOf(":");
                strArray = val.Split(":".ToCharArray());
            }
            if (strArray.GetUpperBound(0) > 0)
            {
                // Several colons are collapsed into one at the first colon's position: "1:2:3"
                // becomes "1:23".
                if (strArray.GetUpperBound(0) > 1)
                { //If we've typed colon more than once we need to reformat
                    HighlightControlCharacter = val.IndexOf(strDelimiter);
                    val = val.Replace(":", "");
                    val = val.Insert(HighlightControlCharacter, ":");
                }
                //Perform the split based on the input format
                strArray = val.Split(strDelimiter.ToCharArray());
                // Empty parts are filled in, so ":30" becomes "0:30" and "2:" becomes "2:00".
                if (strArray[0].Length == 0)
                {
                    strArray[0] = "0";
                }
                if (strArray[1].Length == 0)
                {
                    strArray[1] = "00";
                }
                else if (strArray[1].Length == 1)
                {
                    // A single minute digit is read as tens: "1:5" becomes "1:50".
                    strArray[1] = strArray[1] + "0";
                }
                // Extra minute digits are cut off, so "1:456" becomes "1:45".
                strArray[1] = strArray[1].Substring(0, 2);
                //Assign it to our return value
                val = strArray[0] + ":" + strArray[1];
            }
            else
            {
                //We are in numeric format
                bool sign = false;
                // Every minus is removed and one is added back in front after the colon is
                // inserted, so "-130" becomes "-1:30".
                if (val.StartsWith("-"))
                {
                    sign = true;
                    val = val.Replace("-", "");
                }

                // Digit-only examples: "" gives "0:00", "7" gives "0:07", "45" gives "0:45", "130"
                // gives "1:30" and "12345" gives "123:45".
                if (val.Length == 0)
                {
                    //Handle zero-length input
                    val = "0:00";
                }
                else if (val.Length == 1)
                {
                    val = "0:0" + val;
                }
                else if (val.Length == 2)
                {
                    val = "0:" + val;
                }
                else if (val.Length == 3)
                {
                    //Three digits numerics need a hour digit at the front
                    val = val.Substring(0, 1) + ":" + val.Substring(1, 2);
                }
                else
                {
                    //Four or more digits are just inserted before the last 2
                    val = val.Substring(0, val.Length - 2) + ":" + val.Substring(val.Length - 2, 2);
                }
                if (sign)
                {
                    val = "-" + val;
                }
            }

            //Break the current value into hours and minutes
            strArray = val.Split(":".ToCharArray());

            //Get the defined maximums
            lngMaxHours = (CommonFunctions.MaxHours / TimeSpan.TicksPerSecond) / 60 / 60;
            // With MaxHours these come to 99999 hours and 5,999,999 minutes.
            lngMaxMinutes = (CommonFunctions.MaxHours / TimeSpan.TicksPerSecond) / 60;

            try
            {
                lngHourActual = Convert.ToInt64(strArray[0]);
            }
            catch
            {
                // Unparseable hours or minutes are set to the limit, which sends the value into
                // the clamp below.
                lngHourActual = lngMaxHours;
            }
            try
            {
                lngMinActual = Convert.ToInt64(strArray[1]);
            }
            catch
            {
                lngMinActual = lngMaxMinutes;
            }

            //Check if our hours and minutes are greater than our maximums
            if ((lngHourActual >= lngMaxHours | lngMinActual >= lngMaxMinutes))
            {
                //if greater than our maximums then reset to maximums

                Int64 lngMaximum = Convert.ToInt64(CommonFunctions.MaxHours / TimeSpan.TicksPerSecond);
                // Reaching the limit itself counts, so "99999:10" is also replaced; from MaxHours
                // this gives 99999 hours and 5,999,999 - 99999*60 = 59 minutes, i.e. "99999:59".
                Int64 lngHours = lngMaximum / 60 / 60;
                Int64 lngMinutes = lngMaximum / 60 - lngHours * 60;

                if (lngHours.ToString().Length == 0)
                {
                    strArray[0] = "0";
                }
                else
                {
                    strArray[0] = lngHours.ToString();
                }

                if (lngMinutes.ToString().Length == 0)
                {
                    strArray[1] = "00";
                }
                else if (lngMinutes.ToString().Length == 1)
                {
                    strArray[1] = strArray[1] + "0";
                }
                else
                {
                    strArray[1] = lngMinutes.ToString();
                }

                val = strArray[0] + ":" + strArray[1];
            }

            //Check if our value is negative
            if (val.IndexOf("-") > 0)
            {
                //If so - remove the minus and put it back in
                val = "-" + val.Replace("-", "");
            }

            #endregion regular formatting
            strArray = val.Split(":".ToCharArray());
            // Minutes above 59 are capped rather than carried into hours: "2:75" becomes "2:59".
            if (Convert.ToInt32(strArray[1]) > 59)
            {
                strArray[1] = "59";
            }

            if (blnUseMaximumTime)
            {
                // For negative text the minutes are negated too, so "-1:30" is read as minus 90
                // minutes rather than minus 30.
                TimeSpan tsGivenTime = new TimeSpan(Convert.ToInt32(strArray[0]), strArray[0].StartsWith("-") ? -Convert.ToInt32(strArray[1]) : Convert.ToInt32(strArray[1]), 0);
                // A non-negative maximum is a ceiling: with a maximum of 8 hours 15 minutes
                // (TotalHours 8.25), "9:00" becomes "8:15".
                if (tsMaximumTime.Ticks >= 0)
                {
                    if (tsGivenTime > tsMaximumTime)
                    {
                        // Truncating TotalHours keeps whole hours, and Minutes supplies the
                        // remainder, padded below to two digits.
                        strArray[0] = Decimal.Truncate(Convert.ToDecimal(tsMaximumTime.TotalHours)).ToString();
                        strArray[1] = Convert.ToInt32(tsMaximumTime.Minutes).ToString();
                        if (strArray[1].Length == 0)
                        {
                            strArray[1] = "00";
                        }
                        else if (strArray[1].Length == 1)
                        {
                            strArray[1] = "0" + strArray[1];
                        }
                    }
                }
                else
                {
                    // A negative maximum acts as a floor: a more negative given time is replaced
                    // by it. A maximum of minus 2.5 hours gives "-2" from the truncated hours and
                    // "30" from the absolute minutes, so "-2:30".
                    if ((tsMaximumTime > tsGivenTime))
                    {
                        strArray[0] = Decimal.Truncate(Convert.ToDecimal(tsMaximumTime.TotalHours)).ToString();
                        strArray[1] = Math.Abs(tsMaximumTime.Minutes).ToString();
                        if (strArray[1].Length == 0)
                        {
                            strArray[1] = "00";
                        }
                        else if (strArray[1].Length == 1)
                        {
                            strArray[1] = "0" + strArray[1];
                        }
                    }
                }
            }

            val = strArray[0] + ":" + strArray[1];
            return val;
        }

        /// <summary>
        /// Returns the current counter and then advances it, so the first call gives Int32.MinValue
        /// and the next gives one more.
        /// </summary>
        public static int GetNext_Id()
        {
            int NextBlank_Id = m_NextBlank_Id;
            m_NextBlank_Id++;
            return NextBlank_Id;
        }

    }
}
