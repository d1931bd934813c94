/*
 * Supplies static helpers and process-wide settings for clock and job time handling: it formats
 * and parses durations, dates and degree angles, rounds clock-in, clock-out and job times to
 * configured minute steps, maps enum names to display labels and payroll file extensions, and
 * reads or rewrites a connection string in the application's config file. Settings live in static
 * fields, mostly private behind public static properties, so a value set once, such as a rounding
 * step, Enable980 or ConfigFile, changes the result of every later call in the process.
 * GetRoundedTime reads the rounding-step fields and hands the arithmetic to RoundDateTime. The
 * ConvertTicksTo_HH_MM overloads build an H:MM string and pass it through FormatHour to
 * ProcessFormatHour, which normalises the text and clamps it to MaximumTimeEntryValue or a
 * caller's maximum.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Diagnostics;


namespace GalroTo.SystemFramework
{
    /// <summary>
    /// Summary description for FrameworkFunctions.
    /// </summary>
    public class FrameworkFunctions
    {
        /// <summary>
        /// Every member is static and reads or writes shared static fields, so an instance created
        /// here carries no state of its own.
        /// </summary>
        public FrameworkFunctions()
        {
        }

        #region public Global Variables
        /// <summary>
        /// Public and writable rather than readonly, so any caller can reassign it for the whole
        /// process. Get980WeekEndingDate returns it when Enable980 is false, and baseDate_TimeSpan
        /// is derived from it.
        /// </summary>
        public static DateTime baseDate_DateTime = new System.DateTime(1900, 1, 1);
        public static DateTime baseDate_DateTimeNull = new DateTime(2020, 12, 31);
        public static DateTime baseDate_DateTimeMax = new DateTime(2099, 12, 31);

        /// <summary>
        /// Static field initialisers run in the order written, so baseDate_DateTime is already set
        /// here; its tick count equals the span from DateTime.MinValue. This is computed once at
        /// type initialisation, so reassigning baseDate_DateTime later does not change it.
        /// </summary>
        public static TimeSpan baseDate_TimeSpan = new TimeSpan(baseDate_DateTime.Ticks);
        /// <summary>
        /// Default upper limit for FormatHour(string) and the ConvertTicksTo_HH_MM overloads that
        /// take no maximum. ProcessFormatHour turns it into 23,999,976 whole hours and
        /// 1,439,998,560 total minutes, so ordinary entries are never clamped by it.
        /// </summary>
        public static TimeSpan MaximumTimeEntryValue = new TimeSpan(999999, 0, 0, 0);


        #endregion

        #region private Member Variables
        private static g_enmRoundingDirection m_RoundingMethod_ClockIn = g_enmRoundingDirection.ToTheNearest;
        /// <summary>
        /// GetRoundedTime uses the step fields, with the direction passed by its caller. With the
        /// default 1-minute step and ToTheNearest, RoundDateTime adds 1 / 2 = 0 minutes in integer
        /// division and truncates to whole minutes, which GetRoundedTime has already done, so the
        /// time is unchanged.
        /// </summary>
        private static int m_RoundingMinutes_ClockIn = 1;
        private static g_enmRoundingDirection m_RoundingMethod_ClockOut = g_enmRoundingDirection.ToTheNearest;
        private static int m_RoundingMinutes_ClockOut = 1;
        private static g_enmRoundingDirection m_RoundingMethod_JobStart = g_enmRoundingDirection.ToTheNearest;
        private static int m_RoundingMinutes_JobStart = 1;
        private static g_enmRoundingDirection m_RoundingMethod_JobStop = g_enmRoundingDirection.ToTheNearest;
        private static int m_RoundingMinutes_JobStop = 1;

        private static bool m_Enable980 = false;
        private static bool m_CombineRunSetupValues = false;
        private static bool m_EnableBurden = false;
        private static bool m_GlobalPosHeldVisible = false;
        private static string m_WeekEndingDay = string.Empty;
        private static double m_WeekEndingDateStartShiftHours = 4;
        private static DateTime m_LimitPeriodDate = new DateTime(2008, 1, 7);
        private static int m_LimitPeriodDays = 7;
        private static bool m_directConnection = true;
        /// <summary>
        /// Holds -1 until a caller assigns LoggedInEmp_Id.
        /// </summary>
        private static int m_LoggedInEmp_Id = -1;
        private static string m_DatabaseName = "elretix";
        private static string m_ServerName = string.Empty;
        private static bool m_ProjectClient = false;
        private static bool m_AlwaysProrateLocations = true;
        private static bool m_AllowJobSessionBurden = false;
        /// <summary>
        /// Tick 0 is the same instant as DateTime.MinValue; WeekEndingDate returns this until a
        /// caller sets it.
        /// </summary>
        private static DateTime m_WeekEndingDate = new DateTime(0);
        private static bool m_Is125Percent = false;
        private static bool m_IsSQLBase = false;
        private static bool m_IsProject = false;
        private static bool m_IsProjectTag = false;
        private static string m_DefaultERP = string.Empty;
        /// <summary>
        /// Evaluated once when the type initialises: the application's base directory joined with
        /// the app domain's friendly name plus .config. DatabaseConnectionString loads this path on
        /// every get and set, and the ConfigFile setter can point it elsewhere.
        /// </summary>
        private static string m_ConfigFile = System.IO.Path.Combine(AppContext.BaseDirectory, AppDomain.CurrentDomain.FriendlyName + ".config");
        #endregion

        #region Date, Type, File, Name Conversions, etc...

        
        /// <summary>
        /// Passes the enum member's name so both overloads share one comparison table and give the
        /// same label for the same member.
        /// </summary>
        public static string GetDocModuleTypeName(g_enmDocModuleTypes type) {
            return GetDocModuleTypeName(type.ToString());
        }
        /// <summary>
        /// Joins only the product major, minor and build parts with dots; the fourth, private part
        /// of the product version is left out.
        /// </summary>
        public static string GetFileVersion(FileVersionInfo fv) {
            return fv.ProductMajorPart + "." + fv.ProductMinorPart + "." + fv.ProductBuildPart;
        }

        /// <summary>
        /// Compares with ordinal, case-sensitive string equality against enum member names. Any
        /// other text, including null or a different casing, falls through to the last label, so
        /// that label doubles as the fallback.
        /// </summary>
        public static string GetDocModuleTypeName(string type)
        {
            if (type == g_enmDocModuleTypes.Injury.ToString())
                return "Injury & Illness Module";
            else if (type == g_enmDocModuleTypes.StaffMgmt.ToString())
                return "Staff Management";
            else if (type == g_enmDocModuleTypes.Skills.ToString())
                return "Skills & Training";
            else
                return "Accounts";
        }

        /// <summary>
        /// Same exact-match pattern over g_RDCAccessArea member names; any unmatched text, null
        /// included, gets the account balance label.
        /// </summary>
        public static string GetRDCAreaAccessName(string type)
        {
            if (type == g_RDCAccessArea.WORK_LOG.ToString())
                return "Work Log Rpt";
            else if (type == g_RDCAccessArea.TIME_CRD.ToString())
                return "Time Card Rpt";
            else if (type == g_RDCAccessArea.SHFT_HST.ToString())
                return "Shift History Rpt";
            else if (type == g_RDCAccessArea.SCHDL_RPT.ToString())
                return "Schedule Rpt";
            else if (type == g_RDCAccessArea.JOB_ACT.ToString())
                return "Job Activity Rpt";
            else if (type == g_RDCAccessArea.ATTNDCE.ToString())
                return "Attendance Rpt";
            else
                return "Account Balance Rpt";
        }

        /// <summary>
        /// Custom DateTime format strings for ToString and ParseExact. Day and month names (ddd,
        /// dddd, MMM, MMMM) and the tt designator come from whichever culture is used at format
        /// time.
        /// </summary>
        public const string m_DATE_FORMAT_LONG = "dddd, MMMM d, yyyy";
        public const string m_DATE_FORMAT_LONG_2 = "dddd, MMM d, yyyy";
        public const string m_DATE_FORMAT_LONG_2_2 = "ddd, MMM dd, yyyy";
        /// <summary>
        /// MM is the month and mm the minute; HH is a zero-padded 24-hour hour and H the same
        /// without padding.
        /// </summary>
        public const string m_DATE_FORMAT_LONG_3 = "MM-dd-yyyy HH:mm:ss";
        public const string m_DATE_FORMAT_LONG_3_1 = "MM-dd-yyyy H:mm";
        public const string m_DATE_FORMAT_LONG_4 = "ddd, MMM d, yyyy";
        public const string m_DATE_FORMAT_LONG_5 = "ddd, MMM d";
        public const string m_DATE_FORMAT_LONG_6 = "MMM-dd HH:mm";

        public const string m_DATE_FORMAT_LONG_7 = "MMM-dd-yyyy HH:mm";
        public const string m_DATE_FORMAT_LONG_7_1 = "MMM-dd-yyyy HH:mm:ss";
        /// <summary>
        /// HH followed by tt prints a 24-hour hour and then the AM/PM designator, for example 14:30
        /// PM, unlike the h:mm tt forms that use the 12-hour clock.
        /// </summary>
        public const string m_DATE_FORMAT_LONG_7_2 = "MMM-dd-yyyy HH:mm tt";
        public const string m_DATE_FORMAT_LONG_7_3 = "MM-dd-yyyy HH:mm tt";
        
        /// <summary>
        /// h is the unpadded 12-hour hour, so the tt designator is what separates morning from
        /// afternoon.
        /// </summary>
        public const string m_DATE_FORMAT_LONG_8 = "MMM-dd-yyyy h:mm tt";
        /// <summary>
        /// fff appends milliseconds after a colon rather than a decimal point.
        /// </summary>
        public const string m_DATE_FORMAT_LONG_9 = "MM-dd-yyyy HH:mm:ss:fff";

        public const string m_DATE_FORMAT_LONG_10 = "dddd, MMMM d, yyyy h:mm tt";
        /// <summary>
        /// These forms carry two spaces between the date and the time.
        /// </summary>
        public const string m_DATE_FORMAT_LONG_11 = "dddd, MMMM d, yyyy  HH:mm";
        public const string m_DATE_FORMAT_LONG_11_1 = "ddd, MMMM d, yyyy  HH:mm";
        public const string m_DATE_FORMAT_LONG_11_2 = "ddd, MMM d, yyyy  HH:mm";
        public const string m_DATE_FORMAT_LONG_11_3 = "ddd, MMM d  HH:mm:ss tt";
        public const string m_DATE_FORMAT_LONG_12 = "dddd, MMM d";
        public const string m_DATE_FORMAT_LONG_12_1 = "dddd, MMMM d";

        /// <summary>
        /// Hyphen-separated month, day and year; SHORT_13 gives the same fields with slashes, and
        /// in custom format strings a slash is replaced by the culture's date separator.
        /// </summary>
        public const string m_DATE_FORMAT_SHORT = "MM-dd-yyyy";
        /// <summary>
        /// The slash here is also the culture's date separator, so the output can show another
        /// character under some cultures.
        /// </summary>
        public const string m_DATE_FORMAT_SHORT_2 = "yyyy/MM/dd";
        /// <summary>
        /// Time-only forms: H:mm and H:mm:ss are 24-hour without padding, while mm:ss and mm:ss.fff
        /// show minutes and seconds only and drop the hours.
        /// </summary>
        public const string m_DATE_FORMAT_SHORT_3 = "H:mm";
        public const string m_DATE_FORMAT_SHORT_4 = "mm:ss";
        public const string m_DATE_FORMAT_SHORT_5 = "h:mm tt";
         public const string m_DATE_FORMAT_SHORT_6 = "MMM-dd";
         public const string m_DATE_FORMAT_SHORT_7 = "MMM-dd-yyyy";
        public const string m_DATE_FORMAT_SHORT_8 = "mm:ss.fff";
        public const string m_DATE_FORMAT_SHORT_9 = "h:mm:ss tt";
        /// <summary>
        /// Six digits with no separators: two-digit year, then month and day.
        /// </summary>
        public const string m_DATE_FORMAT_SHORT_10 = "yyMMdd";
        public const string m_DATE_FORMAT_SHORT_11 = "MMMM yyyy";
        public const string m_DATE_FORMAT_SHORT_12 = "H:mm:ss";
        public const string m_DATE_FORMAT_SHORT_13 = "MM/dd/yyyy";
        /// <summary>
        /// Year, month and day with hyphens; hyphens are literal characters, so unlike the slash
        /// forms the culture's date separator does not affect it.
        /// </summary>
        public const string m_DATE_FORMAT_SHORT_14 = "yyyy-MM-dd";

        /// <summary>
        /// Puts day before month and uses the 12-hour hh, so the trailing tt is needed to tell
        /// morning from afternoon; ffff adds four fractional-second digits.
        /// </summary>
        public const string m_DATE_FORMAT_TIME_STAMP = "yyyy-dd-MM_hh-mm-ss-ffff_tt";
   
        public const double m_Opacity = 500;

        /// <summary>
        /// Backing counters for GetNextInt32 and GetNextInt64; zero means no value has been handed
        /// out yet, or that the sequence has run out.
        /// </summary>
        static int m_NextInt32 = 0;
        static long m_NextInt64 = 0;
        
        /// <summary>
        /// Returns Int32.MinValue on the first call and one more on each call after. Zero is the
        /// reset marker: after -1 has been returned the counter holds 0, so the next call starts
        /// again at Int32.MinValue. Zero and positive values are therefore never returned, and the
        /// sequence repeats after 2,147,483,648 calls.
        /// </summary>
        public static int GetNextInt32() {
            if (m_NextInt32 == 0)
                m_NextInt32 = Int32.MinValue;
            
            int result = m_NextInt32;
            m_NextInt32 += 1;
            return result;
        }
        /// <summary>
        /// Same scheme with longs: the sequence runs from Int64.MinValue up to -1 and then starts
        /// over, so zero and positive values are never returned.
        /// </summary>
        public static long GetNextInt64() {
            if (m_NextInt64 == 0)
                m_NextInt64 = Int64.MinValue;

            long result = m_NextInt64;
            m_NextInt64 += 1;
            return result;
        }

        /// <summary>
        /// Replaces each comma with a space without trimming, so Last, First becomes Last  First
        /// with two spaces; the length is unchanged, and a null name throws NullReferenceException.
        /// </summary>
        public static string EmployeeNameWithOutCommas(string name)
        {

            return name.Replace(',',' ');
        }


        /// <summary>
        /// Copies the specified list.
        /// </summary>
        /// <typeparam name="T">The type of List being copied.</typeparam>
        /// <param name="list">The list of objects to copy</param>
        /// <returns>The list of copied objects.</returns>
        public static List<T> CloneList<T>(List<T> oldList)
        {
            // Deep-copies by writing the whole list to an in-memory BinaryFormatter stream and
            // reading it back, so the new list and every object reachable from it are new
            // instances. List<T>, T and all referenced types must be marked serializable, or
            // Serialize throws SerializationException.
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, oldList);
            // Serialize leaves the position at the end of what it wrote; rewinding lets
            // Deserialize read from the first byte.
            stream.Position = 0;
            return (List<T>)formatter.Deserialize(stream);
        }
        /// <summary>
        /// Copies the specified list.
        /// </summary>
        /// <typeparam name="T">The type of List being copied.</typeparam>
        /// <param name="list">The list of objects to copy</param>
        /// <returns>The list of copied objects.</returns>
        public static List<T> CopyList<T>(List<T> list) where T : ICloneable
        {
            // Unlike CloneList, the depth is whatever each element's Clone gives: the list is new,
            // but a memberwise Clone still shares referenced objects. Capacity is preset to the
            // count; a null element throws NullReferenceException, and a Clone that returns
            // another type throws InvalidCastException at the cast.
            List<T> copyList = new List<T>(list.Count);
            foreach (T cloneable in list)
            {
                copyList.Add((T)cloneable.Clone());
            }
            return copyList;
        }

        /// <summary>
        /// Deep clone a serializable object.
        /// </summary>
        /// <typeparam name="T">The type of object being copied.</typeparam>
        /// <param name="source">Object to clone.</param>
        /// <returns>The newly cloned object</returns>
        public static T Clone<T>(T source)
        {
            // The check looks at the declared type T, not the runtime type of source; a
            // serializable T that holds non-serializable members still fails later inside
            // Serialize.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            // Don't serialize a null object, simply return the default for that object
            if (object.ReferenceEquals(source, null))
            {
                // Null never reaches the formatter and a reference type gives null back; the type
                // test runs first, so a non-serializable T throws even when source is null.
                return default(T);
            }

            IFormatter formatter = new BinaryFormatter();
            Stream stream = new MemoryStream();
            // The using block disposes the stream when the method returns, after Deserialize has
            // produced the copy.
            using (stream)
            {
                formatter.Serialize(stream, source);
                // Rewinds to the start so Deserialize reads exactly what was just written.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }
        #endregion

        #region DirectJobName
        /// <summary>
        /// Splits the name on '$' and assigns the first four segments in order to base, lot, split
        /// and sub. A$1$2 gives base A, lot 1, split 2 and an empty sub; segments after the fourth
        /// are ignored, a name with no '$' fills only base, and a null name throws
        /// NullReferenceException.
        /// </summary>
        public static void ConvertElretixDirectJobNameToVMJobNum(string elretixJobName, out string base_Id, out string lot_Id, out string split_Id, out string sub_Id)
        {
            // The out parameters must be assigned on every path, and starting them empty is what a
            // short name leaves in the parts it lacks.
            base_Id = string.Empty;
            lot_Id = string.Empty;
            split_Id = string.Empty;
            sub_Id = string.Empty;

            char[] splitterChar = { '$' };

            string[] items = elretixJobName.Split(splitterChar);

            // Walks every segment, but the switch has cases only for indexes 0 to 3, so later
            // segments pass through without effect.
            for (int i = 0; i <= items.Length - 1; i++)
            {
                switch (i)
                {
                    case 0:
                        base_Id = items[i];
                        break;
                    case 1:
                        lot_Id = items[i];
                        break;
                    case 2:
                        split_Id = items[i];
                        break;
                    case 3:
                        sub_Id = items[i];
                        break;

                }
            }
        }
        #endregion

        #region DegreesMinSec Conversion


        #region Convert DecimalDegree value to string HDD.MM.SS
        /// <summary>
        /// Converts decimal degrees to minutes and seconds and returns a string in the format D° MM' SS".
        /// </summary>
        /// <param name="decimalValue">The decimal degree measurement to convert to a minutes and seconds string.</param>
        /// <returns>The minutes and seconds in the format D° MM' SS".</returns>
        public static string ConvertToDecimalDegrees(decimal decimalValue)
        {
            // Scratch variables receive the separated parts, which this overload discards,
            // returning only the text.
            decimal degrees = 0;
            decimal minutes = 0;
            decimal seconds = 0;

            return ConvertToDecimalDegrees(decimalValue, ref degrees, ref minutes, ref seconds);
        }

        /// <summary>
        /// Converts decimal degrees to minutes and seconds and returns a string in the format H degrees MM minutes SS seconds.
        /// </summary>
        /// <param name="decimalValue">The decimal degree measurement to convert to a minutes and seconds string.</param>
        /// <param name="degrees">The decimal value receiving the number of degrees from the source decimal.</param>
        /// <param name="minutes">The decimal value receiving the number of minutes from the source decimal.</param>
        /// <param name="seconds">The decimal value receiving the number of seconds from the source decimal.</param>
        /// <returns>The minutes and seconds string in the format D° MM' SS".</returns>
        public static string ConvertToDecimalDegrees(decimal decimalValue, ref decimal degrees, ref decimal minutes, ref decimal seconds)
        {
            // Splits the absolute value into whole degrees, whole minutes and fractional seconds,
            // carries 60 seconds into a minute and 60 minutes into a degree, then puts the sign
            // back on the degrees only. 12.5125 gives degrees 12, minutes (int)(0.5125 * 60) = 30,
            // remainder 0.0125, seconds 45, text 12° 30' 45"; -12.5125 gives -12° 30' 45". The ref
            // arguments receive these parts, with the sign on degrees.
            string sValue = string.Empty;

            bool isNegative = (decimalValue < 0);
            decimal mantissa = Math.Abs(decimalValue);


            // The int cast truncates toward zero; a magnitude beyond Int32.MaxValue throws
            // OverflowException, since decimal-to-int conversions are always checked.
            degrees = (decimal)((int)(mantissa));
            mantissa = mantissa - degrees;   // remainder

            // Whole minutes from the fractional degree; subtracting minutes / 60 leaves the part
            // below one minute, still in degrees, for the seconds step.
            minutes = (decimal)((int)(mantissa * 60));
            mantissa = mantissa - minutes / 60;   // remainder

            // the remaining value is converted into arc seconds.
            seconds = mantissa * 3600;
            mantissa = mantissa - seconds / 3600;   // remainder

            // Rounding to 10 places turns a value such as 59.99999999999 into 60, which the carry
            // below then moves into minutes; decimal equality ignores trailing zeros, so
            // 60.0000000000 equals 60.
            seconds = Math.Round(seconds, 10);

            if (seconds == 60)
            {
                minutes += 1;
                seconds = 0;
            }

            minutes = Math.Round(minutes, 10);

            // Reached only through the seconds carry: minutes come from a truncated product below
            // 60, so they hit 60 only when 59 is bumped above.
            if (minutes == 60)
            {
                degrees += 1;
                minutes = 0;
            }

            // TryParse of the one-character string "0" sets pad to the character '0' used for left
            // padding below.
            char pad;
            char.TryParse("0", out pad);

            // Applied after the carries so the rounding and carrying work on non-negative numbers
            // only.
            if (isNegative)
                degrees = -1 * degrees;

            string degree_text = degrees.ToString();
            // Minutes and seconds are padded to two digits; seconds are printed with the format
            // "0", which rounds any fraction to a whole number.
            string minute_text = minutes.ToString().PadLeft(2, pad);
            string second_text = seconds.ToString("0").PadLeft(2, pad);


            // The layout, with one space after the degree and minute marks, matches what
            // ConvertDegreesToDecimal parses back using its fixed offsets of 2.
            return String.Format("{0}° {1}' {2}\"", degree_text, minute_text, second_text);
        }
        #endregion

        #region Convert HDD.MM.SS value to Decimal Degree
        /// <summary>
        /// Converts a user specified DDD.MM.SS minutes and seconds value into a decimal degree value.
        /// </summary>
        /// <param name="value">The string value in the format DDD.MM.SS, to be converted to a decimal degree value.</param>
        /// <param name="culture">The culture information to use during the conversion.</param>
        /// <param name="hasFocus">If true, converts the value from the decimal degrees, minutes and seconds variable. The value
        /// string will be changed to the new value in the result string. If false for focus, only the numeric value of the string will
        /// be returned in the result..</param>
        /// <param name="degrees">The decimal value used for the number of degrees in the decimal degrees value.</param>
        /// <param name="minutes">The decimal value used for the number of minutes in the decimal degrees value.</param>
        /// <param name="seconds">The decimal value used for the number of seconds in the decimal degrees value.</param>
        /// <returns>a decimal degree value or the defitie value.</returns>
        /// <history>
        /// 04/24/2012 - Added functionality to persist negative value of degrees minutes seconds after ajustments are made.
        /// </history>
        public static object ConvertDegreesToDecimal(object value, System.Globalization.CultureInfo culture, bool hasFocus, decimal degrees, decimal minutes,
            decimal seconds)
        {
            // The degrees, minutes and seconds parameters are passed by value, so everything
            // assigned to them below stays local and callers get the result only through the
            // returned object. That object is null for null, empty or non-string input, a boxed
            // int 0 for the exact text "0", the original value when a part fails to parse, and
            // otherwise a boxed decimal.
            int iDegreeSymbolIndex = 0;

            int iMinuteSymbolIndex = 0;

            int iSecondsSymbolIndex = 0;

            // The as cast yields null for any non-string value, which then returns null below.
            string sResult = value as string;

            // deal with null or empty value from the base which will stop textchange events
            if (string.IsNullOrEmpty(sResult))
                return null;

            // Exact match only: "0.0" or " 0" go through the parsing paths instead and come back
            // as a decimal.
            if (sResult == "0")
            {
                degrees = 0;
                minutes = 0;
                seconds = 0;
                return 0;
            }


            // With focus, the text is read as up to three space-separated numbers, degrees then
            // minutes then seconds, and rewritten in the symbol form that the parsing below
            // expects. Without focus, the text must already contain the degree sign, or the
            // Substring below receives -1 and throws ArgumentOutOfRangeException.
            if (hasFocus)
            {
                //Added to check for - and set is equal to a flag to add it to the result at the end
                bool blnNeg = false;
                // The minus is stripped from value, but parts are split from sResult, which still
                // holds it. With one part the stripped value is parsed and the sign restored
                // below, so -12 gives -12° 0' 0"; with several parts the first already parses as
                // negative, so -12 30 yields -12° 30' 0" and finally -12.5.
                if (value.ToString().Trim().Length > 0)
                {
                    blnNeg = value.ToString().Trim().StartsWith("-");
                    if (blnNeg)
                        value = value.ToString().Trim().Replace("-", "");
                }

                decimal d, m, s;
                d = 0;
                m = 0;
                s = 0;
                // Splits on single spaces; consecutive spaces create empty parts that count toward
                // the total and parse as 0, so "12  30" is read as 12, 0 and 30.
                string[] parts = sResult.Trim().Split(System.Convert.ToChar(" "));
                if (parts.GetUpperBound(0) == 0)
                {
                    // These TryParse calls use the current thread culture, while the later parsing
                    // uses the culture argument; a failed parse leaves that part at 0.
                    decimal.TryParse(value.ToString(), out d);
                    m = 0;
                    s = 0;
                }
                else if (parts.GetUpperBound(0) == 1)
                {
                    decimal.TryParse(parts[0], out d);
                    decimal.TryParse(parts[1], out m);
                    s = 0;
                }
                else if (parts.GetUpperBound(0) == 2)
                {
                    decimal.TryParse(parts[0], out d);
                    decimal.TryParse(parts[1], out m);
                    decimal.TryParse(parts[2], out s);
                }
                else
                {
                    // Four or more parts reset everything to zero, giving 0° 0' 0".
                    d = 0;
                    m = 0;
                    s = 0;
                }


                // Only a positive degree part is negated; a degree part of 0 carries no sign into
                // the rebuilt text.
                if (d > 0 && blnNeg)
                    d = -1 * d;


                // Sets the value based on any current value that is introduced
                // if there is noone used the fixed 0 for that one.
                sResult = string.Format("{0}° {1}' {2}\"",
                                        d,
                                        m, s);
               
            }


            // Locates the three marks; the minute and seconds marks may be absent, and each case
            // is handled below.
            iDegreeSymbolIndex = sResult.IndexOf("°");

            iMinuteSymbolIndex = sResult.IndexOf("'");

            iSecondsSymbolIndex = sResult.IndexOf('\"');

            string degreeOver = null, minutesOver = null, secondsOver = null;

            // Everything before the degree sign is the degree text; with no degree sign IndexOf
            // returns -1 and this Substring throws.
            string degreeText = sResult.Substring(0, iDegreeSymbolIndex);

            if (iMinuteSymbolIndex >= 0)
            {
                // The +2 skips the mark and the single space after it. In 12° 30' 45" the degree
                // sign is at index 2 and the minute mark at 6, so Substring(4, 2) gives 30.
                minutesOver = sResult.Substring(iDegreeSymbolIndex + 2, iMinuteSymbolIndex - iDegreeSymbolIndex - 2);
            }

            // With no seconds mark the seconds default to zero written with the culture's decimal
            // separator, for example 0,0 under a culture that uses commas.
            if (iSecondsSymbolIndex < 0)
            {
                secondsOver = "0" + culture.NumberFormat.NumberDecimalSeparator + "0"; ;
            }
            else
            {
                // Same offset rule: in 12° 30' 45" the seconds mark is at index 10, so
                // Substring(8, 2) gives 45.
                secondsOver = sResult.Substring(iMinuteSymbolIndex + 2, iSecondsSymbolIndex - iMinuteSymbolIndex - 2);
            }

            // Degrees and minutes parse with NumberStyles.Integer, which allows surrounding
            // whitespace and a leading sign but no decimal point, so 12.5° fails and the untouched
            // input is returned. A null minutes text, left when there is no minute mark, also
            // fails its parse.
            if (!decimal.TryParse(degreeText, System.Globalization.NumberStyles.Integer, culture.NumberFormat, out degrees))
            {
                return value;
            }

            if (!decimal.TryParse(minutesOver, System.Globalization.NumberStyles.Integer, culture.NumberFormat, out minutes))
            {
                return value;
            }

            // Seconds use NumberStyles.Float, so a fractional or exponent form such as 45.5 is
            // accepted.
            if (!decimal.TryParse(secondsOver, System.Globalization.NumberStyles.Float, culture.NumberFormat, out seconds))
            {
                return value;
            }

            // The minutes and seconds take the sign of the degrees. For example, "-12° 30'" gives
            // -12.5.
            degrees = degrees < 0 ? degrees - minutes / 60 - seconds / 3600 : degrees + minutes / 60 + seconds / 3600;

            // For 12° 30' 45" this is 12 + 30/60 + 45/3600 = 12.5125, the inverse of
            // ConvertToDecimalDegrees.
            return degrees;
        }

        #endregion
        #endregion
        #region Current Date from Week endings - Weeks Employee Weeks, MidPoints, etc

        /// <summary>
        /// Treats firstDate as the start of repeating cycles totalDays long, finds the start of the
        /// cycle that contains currentDate and returns that start plus day days. With totalDays 14,
        /// currentDate 20 days after firstDate and day 3: remainder 6, cycle start 20 - 6 = 14,
        /// result 17 days after firstDate. Only date parts are compared, but the result keeps
        /// firstDate's time of day.
        /// </summary>
        public static DateTime GetCurrentDate(DateTime firstDate, int totalDays, int day, DateTime currentDate)
        {
            TimeSpan span = currentDate.Date - firstDate.Date;
            double modulusDays = span.TotalDays % totalDays;

            // The % operator keeps the sign of the dividend, so a date before firstDate gives a
            // negative remainder; adding totalDays moves it into the range 0 to totalDays - 1.
            if (modulusDays < 0)
            {
                modulusDays += totalDays;
            }

            // Both dates are truncated to midnight, so span.Days is positive only when currentDate
            // is at least one day after firstDate; otherwise the first cycle is used and the
            // result is firstDate plus day.
            var startIndex = span.Days > 0 ? span.TotalDays - modulusDays : 0;

            return firstDate.AddDays(startIndex).AddDays(day);
        }
        #endregion

        #region Week Ending Date Routines
        /// <summary>
        /// Numbers weeks Monday to Sunday: days of the first partial week count as week 1 when that
        /// week has at least four days, and otherwise take the last week number of the year before.
        /// If 1 January is a Thursday, firstWeekDays is 4, so 1 January gives ceiling(-3/7) = 0,
        /// plus 1, week 1, and the following Monday gives 1 + 1 = 2. If 1 January is a Friday,
        /// firstWeekDays is 3, so 1 January gives 0 and the recursion supplies the answer.
        /// </summary>
        public static int GetWeekNumber(DateTime date)
        {
            bool thursdayFlag = false;

            int dayOfYear = date.DayOfYear;

            // DayOfWeek counts Sunday as 0; the checks below change Sunday to 7 so Monday is 1 and
            // Sunday is the last day of the week.
            int startWeekDay = (int)new DateTime(date.Year, 1, 1).DayOfWeek;

            int endWeekDay = (int)new DateTime(date.Year, 12, 31).DayOfWeek;

            if (startWeekDay == 0)
                startWeekDay = 7;

            if (endWeekDay == 0)
                endWeekDay = 7;

            // Number of days from 1 January through the first Sunday, always between 1 and 7.
            int firstWeekDays = 8 - startWeekDay;

            // Only a year that starts or ends on a Thursday keeps a number above 52; for any other
            // year such a number becomes 1 below.
            if (startWeekDay == 4 || endWeekDay == 4)
                thursdayFlag = true;

            // Math.Ceiling rounds negative quotients toward zero, so every day of the first
            // partial week yields 0 before the adjustment below.
            int weekOfYear = (int)Math.Ceiling((dayOfYear - firstWeekDays) / 7.0);

            if (firstWeekDays >= 4)
                weekOfYear += 1;

            if (weekOfYear > 52 && !thursdayFlag)
                weekOfYear = 1;

            // Recurses on 31 December of the year before, whose day of year is at least 365, so
            // the inner call cannot produce 0 again and the recursion stops after one step.
            if (weekOfYear == 0)
                weekOfYear = GetWeekNumber(new DateTime(date.Year - 1, 12, 31));

            return weekOfYear;
        }

        #endregion

        #region Attendance

        #region AttendancePolicy Options
        public static double WeekEndingDateStartShiftHours
        {
            get { return m_WeekEndingDateStartShiftHours; }
            set { m_WeekEndingDateStartShiftHours = value; }
        }

        public static bool DirectConnection
        {
            get { return m_directConnection; }
            set { m_directConnection = value; }
        }

        public static bool UsingProject
        {
            get { return m_ProjectClient; }
            set { m_ProjectClient = value; }
        }
        #endregion

        #endregion
        #region Global Member Variables


        #region AttendancePolicy Options

        public static bool AlwaysProrateLocations
        {
            get { return m_AlwaysProrateLocations; }
            set { m_AlwaysProrateLocations = value; }
        }
        public static bool AllowJobSessionBurden
        {
            get { return m_AllowJobSessionBurden; }
            set { m_AllowJobSessionBurden = value; }
        }
        #endregion

        public static int LoggedInEmp_Id
        {
            get
            {
                return m_LoggedInEmp_Id;
            }
            set
            {
                m_LoggedInEmp_Id = value;
            }
        }

        public static string DatabaseName
        {
            get
            {
                return m_DatabaseName;
            }
            set
            {
                m_DatabaseName = value;
            }
        }

        public static string ServerName
        {
            get
            {
                return m_ServerName;
            }
            set
            {
                m_ServerName = value;
            }
        }

        public static bool Is125Percent
        {
            get
            {
                return m_Is125Percent;
            }
            set
            {
                m_Is125Percent = value;
            }
        }

        public static bool IsSQLBase
        {
            get
            {
                return m_IsSQLBase;
            }
            set
            {
                m_IsSQLBase = value;
            }
        }

        public static bool IsProject
        {
            get
            {
                return m_IsProject;
            }
            set
            {
                m_IsProject = value;
            }
        }

        public static bool IsProjectTag
        {
            get
            {
                return m_IsProjectTag;
            }
            set
            {
                m_IsProjectTag = value;
            }
        }

        /// <summary>
        /// Get980WeekEndingDate checks this first and returns baseDate_DateTime while it is false,
        /// which is the default.
        /// </summary>
        public static bool Enable980
        {
            get
            {
                return m_Enable980;
            }
            set
            {
                m_Enable980 = value;
            }
        }

        public static string DefaultERP
        {
            get
            {
                return m_DefaultERP;
            }
            set
            {
                m_DefaultERP = value;
            }
        }
        #region combine rsv variables
        public static bool CombineRunSetupValues
        {
            get
            {
                return m_CombineRunSetupValues;
            }
            set
            {
                m_CombineRunSetupValues = value;
            }
        }
        #endregion
        #region burden Attributes
        public static bool EnableBurden
        {
            get
            {
                return m_EnableBurden;
            }
            set
            {
                m_EnableBurden = value;
            }
        }
        #endregion
        #region global posHeld visible exists
        public static bool GlobalPosHeldVisible
        {
            get
            {
                return m_GlobalPosHeldVisible;
            }
            set
            {
                m_GlobalPosHeldVisible = value;
            }
        }
        #endregion
        /// <summary>
        /// Starts empty; Get980WeekEndingDate takes its day name as a parameter rather than reading
        /// this.
        /// </summary>
        public static string WeekEndingDay
        {
            get
            {
                return m_WeekEndingDay;
            }
            set
            {
                m_WeekEndingDay = value;
            }
        }

        public static DateTime WeekEndingDate
        {
            get
            {
                return m_WeekEndingDate;
            }
            set
            {
                m_WeekEndingDate = value;
            }
        }

        /// <summary>
        /// LimitPeriodDate and LimitPeriodDays start from fixed defaults, a date and 7, and are
        /// stored and returned unchanged by these properties.
        /// </summary>
        public static DateTime LimitPeriodDate
        {
            get
            {
                return m_LimitPeriodDate;
            }
            set
            {
                m_LimitPeriodDate = value;
            }
        }

        public static int LimitPeriodDays
        {
            get
            {
                return m_LimitPeriodDays;

            }
            set
            {
                m_LimitPeriodDays = value;
            }
        }

        #endregion

        #region public Methods

        #region Date and DaysOf Week Routines



        /// <summary>
        /// Returns midnight of the most recent day, on or before date, that falls on the named
        /// first weekday. The name is upper-cased with the current culture and must be a full
        /// English day name; anything else leaves Monday, and null throws NullReferenceException.
        /// For a Wednesday and Monday the offset is 3 - 1 = 2, the Monday two days before; for a
        /// Wednesday and Friday it is -2 + 7 = 5, the Friday five days before.
        /// </summary>
        public static DateTime GetFirstDayofTheWeek(string globalOption_FirstDayOfWeek, DateTime date)
        {
            DayOfWeek firstDayOfWeek = DayOfWeek.Monday;

            switch (globalOption_FirstDayOfWeek.ToUpper())
            {
                case "MONDAY":
                    firstDayOfWeek = DayOfWeek.Monday;
                    break;
                case "TUESDAY":
                    firstDayOfWeek = DayOfWeek.Tuesday;
                    break;
                case "WEDNESDAY":
                    firstDayOfWeek = DayOfWeek.Wednesday;
                    break;
                case "THURSDAY":
                    firstDayOfWeek = DayOfWeek.Thursday;
                    break;
                case "FRIDAY":
                    firstDayOfWeek = DayOfWeek.Friday;
                    break;
                case "SATURDAY":
                    firstDayOfWeek = DayOfWeek.Saturday;
                    break;
                case "SUNDAY":
                    firstDayOfWeek = DayOfWeek.Sunday;
                    break;
            }

            // Subtracting two DayOfWeek values gives an int from -6 to 6 with Sunday as 0;
            // negative results wrap by adding 7.
            int offset = date.DayOfWeek - firstDayOfWeek;
            if (offset < 0)
                offset += 7;

            // .Date drops the time of day, so the result is always midnight.
            return date.AddDays(-1 * offset).Date;
        }

        /// <summary>
        /// Exact, case-sensitive match on English DayOfWeek names, returning the same numbers as
        /// DayOfWeek with Sunday as 0. Saturday and any unmatched text, including lowercase names
        /// and null, give 6.
        /// </summary>
        public static int GetDayOfWeek(string dayOfWeek)
        {
            int weekDay = 0;

            if (dayOfWeek == DayOfWeek.Sunday.ToString())
                weekDay = 0;
            else if (dayOfWeek == DayOfWeek.Monday.ToString())
                weekDay = 1;
            else if (dayOfWeek == DayOfWeek.Tuesday.ToString())
                weekDay = 2;
            else if (dayOfWeek == DayOfWeek.Wednesday.ToString())
                weekDay = 3;
            else if (dayOfWeek == DayOfWeek.Thursday.ToString())
                weekDay = 4;
            else if (dayOfWeek == DayOfWeek.Friday.ToString())
                weekDay = 5;
            else
                weekDay = 6;

            return weekDay;
        }

        //7-28-15 Temporary 980 function ... needs to be part of overall week ending date formatted.
        public static DateTime Get980WeekEndingDate(DateTime selectedDate, string weekEndingDay)
        {
            // While the flag is off the result is the shared base date, not a week-ending date.
            if (!Enable980)
                return baseDate_DateTime;

            DateTime dtOverallLimitPeriodBeginDate = selectedDate;
            DayOfWeek wendayOfWeek = DayOfWeek.Friday;

            // Case-insensitive through ToLower on both sides; text naming no weekday, empty text
            // included, falls to Sunday. A null weekEndingDay throws NullReferenceException here,
            // after the flag check.
            if (weekEndingDay.ToLower() == DayOfWeek.Monday.ToString().ToLower())
            {
                wendayOfWeek = DayOfWeek.Monday;
            }
            else if (weekEndingDay.ToLower() == DayOfWeek.Tuesday.ToString().ToLower())
            {
                wendayOfWeek = DayOfWeek.Tuesday;
            }
            else if (weekEndingDay.ToLower() == DayOfWeek.Wednesday.ToString().ToLower())
            {
                wendayOfWeek = DayOfWeek.Wednesday;
            }
            else if (weekEndingDay.ToLower() == DayOfWeek.Thursday.ToString().ToLower())
            {
                wendayOfWeek = DayOfWeek.Thursday;
            }
            else if (weekEndingDay.ToLower() == DayOfWeek.Friday.ToString().ToLower())
            {
                wendayOfWeek = DayOfWeek.Friday;
            }
            else if (weekEndingDay.ToLower() == DayOfWeek.Saturday.ToString().ToLower())
            {
                wendayOfWeek = DayOfWeek.Saturday;
            }
            else
            {
                wendayOfWeek = DayOfWeek.Sunday;
            }

            // Moves forward to the next weekEndingDay, or stays on selectedDate if it already is
            // that day. For a Wednesday (3) and Friday (5) it adds 2. For a Saturday (6) and
            // Friday it first computes -1, then the branch below replaces that with 7 - 1 = 6 days
            // ahead.
            if (selectedDate.DayOfWeek == wendayOfWeek)
            {
                dtOverallLimitPeriodBeginDate = selectedDate;
            }
            else
            {
                // Correct when the ending day comes later in the Sunday-first week; otherwise this
                // points into the past and is recalculated below.
                dtOverallLimitPeriodBeginDate = selectedDate.AddDays((int)wendayOfWeek - (int)selectedDate.DayOfWeek);
                if ((int)selectedDate.DayOfWeek > (int)wendayOfWeek)
                {
                    int offSet = (int)selectedDate.DayOfWeek - (int)wendayOfWeek;
                    dtOverallLimitPeriodBeginDate = selectedDate.AddDays(7 - offSet);
                }
            }

            // Drops the time part, so the result is midnight of the week-ending day.
            return dtOverallLimitPeriodBeginDate.Date;
        }

        /// <summary>
        /// Returns the Data Source value up to the first semicolon or backslash, whichever comes
        /// first, so Data Source=host\inst;... and Data Source=host;... both give host. The keyword
        /// match is case-sensitive, and the value must be followed by a semicolon: without one the
        /// Substring length is -1 and ArgumentOutOfRangeException is thrown.
        /// </summary>
        public static string GetElretixServerName(string connString)
        {
            int iIndex = connString.IndexOf("Data Source=");

            // temStr holds everything after the keyword, to the end of the string.
            string temStr = connString.Substring(iIndex + "Data Source=".Length, connString.Length - (iIndex + "Data Source=".Length));

            int intFirstColon = temStr.IndexOf(";");
            int intFirstSlash = temStr.IndexOf("\\");

            // With no backslash, the semicolon alone marks the end of the value.
            if (intFirstSlash == -1)
                intFirstSlash = intFirstColon;

            return temStr.Substring(0, intFirstColon < intFirstSlash ? intFirstColon : intFirstSlash);

        }
        #endregion

        #region Database Connectiong, Roles and Tools

        /// <summary>
        /// Changing this redirects where DatabaseConnectionString reads and writes; nothing is
        /// loaded until that property is used.
        /// </summary>
        public static string ConfigFile
        {
            get
            {
                return m_ConfigFile;
            }
            set
            {
                m_ConfigFile = value;
            }
        }

        /// <summary>
        /// The getter and setter read the config file at m_ConfigFile on every access. Each child
        /// of connectionStrings must list its name as the first attribute and the connection string
        /// as the second. Getting returns an empty string when no entry is named "Elretix". Setting
        /// rewrites that entry's connection string around the given server name and saves the file.
        /// When there is no match, it changes nothing.
        /// </summary>
        public static string DatabaseConnectionString
        {
            get
            {
                string connectionStr = string.Empty;
                XmlDocument xmlConfig = new XmlDocument();
                // A null resolver keeps Load from fetching external DTDs or entities the file
                // refers to.
                xmlConfig.XmlResolver = null;
                // Load throws if the file is missing or not well-formed XML; nothing is cached, so
                // every get reads the file again.
                xmlConfig.Load(m_ConfigFile);

                // Only direct children of the root element are checked, so connectionStrings must
                // sit directly under the root.
                foreach (XmlNode xmlCP in xmlConfig.DocumentElement)
                {
                    if (xmlCP.Name == "connectionStrings")
                    {

                        foreach (XmlNode xmlSubCP in xmlCP.ChildNodes)
                        {
                            // Comment children and entries such as clear have no name and
                            // connection string attributes, and are skipped.
                            if (xmlSubCP.Attributes != null && xmlSubCP.Attributes.Count > 1 && xmlSubCP.Attributes[0].Value == "Elretix")
                            {
                                // The first matching entry wins; a later entry with the same name
                                // is not read.
                                return xmlSubCP.Attributes[1].Value;
                            }
                        }
                    }
                }

                return connectionStr;
            }
            set
            {
                XmlDocument xmlConfig = new XmlDocument();
                xmlConfig.XmlResolver = null;
                xmlConfig.Load(m_ConfigFile);

                foreach (XmlNode xmlCP in xmlConfig.DocumentElement)
                {
                    if (xmlCP.Name == "connectionStrings")
                    {

                        foreach (XmlNode xmlSubCP in xmlCP.ChildNodes)
                        {
                            if (xmlSubCP.Attributes != null && xmlSubCP.Attributes.Count > 1 && xmlSubCP.Attributes[0].Value == "Elretix")
                            {
                                // The server name is inserted as given, without escaping, and the
                                // rest of the string is fixed text, so any other settings in the
                                // previous string are discarded.
                                xmlSubCP.Attributes[1].Value = @"Data Source=" + value + ";Initial Catalog=elretix;User Id=db_user;Password=<password>;";
                                // Save writes the whole document back to the same path; only the
                                // first matching entry has been changed when the setter returns.
                                xmlConfig.Save(m_ConfigFile);
                                xmlConfig = null;
                                return;
                            }
                        }
                    }
                }
            }
        }


        #endregion

        /// <summary>
        /// Wraps the tick count in a TimeSpan and defers to the TimeSpan overload.
        /// </summary>
        public static TimeSpan RemoveNonMillisecondValue(long ts)
        {
            return RemoveNonMillisecondValue(new TimeSpan(ts));
        }

        /// <summary>
        /// Cuts a span to whole seconds. Rebuilding from Days, Hours, Minutes, Seconds and
        /// Milliseconds drops ticks below a millisecond, and then the milliseconds are taken off.
        /// For 1.2345 s this gives 1.234 s and then 1 s. TimeSpan components carry the span's sign,
        /// so for -1.5 s the rebuilt span is -1.5 s, and adding -1 s and +500 ms gives -2 s.
        /// </summary>
        public static TimeSpan RemoveNonMillisecondValue(TimeSpan ts)
        {
            if (ts.Ticks < 0)
            {
                ts = new TimeSpan(ts.Days, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
                ts = ts.Add(new TimeSpan(0, 0, 0, -1, -ts.Milliseconds));
            }
            else
            {
                ts = new TimeSpan(ts.Days, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
                ts = ts.Add(new TimeSpan(0, 0, 0, 0, -ts.Milliseconds));
            }

            return ts;
        }

        /// <summary>
        /// Rebuilds from the calendar and clock fields, dropping milliseconds and smaller ticks.
        /// This constructor sets Kind to Unspecified, so a Utc or Local kind on dt is not carried
        /// over.
        /// </summary>
        public static DateTime RemoveMilliseconds(DateTime dt)
        {
            dt = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
            return dt;
        }

        #region Enumerations and Types
        /// <summary>
        /// Exact, case-sensitive match on g_enmSearchBy member names; unmatched text, null
        /// included, falls back to EmployeeId. The member names are distinct, so the order of the
        /// tests does not change the result.
        /// </summary>
        public static g_enmSearchBy GetSearchBy(string searchBy)
        {
            g_enmSearchBy searchByType = g_enmSearchBy.EmployeeId;

            if (searchBy == g_enmSearchBy.Branch.ToString())
                searchByType = g_enmSearchBy.Branch;
            else if (searchBy == g_enmSearchBy.BudgetaryDepartment.ToString())
                searchByType = g_enmSearchBy.BudgetaryDepartment;
            else if (searchBy == g_enmSearchBy.Custom01.ToString())
                searchByType = g_enmSearchBy.Custom01;
            else if (searchBy == g_enmSearchBy.Custom02.ToString())
                searchByType = g_enmSearchBy.Custom02;
            else if (searchBy == g_enmSearchBy.Custom03.ToString())
                searchByType = g_enmSearchBy.Custom03;
            else if (searchBy == g_enmSearchBy.Custom04.ToString())
                searchByType = g_enmSearchBy.Custom04;
            else if (searchBy == g_enmSearchBy.Custom05.ToString())
                searchByType = g_enmSearchBy.Custom05;
            else if (searchBy == g_enmSearchBy.Default.ToString())
                searchByType = g_enmSearchBy.Default;
            else if (searchBy == g_enmSearchBy.Department.ToString())
                searchByType = g_enmSearchBy.Department;
            else if (searchBy == g_enmSearchBy.DepartmentShift.ToString())
                searchByType = g_enmSearchBy.DepartmentShift;
            else if (searchBy == g_enmSearchBy.EmployeeCategory.ToString())
                searchByType = g_enmSearchBy.EmployeeCategory;
            else if (searchBy == g_enmSearchBy.EmployeeId.ToString())
                searchByType = g_enmSearchBy.EmployeeId;
            else if (searchBy == g_enmSearchBy.FamilyName.ToString())
                searchByType = g_enmSearchBy.FamilyName;
            else if (searchBy == g_enmSearchBy.FirstName.ToString())
                searchByType = g_enmSearchBy.FirstName;
            else if (searchBy == g_enmSearchBy.PayClassGroup.ToString())
                searchByType = g_enmSearchBy.PayClassGroup;
            else if (searchBy == g_enmSearchBy.Shift.ToString())
                searchByType = g_enmSearchBy.Shift;
            else if (searchBy == g_enmSearchBy.Supervisors.ToString())
                searchByType = g_enmSearchBy.Supervisors;
            else if (searchBy == g_enmSearchBy.PayrollId.ToString())
                searchByType = g_enmSearchBy.PayrollId;
            else if (searchBy == g_enmSearchBy.PrimarySupervisor.ToString())
                searchByType = g_enmSearchBy.PrimarySupervisor;

            return searchByType;
        }

        /// <summary>
        /// Same exact-name pattern for g_SearchPeriod; unmatched text, null included, gives
        /// CurrentDay.
        /// </summary>
        public static g_SearchPeriod GetSearchPeriod(string searchPeriod)
        {
            g_SearchPeriod period = g_SearchPeriod.CurrentDay;
            if (searchPeriod == g_SearchPeriod.CurrentMonth.ToString())
                period = g_SearchPeriod.CurrentMonth;
            else if (searchPeriod == g_SearchPeriod.CurrentPayPeriod.ToString())
                period = g_SearchPeriod.CurrentPayPeriod;
            else if (searchPeriod == g_SearchPeriod.CurrentWeek.ToString())
                period = g_SearchPeriod.CurrentWeek;
            else if (searchPeriod == g_SearchPeriod.CurrentYear.ToString())
                period = g_SearchPeriod.CurrentYear;
            else if (searchPeriod == g_SearchPeriod.PreviousDay.ToString())
                period = g_SearchPeriod.PreviousDay;
            else if (searchPeriod == g_SearchPeriod.PreviousMonth.ToString())
                period = g_SearchPeriod.PreviousMonth;
            else if (searchPeriod == g_SearchPeriod.PreviousPayPeriod.ToString())
                period = g_SearchPeriod.PreviousPayPeriod;
            else if (searchPeriod == g_SearchPeriod.PreviousWeek.ToString())
                period = g_SearchPeriod.PreviousWeek;
            else if (searchPeriod == g_SearchPeriod.PreviousYear.ToString())
                period = g_SearchPeriod.PreviousYear;
            else if (searchPeriod == g_SearchPeriod.WeekEndingDate.ToString())
                period = g_SearchPeriod.WeekEndingDate;
            else
                period = g_SearchPeriod.CurrentDay;

            return period;
        }

        /// <summary>
        /// Only three policy types get their own label; every other value gets the exemptions
        /// label.
        /// </summary>
        public static string GetAutoTypeNames_General(g_AttendancePolicyTypes policyType)
        {
            if (policyType == g_AttendancePolicyTypes.CHG)
                return "Charge Policies";
            else if (policyType == g_AttendancePolicyTypes.CR)
                return "Credit Policies";
            else if (policyType == g_AttendancePolicyTypes.BA)
                return "Balance Actions";
            else
                return "Exemptions";
        }

        #endregion

        #region Rounding and Value Conversions

        #region Properties

        /// <summary>
        /// GetRoundedTime reads the four RoundingMinutes backing fields directly; its direction
        /// comes from its parameter, not from these RoundingMethod properties. Setting any of them
        /// affects every later call in the process.
        /// </summary>
        public static g_enmRoundingDirection RoundingMethod_ClockIn
        {
            get { return m_RoundingMethod_ClockIn; }
            set { m_RoundingMethod_ClockIn = value; }
        }

        /// <summary>
        /// Step in minutes for clock-ins; 0 turns rounding off. RoundDateTime rounds total minutes
        /// since DateTime.MinValue, and every midnight lies a multiple of 1,440 minutes from it, so
        /// steps that divide 1,440, such as 6, 15 or 30, line up with midnight while a step of 7
        /// does not.
        /// </summary>
        public static int RoundingMinutes_ClockIn
        {
            get { return m_RoundingMinutes_ClockIn; }
            set { m_RoundingMinutes_ClockIn = value; }
        }

        public static g_enmRoundingDirection RoundingMethod_ClockOut
        {
            get { return m_RoundingMethod_ClockOut; }
            set { m_RoundingMethod_ClockOut = value; }
        }

        public static int RoundingMinutes_ClockOut
        {
            get { return m_RoundingMinutes_ClockOut; }
            set { m_RoundingMinutes_ClockOut = value; }
        }

        public static g_enmRoundingDirection RoundingMethod_JobStart
        {
            get { return m_RoundingMethod_JobStart; }
            set { m_RoundingMethod_JobStart = value; }
        }

        public static int RoundingMinutes_JobStart
        {
            get { return m_RoundingMinutes_JobStart; }
            set { m_RoundingMinutes_JobStart = value; }
        }

        public static g_enmRoundingDirection RoundingMethod_JobStop
        {
            get { return m_RoundingMethod_JobStop; }
            set { m_RoundingMethod_JobStop = value; }
        }

        public static int RoundingMinutes_JobStop
        {
            get { return m_RoundingMinutes_JobStop; }
            set { m_RoundingMinutes_JobStop = value; }
        }


        #endregion

        /// <summary>
        /// Exact-name match; anything unmatched, including null and the Yearly name itself, returns
        /// Yearly.
        /// </summary>
        public static g_enmFrequency GetFrequency(string freq)
        {
            if (freq == g_enmFrequency.Daily.ToString())
                return g_enmFrequency.Daily;
            else if (freq == g_enmFrequency.Weekly.ToString())
                return g_enmFrequency.Weekly;
            else if (freq == g_enmFrequency.BiWeekly.ToString())
                return g_enmFrequency.BiWeekly;
            else if (freq == g_enmFrequency.Monthly.ToString())
                return g_enmFrequency.Monthly;
            else if (freq == g_enmFrequency.BiMonthly.ToString())
                return g_enmFrequency.BiMonthly;
            else if (freq == g_enmFrequency.WeekEndingDate.ToString())
                return g_enmFrequency.WeekEndingDate;
            else return g_enmFrequency.Yearly;
        }

        /// <summary>
        /// Independent ifs rather than else-if, but the member names differ, so at most one
        /// matches. Unmatched text, null included, gives ToThePrevious.
        /// </summary>
        public static g_enmRoundingDirection RoundDirectionConversion(string text)
        {
            g_enmRoundingDirection rnded = g_enmRoundingDirection.ToThePrevious;

            if (text == g_enmRoundingDirection.ToTheNearest.ToString())
                rnded = g_enmRoundingDirection.ToTheNearest;
            if (text == g_enmRoundingDirection.ToTheNext.ToString())
                rnded = g_enmRoundingDirection.ToTheNext;
            if (text == g_enmRoundingDirection.ToThePrevious.ToString())
                rnded = g_enmRoundingDirection.ToThePrevious;
            return rnded;
        }


        #region Class Members.. .ie whatever can be static

        #region Round values 

        /// <summary>
        /// Rounds to the given number of places and, when that changed the value, rounds again
        /// after adding half a unit of the last place. For 0 to 10 places this gives the ceiling at
        /// that precision: with 2 places, 1.231 rounds to 1.23, which differs, so 1.236 is rounded
        /// to 1.24; 1.23 is returned as is; -1.231 gives -1.23. The added half unit keeps every
        /// value off a midpoint, so decimal.Round's banker's rounding never decides the result.
        /// </summary>
        public static decimal RoundUp(decimal originalValue, int decimalPlaces)
        {
            decimal roundedValue = decimal.Round(decimalPlaces, 20);

            switch (decimalPlaces)
            {
                case 0:
                    roundedValue = decimal.Round(originalValue, decimalPlaces);
                    if (roundedValue != originalValue)
                        roundedValue = decimal.Round(originalValue + System.Convert.ToDecimal(.5), decimalPlaces);
                    break;
                case 1:
                    roundedValue = decimal.Round(originalValue, decimalPlaces);
                    if (roundedValue != originalValue)
                        roundedValue = decimal.Round(originalValue + System.Convert.ToDecimal(.05), decimalPlaces);
                    break;
                case 2:
                    roundedValue = decimal.Round(originalValue, decimalPlaces);
                    if (roundedValue != originalValue)
                        roundedValue = decimal.Round(originalValue + System.Convert.ToDecimal(.005), decimalPlaces);
                    break;
                case 3:
                    roundedValue = decimal.Round(originalValue, decimalPlaces);
                    if (roundedValue != originalValue)
                        roundedValue = decimal.Round(originalValue + System.Convert.ToDecimal(.0005), decimalPlaces);
                    break;
                case 4:
                    roundedValue = decimal.Round(originalValue, decimalPlaces);
                    if (roundedValue != originalValue)
                        roundedValue = decimal.Round(originalValue + System.Convert.ToDecimal(.00005), decimalPlaces);
                    break;
                case 5:
                    roundedValue = decimal.Round(originalValue, decimalPlaces);
                    if (roundedValue != originalValue)
                        roundedValue = decimal.Round(originalValue + System.Convert.ToDecimal(.000005), decimalPlaces);
                    break;
                case 6:
                    roundedValue = decimal.Round(originalValue, decimalPlaces);
                    if (roundedValue != originalValue)
                        roundedValue = decimal.Round(originalValue + System.Convert.ToDecimal(.0000005), decimalPlaces);
                    break;
                case 7:
                    roundedValue = decimal.Round(originalValue, decimalPlaces);
                    if (roundedValue != originalValue)
                        roundedValue = decimal.Round(originalValue + System.Convert.ToDecimal(.00000005), decimalPlaces);
                    break;
                case 8:
                    roundedValue = decimal.Round(originalValue, decimalPlaces);
                    if (roundedValue != originalValue)
                        roundedValue = decimal.Round(originalValue + System.Convert.ToDecimal(.000000005), decimalPlaces);
                    break;
                case 9:
                    roundedValue = decimal.Round(originalValue, decimalPlaces);
                    if (roundedValue != originalValue)
                        roundedValue = decimal.Round(originalValue + System.Convert.ToDecimal(.0000000005), decimalPlaces);
                    break;
                // Covers every count outside 0 to 9; the half unit added here matches 10 places,
                // and negative counts throw ArgumentOutOfRangeException from decimal.Round.
                default:
                    roundedValue = decimal.Round(originalValue, decimalPlaces);
                    if (roundedValue != originalValue)
                        roundedValue = decimal.Round(originalValue + System.Convert.ToDecimal(.00000000005), decimalPlaces);
                    break;
            }

            return roundedValue;
        }

        /// <summary>
        /// Divides by the step, adds fairness, floors and multiplies back: fairness 0.5 rounds to
        /// the nearest step and 0 always rounds down. For 7.3 to the nearest 0.25 with fairness
        /// 0.5: 29.2 + 0.5 = 29.7, floor 29, times 0.25 = 7.25. A nearstOf of 0 throws
        /// DivideByZeroException.
        /// </summary>
        public static decimal RoundDecimal_ToTheNearestOf(decimal amountToRound, decimal nearstOf, decimal fairness)
        {
            return Math.Floor(amountToRound / nearstOf + fairness) * nearstOf;
        }

        /// <summary>
        /// Counts whole minutes since DateTime.MinValue, adds an offset chosen by direction and
        /// truncates to a multiple of minutes: nothing for ToThePrevious, minutes / 2 for
        /// ToTheNearest, a full step for ToTheNext. With a 15-minute step, 8:07 becomes 8:00 for
        /// ToTheNearest (8:07 + 7 = 8:14) and 8:15 for ToTheNext (8:22). Seconds are always
        /// dropped, and minutes of 0 throws DivideByZeroException.
        /// </summary>
        public static DateTime RoundDateTime(DateTime dt, int minutes, g_enmRoundingDirection direction)
        {

            TimeSpan ts;

            switch (direction)
            {
                case g_enmRoundingDirection.ToTheNext:
                    // A time already on a step moves a full step later here: 8:15 with a 15-minute
                    // step becomes 8:30.
                    ts = dt.Subtract(DateTime.MinValue).Add(new TimeSpan(0, minutes, 0));
                    break;
                case g_enmRoundingDirection.ToTheNearest:
                    // Integer halving: with an odd step such as 15 the cut-over falls at 7, so
                    // 8:07 still rounds down and 8:08 rounds up to 8:15.
                    ts = dt.Subtract(DateTime.MinValue).Add(new TimeSpan(0, minutes / 2, 0));
                    break;
                default:
                    ts = dt.Subtract(DateTime.MinValue);
                    break;
            }

            // Integer division then multiplication truncates the minute count to a multiple of the
            // step; the result is rebuilt from DateTime.MinValue, so its Kind is Unspecified.
            return DateTime.MinValue.Add(new TimeSpan(0, (int)ts.TotalMinutes / minutes * minutes, 0));
        }

        /// <summary>
        /// This function assumes that the date being passed in is not a valid on or reformated at a function level but in the 
        /// roundTime function. ie properly formated HH:mm "time".
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="roundingFunction"></param>
        /// <param name="roundingDirection"></param>
        /// <returns></returns>
        public static DateTime GetRoundedTime(DateTime dt, g_enmRoundingFunction roundingFunction, g_enmRoundingDirection roundingDirection)
        {
            // Rounds seconds off as well. Some people may have seconds
            // on the clock that they don't want to get calculated.
            dt = dt.AddSeconds(-dt.Second);
            // Clearing milliseconds as well makes dt a whole minute, so the equality test against
            // the rounded value below can succeed.
            dt = dt.AddMilliseconds(-dt.Millisecond);

            // Placeholder; every case of the switch assigns a value.
            DateTime rtnDate = new DateTime(0);

            switch (roundingFunction)
            {
                case g_enmRoundingFunction.ClockingIn:
                    // A step of 0 means no rounding and also keeps RoundDateTime from dividing by
                    // zero; a time on the hour is kept too, so under ToTheNext with a 15-minute
                    // step 9:00 is not moved to 9:15.
                    if (m_RoundingMinutes_ClockIn == 0 || dt.Minute == 0)
                    {
                        rtnDate = dt; // no rounding. they o specify a value of 0 or
                    }
                    else
                    {
                        rtnDate = RoundDateTime(dt, m_RoundingMinutes_ClockIn, roundingDirection);
                        // Under ToTheNext, if the result is exactly one step above dt, the
                        // clock-in keeps the original time.
                        if ((roundingDirection == g_enmRoundingDirection.ToTheNext) && (dt == rtnDate.AddMinutes(-m_RoundingMinutes_ClockIn)))
                            rtnDate = dt;
                    }
                    break;
                case g_enmRoundingFunction.ClockingOut:
                    if (m_RoundingMinutes_ClockOut == 0 || dt.Minute == 0)
                    {
                        rtnDate = dt; // no rounding. they o specify a value of 0 or
                    }
                    else
                    {
                        rtnDate = RoundDateTime(dt, m_RoundingMinutes_ClockOut, roundingDirection);
                        if ((roundingDirection == g_enmRoundingDirection.ToThePrevious) && (dt == rtnDate.AddMinutes(m_RoundingMinutes_ClockOut)))
                            rtnDate = dt;
                    }

                    break;
                case g_enmRoundingFunction.StartingJob:
                    // Unlike clock-in, no correction follows, so under ToTheNext a job start
                    // already on a step moves one full step later.
                    if (m_RoundingMinutes_JobStart == 0 || dt.Minute == 0)
                    {
                        rtnDate = dt; // no rounding. they o specify a value of 0 or
                    }
                    else
                    {
                        rtnDate = RoundDateTime(dt, m_RoundingMinutes_JobStart, roundingDirection);
                    }
                    break;
                case g_enmRoundingFunction.StoppingJob:
                    if (m_RoundingMinutes_JobStop == 0 || dt.Minute == 0)
                    {
                        rtnDate = dt; // no rounding. they o specify a value of 0 or
                    }
                    else
                    {
                        // Same handling as job start, using the job-stop step.
                        rtnDate = RoundDateTime(dt, m_RoundingMinutes_JobStop, roundingDirection);
                    }
                    break;
                default:
                    // Any other function value returns the time with only seconds and milliseconds
                    // removed.
                    rtnDate = dt;
                    break;
            }

            return rtnDate;
        }

        #endregion

        #region Convert Time into Hours

        /// <summary>
        /// Formats a tick count as H:MM:SS with unbounded hours: days are folded into hours and the
        /// sign is written once in front. 90,061 seconds (1 day, 1 h, 1 min, 1 s) gives 25:01:01,
        /// and -5,400 seconds gives -1:30:00. Hours are not padded.
        /// </summary>
        public static string ConvertTicksTo_HH_MM_SS(long ticks)
        {
            bool isNeg = ticks < 0 ? true : false;

            // Working on the absolute value makes every TimeSpan component non-negative, so the
            // sign is handled in one place at the end.
            if (isNeg)
                ticks = -ticks;

            TimeSpan ts = TimeSpan.FromTicks(ticks);

            int iHours = ts.Days * 24 + ts.Hours;
            int iMinutes = ts.Minutes;
            int iSeconds = ts.Seconds;
            string hh_mm_ss;

            if (iMinutes < 0)
                iMinutes = iMinutes * -1;

            if (iMinutes < 10)
                hh_mm_ss = iHours.ToString() + ":0" + iMinutes.ToString();
            else
                hh_mm_ss = iHours.ToString() + ":" + iMinutes.ToString();

            if (iSeconds < 0)
                iSeconds = iSeconds * -1;

            if (iSeconds < 10)
                hh_mm_ss = hh_mm_ss + ":0" + iSeconds.ToString();
            else
                hh_mm_ss = hh_mm_ss + ":" + iSeconds.ToString();

            if (isNeg)
                hh_mm_ss = "-" + hh_mm_ss;

            return hh_mm_ss;
        }

        /// <summary>
        /// Uses MaximumTimeEntryValue as the ceiling, which ordinary values never reach.
        /// </summary>
        public static string ConvertTicksTo_HH_MM(long ticks)
        {
            return ConvertTicksTo_HH_MM_Main(ticks, false, MaximumTimeEntryValue);
        }
        /// <summary>
        /// Caller-supplied ceiling; values above it are cut back to it by ProcessFormatHour.
        /// </summary>
        public static string ConvertTicksTo_HH_MM(long ticks, TimeSpan tsMaximumTime)
        {
            return ConvertTicksTo_HH_MM_Main(ticks, false, tsMaximumTime);
        }

        /// <summary>
        /// Blank-for-zero variant with the default ceiling.
        /// </summary>
        public static string ConvertTicksTo_HH_MM(long ticks, bool ReturnBlankStringIfZeroHours)
        {
            return ConvertTicksTo_HH_MM_Main(ticks, ReturnBlankStringIfZeroHours, MaximumTimeEntryValue);
        }


        public static string ConvertTicksTo_HH_MM_Main(long ticks, bool ReturnBlankStringIfZeroHours)
        {
            return ConvertTicksTo_HH_MM_Main(ticks, ReturnBlankStringIfZeroHours, MaximumTimeEntryValue);
        }

        /// <summary>
        /// Builds H:MM from the absolute tick count, puts the sign back and sends the text through
        /// FormatHour with the given maximum. With the default maximum, 2 h 5 min gives 2:05; with
        /// a 23:59 maximum, 30 hours gives 23:59.
        /// </summary>
        public static string ConvertTicksTo_HH_MM_Main(long ticks, bool ReturnBlankStringIfZeroHours, TimeSpan tsMaximumTime)
        {
            bool isNeg = ticks < 0 ? true : false;

            if (isNeg)
                ticks = -ticks;

            string hh_mm;

            TimeSpan ts = TimeSpan.FromTicks(ticks);

            int iHours = ts.Days * 24 + ts.Hours;
            int iMinutes = ts.Minutes;

            if (iMinutes < 0)
                iMinutes = iMinutes * -1;

            if (iMinutes < 10)
                hh_mm = iHours.ToString() + ":0" + iMinutes.ToString();
            else
                hh_mm = iHours.ToString() + ":" + iMinutes.ToString();

            if (isNeg)
                hh_mm = "-" + hh_mm;

            // The two-argument FormatHour applies both the total-minute clamp and the final
            // TimeSpan comparison, unlike the one-argument form.
            hh_mm = FormatHour(hh_mm, tsMaximumTime);

            // Exact text comparison, so a zero span, or a positive span under one minute that also
            // prints as 0:00, becomes blank.
            if (ReturnBlankStringIfZeroHours && hh_mm == "0:00")
                hh_mm = string.Empty;

            return hh_mm;
        }

        /// <summary>
        /// TotalMinutes / 60 gives fractional hours, for example 90 minutes gives 1.5; negative
        /// tick counts give negative hours.
        /// </summary>
        public static double ConvertTicksTo_Hours(long ticks, int decimalPlaces)
        {
            TimeSpan ts = new TimeSpan(ticks);
            double dHours = ts.TotalMinutes / 60;

            return dHours;
        }

        /// <summary>
        /// 8-20-15 This routine is deprecated...
        /// </summary>
        /// <param name="ts"></param>
        /// <returns></returns>
        ///
        public static string ConvertTimeSpanTo_HH_MM(TimeSpan ts)
        {
            // Folds days into hours; only a total of exactly 24 becomes 0, so 25 hours prints as
            // 25:00. Minutes are padded to two digits, hours are not.
            int iHours = ts.Days * 24 + ts.Hours;

            if (iHours == 24)
                iHours = 0;

            int iMinutes = ts.Minutes;
            string sHours = iHours.ToString();
            string sMinutes = iMinutes.ToString();

            if (iMinutes < 10)
                sMinutes = "0" + sMinutes;

            return sHours + ":" + sMinutes;
        }

        /// <summary>
        /// 8-20-15 This routine is deprecated.... 
        /// But should be used over the hours because it ensures a time is only
        /// computed based off of hours since the beginning of the day(midnight...)
        /// </summary>
        /// <param name="ts"></param>
        /// <returns></returns>
        public static string ConvertTimeSpanTo_HH_MM_TimeOnly(TimeSpan ts)
        {
            // Uses the Hours component alone, 0 to 23 for a positive span, so days are ignored: 1
            // day 2 h 30 min prints as 2:30.
            int iHours = ts.Hours;

            if (iHours >= 24)
                iHours = 0;

            int iMinutes = ts.Minutes;
            string sHours = iHours.ToString();
            string sMinutes = iMinutes.ToString();

            if (iMinutes < 10)
                sMinutes = "0" + sMinutes;

            return sHours + ":" + sMinutes;
        }

        /// <summary>
        /// Passes false, so the last TimeSpan-based check in ProcessFormatHour is skipped; the
        /// total-minute clamp there still uses MaximumTimeEntryValue.
        /// </summary>
        public static string FormatHour(string val)
        {
            return ProcessFormatHour(val, false, MaximumTimeEntryValue);
        }

        /// <summary>
        /// Passes true, so both the total-minute clamp and the final TimeSpan comparison use
        /// tsMaximumTime.
        /// </summary>
        public static string FormatHour(string val, TimeSpan tsMaximumTime)
        {
            return ProcessFormatHour(val, true, tsMaximumTime);
        }


        /// <summary>
        /// Normalises free-typed hours and minutes into H:MM in four stages: strip the sign and
        /// shape the text, parse hours and minutes with fallbacks, clamp values above the maximum,
        /// then cap minutes at 59 and pad. With the default maximum, 130 gives 1:30, 5 gives 0:05,
        /// 1:5 gives 1:50, 1:2:3 gives 1:23, 2:75 gives 2:59 and -0:30 keeps its sign as -0:30. A
        /// null val throws NullReferenceException.
        /// </summary>
        private static string ProcessFormatHour(string val, bool blnUseMaximumTime, TimeSpan tsMaximumTime)
        {
            int pos = -1;
            string splitter = ":";

            long hideMaxHrs_HH = 0;
            long hideMaxMins_HH = 0;
            long forceHs = 0;
            long forceMs = 0;

            long maxHrs_HH = 0;
            long maxMins_HH = 0;

            bool isNeg = false;

            // The sign is removed before shaping so the digit-count rules below see digits only;
            // it is added back before parsing.
            if (val.StartsWith("-"))
            {
                isNeg = true;
                // Replace removes every '-', not only the leading one.
                val = val.Replace("-", string.Empty);
            }



            string[] parts = val.Split(":".ToCharArray());

            if (parts.GetUpperBound(0) > 0)
            {
                pos = val.IndexOf(":");
                parts = val.Split(":".ToCharArray());
            }

            #region Modify Value based on # chars in string
            if (parts.GetUpperBound(0) > 0)
            {
                // With more than one colon, every colon is removed and one put back where the
                // first was: 1:2:3 becomes 1:23.
                if (parts.GetUpperBound(0) > 1)
                {
                    pos = val.IndexOf(splitter);
                    val = val.Replace(":", string.Empty);
                    val = val.Insert(pos, ":");
                }

                parts = val.Split(splitter.ToCharArray());

                // An empty hour part, as in :30, becomes 0.
                if (parts[0].Length == 0)
                {
                    parts[0] = "0";
                }

                // Minutes are forced to two characters: empty becomes 00, a single digit gets a
                // trailing 0 (so 1:5 means 1:50), and longer text is cut to its first two
                // characters.
                if (parts[1].Length == 0)
                {
                    parts[1] = "00";
                }
                else if (parts[1].Length == 1)
                {
                    parts[1] = parts[1] + "0";
                }
                parts[1] = parts[1].Substring(0, 2);

                val = parts[0] + ":" + parts[1];

            }
            else if (val.Length == 0)
            {
                // Without a colon the last two digits are minutes and the rest hours: empty text
                // gives 0:00, 5 gives 0:05, 45 gives 0:45, 130 gives 1:30 and 1234 gives 12:34.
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
                val = val.Substring(0, 1) + ":" + val.Substring(1, 2);
            }
            else
            {
                val = val.Substring(0, val.Length - 2) + ":" + val.Substring(val.Length - 2, 2);
            }

            #endregion

            #region addition for negative ... removed later after ensuring values that might be setup to maximum are done properly





            if (isNeg)
            {
                val = "-" + val;
            }

            parts = val.Split(":".ToCharArray());
            // Whole hours in the maximum, using 10,000,000 ticks per second: a 23:59 maximum gives
            // 23, and the total-minute figure on the next line is 1,439.
            long lHrs = maxHrs_HH = tsMaximumTime.Ticks / 10000000 / 60 / 60;
            // This is total minutes, not the minute part. For a 23:59 maximum it is 1439, so the
            // entry's hours and minutes are compared against it as total minutes.
            maxMins_HH = tsMaximumTime.Ticks / 10000000 / 60;

            try
            {
                // Convert.ToInt32 throws FormatException for non-digits or OverflowException for
                // too many digits; the catch replaces the hours with the maximum's whole hours,
                // negative if the text began with '-'.
                forceHs = Convert.ToInt32(parts[0]);
            }
            catch
            {
                forceHs = parts[0].StartsWith("-") ? (-lHrs) : lHrs;
            }
            try
            {
                forceMs = Convert.ToInt32(parts[1]);

            }
            catch
            {
                // Unparseable minutes become the maximum's total minutes, which always satisfies
                // the clamp test below, so the entry is replaced by the maximum.
                forceMs = maxMins_HH;
            }




            // only way to handle erroneous values
            if (isNeg)
            {
                // The net effect keeps forceHs as parsed; the round trip only detects hours of 0,
                // where the int has lost the sign, and writes -0 so a negative entry under one
                // hour keeps its minus.
                forceHs = -forceHs;
                if (forceHs == 0)
                {
                    parts[0] = "-0";
                }
                else
                {
                    forceHs = -forceHs;
                    parts[0] = forceHs.ToString();
                }
            }
            else
            {
                parts[0] = forceHs.ToString();
            }
            // Minutes are written unpadded here; padding happens at the end.
            parts[1] = forceMs.ToString();


            val = parts[0] + ":" + parts[1];
            #endregion

            #region Convert val to Hour:minute... without 59 on it
            //if the max value is greater than 23:59 (ticks/seconds/min/hrs)
            if (forceHs * 60 + forceMs > maxMins_HH || forceMs >= maxMins_HH)
            {
                // Replaces the entry with the maximum split into hours and minute-of-hour: a 23:59
                // maximum is 86,340 seconds, giving 23 hours and 1,439 - 1,380 = 59 minutes. The
                // test above uses the entry's total minutes, so 24:00 against 23:59 is 1,440 >
                // 1,439 and clamps.
                long maxTicks = tsMaximumTime.Ticks / 10000000;           //gets ticks

                hideMaxHrs_HH = maxTicks / 60 / 60;                       //gets hours 
                hideMaxMins_HH = (maxTicks / 60) - (hideMaxHrs_HH * 60);  //gets mins, 

                //ensure the hours are a number... that is a string
                if (hideMaxHrs_HH.ToString().Length == 0)
                {
                    parts[0] = "0";
                }
                else
                {
                    parts[0] = hideMaxHrs_HH.ToString();
                }

                // ensures the minutes are a number... a string, and is properly pad from the left with 0
                if (hideMaxMins_HH.ToString().Length == 0)
                {
                    parts[1] = "00";
                }
                else if (hideMaxMins_HH.ToString().Length == 1)
                {
                    parts[1] = "0" + hideMaxMins_HH.ToString();
                }
                else
                {
                    parts[1] = hideMaxMins_HH.ToString();
                }

                // updates the elretix internal validation field
                val = parts[0] + ":" + parts[1];
            }
            // A '-' found after the first character, which arises when minutes parsed as negative,
            // is moved to the front: 1:-5 becomes -1:5 and is padded later to -1:05.
            if (val.IndexOf("-") > 0)
            {
                val = "-" + val.Replace("-", string.Empty);
            }
            #endregion

            #region Convert back to standard time with Maximum

            // obtain time formatted as hour * minute
            parts = val.Split(":".ToCharArray());

            //Convert time to time span object
            if (Convert.ToInt32(parts[1]) > 59)
            {
                // Minutes above 59 are capped rather than carried into hours, so 2:75 becomes
                // 2:59.
                parts[1] = "59";
            }
            if (blnUseMaximumTime)
            {
                // Only FormatHour(string, TimeSpan) reaches this; the text is turned back into a
                // TimeSpan to compare with the maximum.
                TimeSpan maxVal = new TimeSpan(Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), 0);
                if (tsMaximumTime.Ticks >= 0)
                {
                    if (maxVal > tsMaximumTime)
                    {
                        // Whole hours come from truncating TotalHours and minutes from the Minutes
                        // component, padded to two digits: a 7:30 maximum gives 7 and 30.
                        parts[0] = decimal.Truncate(Convert.ToDecimal(tsMaximumTime.TotalHours)).ToString();
                        parts[1] = Convert.ToInt32(tsMaximumTime.Minutes).ToString();

                        if (parts[1].Length == 0)
                        {
                            parts[1] = "00";
                        }
                        else if (parts[1].Length == 1)
                        {
                            parts[1] = "0" + parts[1];
                        }
                    }
                }
                else
                {
                    // With a negative maximum the comparison is reversed: an entry that lies below
                    // it is replaced by values taken from the maximum.
                    if (tsMaximumTime > maxVal)
                    {
                        parts[0] = tsMaximumTime.TotalHours.ToString();
                        parts[1] = tsMaximumTime.Minutes.ToString();

                        if (parts[1].Length == 0)
                        {
                            parts[1] = "00";
                        }
                        else if (parts[1].Length == 1)
                        {
                            parts[1] = "0" + parts[1];
                        }
                    }
                }
            }

            // Final padding: an empty minute part becomes 00 and a single digit gets a leading 0.
            if (parts[1].Length == 0)
            {
                parts[1] = "00";
            }
            if (parts[1].Length == 1)
            {
                parts[1] = "0" + parts[1];
            }

            // updates the elretix internal validation field
            val = parts[0] + ":" + parts[1];

            return val;
            #endregion
        }

        /// <summary>
        /// Convert a Tick Count into days/hours/minutes
        /// where:
        /// days = Hours / hoursPerDay
        /// hours = [Hours % hoursPerDay]
        /// minutes = the minutes in the passed in time
        /// </summary>
        /// <param name="ticks">The tick count to convert in days/hours/minutes</param>
        /// <param name="hoursPerDay"></param>
        /// <returns></returns>
        public static string ConvertToDays(long ticks, decimal hoursPerDay)
        {
            // Scratch strings receive the separated parts, which this overload discards.
            string days = string.Empty, hours = string.Empty, minutes = string.Empty;

            return ConvertToDays(ticks, hoursPerDay, ref days, ref hours, ref minutes);
        }

        /// <summary>
        /// Convert a Tick Count into days/hours/minutes ex ( 0d.7h.15m )
        /// where:
        /// days = Hours / hoursPerDay
        /// hours = [Hours % hoursPerDay]
        /// minutes = the minutes in the passed in time
        /// </summary>
        /// <param name="ticks">The tick count to convert in days/hours/minutes</param>
        /// <param name="hoursPerDay"></param>
        /// <returns></returns>
        public static string ConvertToDays(long ticks, decimal hoursPerDay, ref string days, ref string hours, ref string minutes)
        {
            // Days are whole multiples of hoursPerDay in TotalHours, hours the floored remainder,
            // and minutes the span's own minute component. For 7 h 15 min with 8 hours per day
            // this gives 0d.7h.15m; for 20 h it gives 2d.4h.00m.
            TimeSpan ts = new TimeSpan(ticks);

            days = ((int)Math.Floor(ts.TotalHours / Convert.ToDouble(hoursPerDay))).ToString();
            hours = ((int)Math.Floor(ts.TotalHours % Convert.ToDouble(hoursPerDay))).ToString();
            // Math.Abs drops the sign from the minutes of a negative span.
            minutes = ts.Minutes == 0 ? "00" : Math.Abs(ts.Minutes).ToString("00");

            return days + "d." + hours + "h." + minutes + "m";
        }

        /// <summary>
        /// 6-17-15 Version of ConvertToDays that allows for double hoursPerDay
        /// </summary>
        /// <param name="ticks"></param>
        /// <param name="hoursPerDay"></param>
        /// <param name="days"></param>
        /// <param name="hours"></param>
        /// <param name="minutes"></param>
        /// <returns></returns>
        public static string ConvertToDays(long ticks, double hoursPerDay, ref string days, ref string hours, ref string minutes)
        {
            // A zero hoursPerDay is treated as 8, which keeps the division and remainder below
            // finite.
            if (hoursPerDay == 0)
                hoursPerDay = 8;

            TimeSpan ts = new TimeSpan(ticks);

            // Negative input is made positive, so the text carries no sign.
            if (ticks < 0)
            {
                ticks = ticks * -1;
                ts = new TimeSpan(ticks);
            }

            int tempDays = Convert.ToInt32(Math.Floor(ts.TotalHours / hoursPerDay));
            int tempHours = Convert.ToInt32(Math.Floor(ts.TotalHours % hoursPerDay));
            // Minutes come from the remainder rather than the clock component, after rounding it
            // to hundredths of an hour. With 7.5 hours per day and 8 h: 1 day, remainder 0.5, 0
            // hours, 30 minutes, 1d.0h.30m. With 8 hours per day and 7 h 20 min: remainder 7.333
            // rounds to 7.33, (7.33 - 7) * 60 = 19.8, which Convert.ToInt32 rounds to 20.
            int tempMinutes = Convert.ToInt32((Math.Round(ts.TotalHours % hoursPerDay, 2) - tempHours) * 60);

            days = tempDays.ToString();
            hours = tempHours.ToString();
            minutes = tempMinutes.ToString("00");

            return days + "d." + hours + "h." + minutes + "m";
        }

        #endregion

             #region Clients
        /// <summary>
        /// Turns an enum member name into the enum and reuses the enum overload, so labels are
        /// defined once. The match is exact and case-sensitive; text that matches no branch keeps
        /// the None label set first.
        /// </summary>
        public static string GetPayrollProviderName(string provider)
        {
            string sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.None);
            if (provider == g_enmPayrollFileFormat.ACCPAC_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ACCPAC_001);
            else if (provider == g_enmPayrollFileFormat.ADP_PatAtWork_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ADP_PatAtWork_001);
            else if (provider == g_enmPayrollFileFormat.ADP_PaySpecialist_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ADP_PaySpecialist_001);
            else if (provider == g_enmPayrollFileFormat.ADP_PayXpert_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ADP_PayXpert_001);
            else if (provider == g_enmPayrollFileFormat.ADP_PCforPayroll_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ADP_PCforPayroll_001);
            else if (provider == g_enmPayrollFileFormat.ADP_PC_Payroll_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ADP_PC_Payroll_001);
            else if (provider == g_enmPayrollFileFormat.ADP_Team_Pay_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ADP_Team_Pay_001);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ADP_WorkforceNow_001);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_002.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ADP_WorkforceNow_002);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_003.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ADP_WorkforceNow_003);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_004.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ADP_WorkforceNow_004);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_005.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ADP_WorkforceNow_005);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_006.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ADP_WorkforceNow_006);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_007.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ADP_WorkforceNow_007);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_008.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ADP_WorkforceNow_008);
            else if (provider == g_enmPayrollFileFormat.Ceridian_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Ceridian_001);
            else if (provider == g_enmPayrollFileFormat.Ceridian_DayForce_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Ceridian_DayForce_001);
            else if (provider == g_enmPayrollFileFormat.Ceridian_Insync_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Ceridian_Insync_001);
            else if (provider == g_enmPayrollFileFormat.Custom_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Custom_001);
            else if (provider == g_enmPayrollFileFormat.Custom_CTI_002.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Custom_CTI_002);
            else if (provider == g_enmPayrollFileFormat.Custom_CTI_002_980.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Custom_CTI_002_980);
            else if (provider == g_enmPayrollFileFormat.ClientAccountingSuitePremier.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.ClientAccountingSuitePremier);
            else if (provider == g_enmPayrollFileFormat.Execupay_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Execupay_001);
            else if (provider == g_enmPayrollFileFormat.Fidelity_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Fidelity_001);
            else if (provider == g_enmPayrollFileFormat.Ceridian_TruncatedPRISIM_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Ceridian_TruncatedPRISIM_001);
            else if (provider == g_enmPayrollFileFormat.Generic_Decimal_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Generic_Decimal_001);
            else if (provider == g_enmPayrollFileFormat.Generic_Decimal_002.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Generic_Decimal_002);
            else if (provider == g_enmPayrollFileFormat.Generic_Time_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Generic_Time_001);
            else if (provider == g_enmPayrollFileFormat.None.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.None);
            else if (provider == g_enmPayrollFileFormat.Paychex_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Paychex_001);
            else if (provider == g_enmPayrollFileFormat.Paycom_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Paycom_001);
            else if (provider == g_enmPayrollFileFormat.Payworks_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Payworks_001);
            else if (provider == g_enmPayrollFileFormat.Payworks_002.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Payworks_002);
            else if (provider == g_enmPayrollFileFormat.Proliant.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Proliant);
            else if (provider == g_enmPayrollFileFormat.Visual_Payroll_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Visual_Payroll_001);
            else if (provider == g_enmPayrollFileFormat.Visual_Payroll_002.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Visual_Payroll_002);
            else if (provider == g_enmPayrollFileFormat.Visual_Payroll_003.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Visual_Payroll_003);
            else if (provider == g_enmPayrollFileFormat.Visual_Payroll_004.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Visual_Payroll_004);
            else if (provider == g_enmPayrollFileFormat.Visual_Payroll_005.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Visual_Payroll_005);
            else if (provider == g_enmPayrollFileFormat.Visual_Payroll_006.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Visual_Payroll_006);
            else if (provider == g_enmPayrollFileFormat.Microsoft_Dynamics_Canadian_Payroll_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Microsoft_Dynamics_Canadian_Payroll_001);
            else if (provider == g_enmPayrollFileFormat.SAP_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.SAP_001);
            else if (provider == g_enmPayrollFileFormat.SAP_002.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.SAP_002);
            else if (provider == g_enmPayrollFileFormat.Jonas.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Jonas);
            else if (provider == g_enmPayrollFileFormat.Can_Pay.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Can_Pay);
            else if (provider == g_enmPayrollFileFormat.Can_Pay_002.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Can_Pay_002);
            else if (provider == g_enmPayrollFileFormat.Paycor_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Paycor_001);
            else if (provider == g_enmPayrollFileFormat.Paycor_002.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Paycor_002);
            else if (provider == g_enmPayrollFileFormat.Generic_Custom_001.ToString())
                sTextValue = GetPayrollProviderName(g_enmPayrollFileFormat.Generic_Custom_001);

            return sTextValue;
        }

        /// <summary>
        /// Label for each payroll file format; any value without a case returns None.
        /// </summary>
        public static string GetPayrollProviderName(g_enmPayrollFileFormat provider)
        {
            string providerName = "None";

            switch (provider)
            {
                case g_enmPayrollFileFormat.ACCPAC_001:
                    providerName = "ACCPAC Provider License";
                    break;
                case g_enmPayrollFileFormat.ADP_PatAtWork_001:
                    providerName = "ADP Pay At Work";
                    break;
                case g_enmPayrollFileFormat.ADP_PaySpecialist_001:
                    providerName = "ADP Pay Specialist";
                    break;
                case g_enmPayrollFileFormat.ADP_PayXpert_001:
                    providerName = "ADP Pay eXpert";
                    break;
                case g_enmPayrollFileFormat.ADP_PCforPayroll_001:
                    providerName = "ADP PC for Payroll";
                    break;
                case g_enmPayrollFileFormat.ADP_PC_Payroll_001:
                    providerName = "ADP PC/Payroll";
                    break;
                case g_enmPayrollFileFormat.ADP_Team_Pay_001:
                    providerName = "ADP Team Pay";
                    break;
                case g_enmPayrollFileFormat.ADP_WorkforceNow_001:
                    providerName = "ADP Workforce Now";
                    break;
                case g_enmPayrollFileFormat.ADP_WorkforceNow_002:
                    providerName = "ADP Workforce Now #2";
                    break;
                case g_enmPayrollFileFormat.ADP_WorkforceNow_003:
                    providerName = "ADP Workforce Now #3";
                    break;
                case g_enmPayrollFileFormat.ADP_WorkforceNow_004:
                    providerName = "ADP Workforce Now #4";
                    break;
                case g_enmPayrollFileFormat.ADP_WorkforceNow_005:
                    providerName = "ADP Workforce Now #5";
                    break;
                case g_enmPayrollFileFormat.ADP_WorkforceNow_006:
                    providerName = "ADP Workforce Now #6";
                    break;
                case g_enmPayrollFileFormat.ADP_WorkforceNow_007:
                    providerName = "ADP Workforce Now #7";
                    break;
                case g_enmPayrollFileFormat.ADP_WorkforceNow_008:
                    providerName = "ADP Workforce Now #8";
                    break;
                case g_enmPayrollFileFormat.Ceridian_001:
                    providerName = "Ceridian";
                    break;
                case g_enmPayrollFileFormat.Ceridian_DayForce_001:
                    providerName = "Ceridian Day Force";
                    break;
                case g_enmPayrollFileFormat.Ceridian_Insync_001:
                    providerName = "Ceridian Insync";
                    break;
                case g_enmPayrollFileFormat.Ceridian_TruncatedPRISIM_001:
                    providerName = "Ceridian Truncated PRISIM";
                    break;
                case g_enmPayrollFileFormat.Custom_001:
                    providerName = "Custom: Contoso";
                    break;
                case g_enmPayrollFileFormat.Custom_CTI_002:
                    providerName = "Custom: Fabrikam";
                    break;
                case g_enmPayrollFileFormat.Custom_CTI_002_980:
                    providerName = "Custom: Fabrikam 980";
                    break;
                case g_enmPayrollFileFormat.ClientAccountingSuitePremier:
                    providerName = "Client Accounting Suite Premier";
                    break;
                case g_enmPayrollFileFormat.Execupay_001:
                    providerName = "Execupay";
                    break;
                case g_enmPayrollFileFormat.Fidelity_001:
                    providerName = "Fidelity";
                    break;
                case g_enmPayrollFileFormat.Generic_Time_001:
                    providerName = "Generic (Hours)";
                    break;
                case g_enmPayrollFileFormat.Generic_Decimal_001:
                    providerName = "Generic (Decimal)";
                    break;
                case g_enmPayrollFileFormat.Generic_Decimal_002:
                    providerName = "Generic (Decimal) #2";
                    break;
                case g_enmPayrollFileFormat.Paychex_001:
                    providerName = "Paychex";
                    break;
                case g_enmPayrollFileFormat.Paycom_001:
                    providerName = "Paycom";
                    break;
                case g_enmPayrollFileFormat.Payworks_001:
                    providerName = "Payworks";
                    break;
                case g_enmPayrollFileFormat.Payworks_002:
                    providerName = "Payworks 002";
                    break;
                case g_enmPayrollFileFormat.Proliant:
                    providerName = "Proliant - Ready Pay Online";
                    break;
                case g_enmPayrollFileFormat.Visual_Payroll_001:
                    providerName = "Visual Payroll 001";
                    break;
                case g_enmPayrollFileFormat.Visual_Payroll_002:
                    providerName = "Visual Payroll 002";
                    break;
                case g_enmPayrollFileFormat.Visual_Payroll_003:
                    providerName = "Visual Payroll 003";
                    break;
                case g_enmPayrollFileFormat.Visual_Payroll_004:
                    providerName = "Visual Payroll 004";
                    break;
                case g_enmPayrollFileFormat.Visual_Payroll_005:
                    providerName = "Visual Payroll 005";
                    break;
                case g_enmPayrollFileFormat.Visual_Payroll_006:
                    providerName = "Visual Payroll 006";
                    break;
                case g_enmPayrollFileFormat.Microsoft_Dynamics_Canadian_Payroll_001:
                    providerName = "Microsoft Dynamics Canadian Payroll";
                    break;
                case g_enmPayrollFileFormat.SAP_001:
                    providerName = "SAP";
                    break;
                case g_enmPayrollFileFormat.SAP_002:
                    providerName = "SAP 002";
                    break;
                case g_enmPayrollFileFormat.Nebs_PayWeb:
                    providerName = "Nebs PayWeb";
                    break;
                case g_enmPayrollFileFormat.Jonas:
                    providerName = "Jonas";
                    break;
                case g_enmPayrollFileFormat.Can_Pay:
                    providerName = "Can Pay";
                    break;
                case g_enmPayrollFileFormat.Can_Pay_002:
                    providerName = "Can Pay 002";
                    break;
                case g_enmPayrollFileFormat.Paycor_001:
                    providerName = "Paycor";
                    break;
                case g_enmPayrollFileFormat.Paycor_002:
                    providerName = "Paycor 002";
                    break;
                case g_enmPayrollFileFormat.Generic_Custom_001:
                    providerName = "Generic (Custom) 001";
                    break;

            }

            return providerName;
        }

        /// <summary>
        /// Same name-to-enum lookup for extensions; unmatched text keeps the None result, which is
        /// an empty string.
        /// </summary>
        public static string GetPayrollProviderFileExtenstion(string provider)
        {
            string extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.None);
            if (provider == g_enmPayrollFileFormat.ACCPAC_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ACCPAC_001);
            else if (provider == g_enmPayrollFileFormat.ADP_PatAtWork_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ADP_PatAtWork_001);
            else if (provider == g_enmPayrollFileFormat.ADP_PaySpecialist_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ADP_PaySpecialist_001);
            else if (provider == g_enmPayrollFileFormat.ADP_PayXpert_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ADP_PayXpert_001);
            else if (provider == g_enmPayrollFileFormat.ADP_PCforPayroll_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ADP_PCforPayroll_001);
            else if (provider == g_enmPayrollFileFormat.ADP_PC_Payroll_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ADP_PC_Payroll_001);
            else if (provider == g_enmPayrollFileFormat.ADP_Team_Pay_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ADP_Team_Pay_001);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ADP_WorkforceNow_001);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_002.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ADP_WorkforceNow_002);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_003.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ADP_WorkforceNow_003);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_004.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ADP_WorkforceNow_004);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_005.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ADP_WorkforceNow_005);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_006.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ADP_WorkforceNow_006);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_007.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ADP_WorkforceNow_007);
            else if (provider == g_enmPayrollFileFormat.ADP_WorkforceNow_008.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ADP_WorkforceNow_008);
            else if (provider == g_enmPayrollFileFormat.Ceridian_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Ceridian_001);
            else if (provider == g_enmPayrollFileFormat.Ceridian_DayForce_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Ceridian_DayForce_001);
            else if (provider == g_enmPayrollFileFormat.Ceridian_Insync_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Ceridian_Insync_001);
            else if (provider == g_enmPayrollFileFormat.Custom_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Custom_001);
            else if (provider == g_enmPayrollFileFormat.Custom_CTI_002.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Custom_CTI_002);
            else if (provider == g_enmPayrollFileFormat.Custom_CTI_002_980.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Custom_CTI_002_980);
            else if (provider == g_enmPayrollFileFormat.ClientAccountingSuitePremier.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.ClientAccountingSuitePremier);
            else if (provider == g_enmPayrollFileFormat.Execupay_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Execupay_001);
            else if (provider == g_enmPayrollFileFormat.Fidelity_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Fidelity_001);
            else if (provider == g_enmPayrollFileFormat.Ceridian_TruncatedPRISIM_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Ceridian_TruncatedPRISIM_001);
            else if (provider == g_enmPayrollFileFormat.Generic_Decimal_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Generic_Decimal_001);
            else if (provider == g_enmPayrollFileFormat.Generic_Decimal_002.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Generic_Decimal_002);
            else if (provider == g_enmPayrollFileFormat.Generic_Time_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Generic_Time_001);
            else if (provider == g_enmPayrollFileFormat.None.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.None);
            else if (provider == g_enmPayrollFileFormat.Paychex_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Paychex_001);
            else if (provider == g_enmPayrollFileFormat.Paycom_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Paycom_001);
            else if (provider == g_enmPayrollFileFormat.Payworks_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Payworks_001);
            else if (provider == g_enmPayrollFileFormat.Payworks_002.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Payworks_002);
            else if (provider == g_enmPayrollFileFormat.Proliant.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Proliant);
            else if (provider == g_enmPayrollFileFormat.Visual_Payroll_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Visual_Payroll_001);
            else if (provider == g_enmPayrollFileFormat.Visual_Payroll_002.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Visual_Payroll_002);
            else if (provider == g_enmPayrollFileFormat.Visual_Payroll_003.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Visual_Payroll_003);
            else if (provider == g_enmPayrollFileFormat.Visual_Payroll_004.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Visual_Payroll_004);
            else if (provider == g_enmPayrollFileFormat.Visual_Payroll_005.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Visual_Payroll_005);
            else if (provider == g_enmPayrollFileFormat.Visual_Payroll_006.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Visual_Payroll_006);
            else if (provider == g_enmPayrollFileFormat.Microsoft_Dynamics_Canadian_Payroll_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Microsoft_Dynamics_Canadian_Payroll_001);
            else if (provider == g_enmPayrollFileFormat.SAP_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.SAP_001);
            else if (provider == g_enmPayrollFileFormat.SAP_002.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.SAP_002);
            else if (provider == g_enmPayrollFileFormat.Nebs_PayWeb.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Nebs_PayWeb);
            else if (provider == g_enmPayrollFileFormat.Jonas.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Jonas);
            else if (provider == g_enmPayrollFileFormat.Can_Pay.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Can_Pay);
            else if (provider == g_enmPayrollFileFormat.Can_Pay_002.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Can_Pay_002);
            else if (provider == g_enmPayrollFileFormat.Paycor_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Paycor_001);
            else if (provider == g_enmPayrollFileFormat.Paycor_002.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Paycor_002);
            else if (provider == g_enmPayrollFileFormat.Generic_Custom_001.ToString())
                extention = GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat.Generic_Custom_001);
                   
            return extention;
        }

        /// <summary>
        /// Returns the extension without a leading dot, grouped by format into csv, imp, txt or
        /// im1. None and any value not listed return an empty string.
        /// </summary>
        public static string GetPayrollProviderFileExtenstion(g_enmPayrollFileFormat provider)
        {
            string fileExtension = string.Empty;
            switch (provider)
            {
                case g_enmPayrollFileFormat.ACCPAC_001:
                case g_enmPayrollFileFormat.ADP_PaySpecialist_001:
                case g_enmPayrollFileFormat.ADP_PatAtWork_001:
                case g_enmPayrollFileFormat.ADP_PCforPayroll_001:
                case g_enmPayrollFileFormat.ClientAccountingSuitePremier:
                case g_enmPayrollFileFormat.Generic_Time_001:
                case g_enmPayrollFileFormat.Generic_Decimal_001:
                case g_enmPayrollFileFormat.Generic_Decimal_002:
                case g_enmPayrollFileFormat.ADP_PC_Payroll_001:
                case g_enmPayrollFileFormat.ADP_PayXpert_001:
                case g_enmPayrollFileFormat.SAP_001:
                case g_enmPayrollFileFormat.SAP_002:
                case g_enmPayrollFileFormat.ADP_WorkforceNow_001:
                case g_enmPayrollFileFormat.ADP_WorkforceNow_002:
                case g_enmPayrollFileFormat.ADP_WorkforceNow_003:
                case g_enmPayrollFileFormat.ADP_WorkforceNow_004:
                case g_enmPayrollFileFormat.ADP_WorkforceNow_005:
                case g_enmPayrollFileFormat.ADP_WorkforceNow_006:
                case g_enmPayrollFileFormat.ADP_WorkforceNow_007:
                case g_enmPayrollFileFormat.ADP_WorkforceNow_008:
                case g_enmPayrollFileFormat.Execupay_001:
                case g_enmPayrollFileFormat.Fidelity_001:
                case g_enmPayrollFileFormat.Paycom_001:
                case g_enmPayrollFileFormat.Paycor_001:
                case g_enmPayrollFileFormat.Paycor_002:
                case g_enmPayrollFileFormat.Payworks_001:
                case g_enmPayrollFileFormat.Payworks_002:
                case g_enmPayrollFileFormat.Proliant:
                case g_enmPayrollFileFormat.ADP_Team_Pay_001:
                case g_enmPayrollFileFormat.Can_Pay:
                case g_enmPayrollFileFormat.Can_Pay_002:
                case g_enmPayrollFileFormat.Generic_Custom_001:
                    fileExtension = "csv";
                    break;
                case g_enmPayrollFileFormat.Ceridian_Insync_001:
                case g_enmPayrollFileFormat.Ceridian_TruncatedPRISIM_001:
                    fileExtension = "imp";
                    break;
                case g_enmPayrollFileFormat.Ceridian_001:
                case g_enmPayrollFileFormat.Ceridian_DayForce_001:
                case g_enmPayrollFileFormat.Paychex_001:
                case g_enmPayrollFileFormat.Microsoft_Dynamics_Canadian_Payroll_001:
                case g_enmPayrollFileFormat.Custom_001:
                case g_enmPayrollFileFormat.Custom_CTI_002:
                case g_enmPayrollFileFormat.Custom_CTI_002_980:
                case g_enmPayrollFileFormat.Nebs_PayWeb:
                case g_enmPayrollFileFormat.Jonas:
                    fileExtension = "txt";
                    break;
                case g_enmPayrollFileFormat.Visual_Payroll_001:
                case g_enmPayrollFileFormat.Visual_Payroll_002:
                case g_enmPayrollFileFormat.Visual_Payroll_003:
                case g_enmPayrollFileFormat.Visual_Payroll_004:
                case g_enmPayrollFileFormat.Visual_Payroll_005:
                case g_enmPayrollFileFormat.Visual_Payroll_006:
                    fileExtension = "im1";
                    break;
            }

            return fileExtension;
        }

        #endregion
                #endregion
        #endregion
        #endregion
        #region Class Methods... static methods

        /// <summary>
        /// Determines whether the specified exception number is a result of a DB connection failure.
        /// </summary>
        /// <param name="exceptionNumber">The exception number.</param>
        /// <returns>
        ///   <c>true</c> if the specified exception number is DB connection failure; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDBConnectionFailure(int exceptionNumber)
        {
            // Returns true only for the three ErrorCodes values listed; the initial true is
            // overwritten on every path. As switch case labels, these ErrorCodes members must be
            // compile-time constants with distinct values.
            bool _DBConnectionLost = true;

            switch (exceptionNumber)
            {
                // SQL Database Connection exceptions
                case ErrorCodes.NetworkRelatedError: _DBConnectionLost = true; break;
                case ErrorCodes.TransportLevelErrorOccurred: _DBConnectionLost = true; break;
                case ErrorCodes.ConnectionError: _DBConnectionLost = true; break;
                default: _DBConnectionLost = false; break;
            }

            return _DBConnectionLost;
        }
        #endregion
    }

}
