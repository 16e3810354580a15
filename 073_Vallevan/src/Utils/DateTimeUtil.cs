using System;
using System.Globalization;

namespace Vallevan.Utils
{
    /// <summary>
    /// Utility methods to manage dates, slightly modified from Visual FoxPro version
    /// </summary>
    public class DateTimeUtil
    {
        /// <summary>
        /// The escaped colons are literal, so the time separator does not depend on the culture.
        /// </summary>
        private static string dateTimeFormat = "yyyy-MM-dd HH\\:mm\\:ss";
        private static string dateFormat = "yyyy-MM-dd";
        /// <summary>
        /// Parse failures return this value instead of throwing.
        /// </summary>
        private static DateTime dateTimeMinValue = Data.SqlServerHandler.EmptyDateTime;

        public DateTimeUtil()
        {           
        }

        public static DateTime DateTimeMinValue
        {
            get { return DateTimeUtil.dateTimeMinValue; }
        }

        /// <summary>
        /// Build a DateTime object from its part values
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <returns></returns>
        public static DateTime YMDToD(int year, int month, int day)
        {
            return new DateTime(year, month, day);
        }

        /// <summary>
        /// Build a DateTime object from its part values
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        public static DateTime YMDHMSToT(int year, int month, int day, int hour, int minute, int second)
        {
            return new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// Converts a string to DateTime
        /// </summary>
        /// <param name="strDate"></param>
        /// <param name="picFmt"></param>
        /// <returns></returns>
        public static DateTime CToT(string strDate, int picFmt)
        {
            try
            {
                // Only the exact pattern parses. Any other input, including null, ends in the
                // catch.
                return DateTime.ParseExact(strDate, dateTimeFormat, CultureInfo.CurrentCulture);
            }
            catch
            {
                // Callers cannot tell invalid text from a stored minimum value.
                return DateTimeMinValue;
            }
        }

        /// <summary>
        /// Converts a string to a Date DateTime
        /// </summary>
        /// <param name="strDate"></param>
        /// <param name="picFmt"></param>
        public static DateTime CToD(string strDate, int picFmt)
        {
            try
            {
                // Text that includes a time part does not match and returns DateTimeMinValue.
                return DateTime.ParseExact(strDate, dateFormat, CultureInfo.CurrentCulture);
            }
            catch
            {
                return DateTimeMinValue;
            }
        }
        /// <summary>
        /// Converts a Date DateTime to a string
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="picFmt"></param>
        /// <returns></returns>
        public static string DToC(DateTime dt, int picFmt)
        {
            try
            {
                return dt.ToString(dateFormat);
            }
            catch
            {
                return DateTimeMinValue.ToString(dateFormat);
            }
        }

        /// <summary>
        /// Converts a DateTime to a string
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="lenDate"></param>
        /// <param name="lenTime"></param>
        /// <param name="ampmFmt"></param>
        /// <param name="dateFmt"></param>
        /// <returns></returns>
        public static string TToC(DateTime dt, int lenDate, int lenTime, int ampmFmt, int dateFmt)
        {
            try
            {
                return dt.ToString(dateTimeFormat);
            }
            catch
            {
                return DateTimeMinValue.ToString(dateTimeFormat);
            }
        }

        /// <summary>
        /// Returns the seconds between two dates
        /// </summary>
        /// <param name="dtMinu"></param>
        /// <param name="dtSust"></param>
        /// <returns></returns>
        public static int TDiff(DateTime dtMinu, DateTime dtSust)
        {
            // The cast truncates toward zero: 90.9 seconds gives 90 and -90.9 gives -90. Only
            // spans under 2^31 seconds, about 68 years, fit in an int.
            return (int)dtMinu.Subtract(dtSust).TotalSeconds;
        }

        /// <summary>
        /// Returns the days between two dates
        /// </summary>
        /// <param name="dtMinu"></param>
        /// <param name="dtSust"></param>
        /// <returns></returns>
        public static int DDiff(DateTime dtMinu, DateTime dtSust)
        {
            // Only whole days count: 1 day 23 hours gives 1. The result is negative when dtMinu is
            // earlier.
            return dtMinu.Subtract(dtSust).Days;
        }

        /// <summary>
        /// Returns a new date as a sum of another plus some seconds
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="seconds"></param>
        /// <returns></returns>
        public static DateTime TAdd(DateTime dt, int seconds)
        {
            return dt.AddSeconds(seconds);
        }
        
        /// <summary>
        /// Returns a new date as a sum of another plus some days
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="days"></param>
        /// <returns></returns>
        public static DateTime DAdd(DateTime dt, int days)
        {
            return dt.AddDays(days);
        }

        /// <summary>
        /// Compares two objects as if there are DataTime objects
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool ObjectDateTimeEquals(object a, object b)
        {
            // Ticks below one second are ignored, so 10:00:00.400 equals 10:00:00.900. a must not
            // be null, and non-DateTime values throw on the cast.
            return ResetMillisecondsObject(a).Equals(ResetMillisecondsObject(b));
        }

        /// <summary>
        /// Compares two objects as if there are Date objects
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool ObjectDateEquals(object a, object b)
        {
            // Any two times on the same day compare equal.
            return ResetTimeObject(a).Equals(ResetTimeObject(b));
        }

        /// <summary>
        /// Resets an object of type DateTime with milliseconds = 0
        /// We need to use object to return nulls
        /// </summary>
        /// <param name="dtObject">Date to reset, an object with type DateTime, will be cast internally</param>
        /// <returns>Date with the new milliseconds value (0)</returns>
        public static object ResetMillisecondsObject(object dtObject)
        {
            // null and DBNull pass through unchanged. Any other non-DateTime object throws
            // InvalidCastException on the cast.
            if (dtObject == null || dtObject == Convert.DBNull)
            {
                return dtObject;
            }

            DateTime dt = (DateTime)dtObject;
            // Drops everything below one second and resets Kind to Unspecified.
            return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        }

        /// <summary>
        /// Resets an object of type DateTime with time = 0
        /// We need to use object to return nulls
        /// </summary>
        /// <param name="dtObject">Date to reset, an object with type DateTime, will be cast internally</param>
        /// <returns>Date with the new time value (0)</returns>
        public static object ResetTimeObject(object dtObject)
        {
            if (dtObject == null || dtObject == Convert.DBNull)
            {
                return dtObject;
            }

            DateTime dt = (DateTime)dtObject;
            return new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
        }

        /// <summary>
        /// Resets an object of type DateTime with date = 0
        /// We need to use object to return nulls
        /// </summary>
        /// <param name="dtObject">Date to reset, an object with type DateTime, will be cast internally</param>
        /// <returns>Date with the new date value (0)</returns>
        public static object ResetDate(object dtObject)
        {
            if (dtObject == null || dtObject == Convert.DBNull)
            {
                return dtObject;
            }

            DateTime dt = (DateTime)dtObject;
            // Day 1 of month 1 of year 1 keeps only the time of day, to the second.
            return new DateTime(1, 1, 1, dt.Hour, dt.Minute, dt.Second);
        }

        /// <summary>
        /// Resets the milliseconds part of an array of dates
        /// </summary>
        /// <param name="dt">Date to reset</param>
        /// <returns>Date with the new milliseconds value (0)</returns>
        public static DateTime[] ResetMilliseconds(DateTime[] dt)
        {
            int i = 0;
            // Changes the passed array in place and returns the same instance.
            for (i = dt.GetLowerBound(0); i <= dt.GetUpperBound(0); i++)
            {
                dt[i] = ResetMilliseconds(dt[i]);
            }
            return dt;
        }

        /// <summary>
        /// Resets the time part of an array of dates
        /// </summary>
        /// <param name="dt">Date to reset</param>
        /// <returns>Date with the new time value (0)</returns>
        public static DateTime[] ResetTime(DateTime[] dt)
        {
            int i = 0;
            // Changes the passed array in place and returns the same instance.
            for (i = dt.GetLowerBound(0); i <= dt.GetUpperBound(0); i++)
            {
                dt[i] = ResetTime(dt[i]);
            }
            return dt;
        }

        /// <summary>
        /// Resets the date part of an array of dates
        /// </summary>
        /// <param name="dt">Date to reset</param>
        /// <returns>Date with the new date value (0)</returns>
        public static DateTime[] ResetDate(DateTime[] dt)
        {
            int i = 0;
            // Changes the passed array in place and returns the same instance.
            for (i = dt.GetLowerBound(0); i <= dt.GetUpperBound(0); i++)
            {
                dt[i] = ResetDate(dt[i]);
            }
            return dt;
        }

        /// <summary>
        /// Resets the milliseconds part of a date
        /// </summary>
        /// <param name="dt">Date to reset</param>
        /// <returns>Date with the new milliseconds value (0)</returns>
        public static DateTime ResetMilliseconds(DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        }

        /// <summary>
        /// Resets the time part of a date
        /// </summary>
        /// <param name="dt">Date to reset</param>
        /// <returns>Date with the new time value (0)</returns>
        public static DateTime ResetTime(DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
        }

        /// <summary>
        /// Resets the date part of a date
        /// </summary>
        /// <param name="dt">Date to reset</param>
        /// <returns>Date with the new date value (0)</returns>
        public static DateTime ResetDate(DateTime dt)
        {
            return new DateTime(1, 1, 1, dt.Hour, dt.Minute, dt.Second);
        }

        /// <summary>
        /// Calculates the age in years, from the two dates
        /// </summary>
        /// <param name="dtSust">Input date</param>
        /// <param name="dtMinu">Output date (usually today)</param>
        /// <returns>Age in years</returns>
        public static int Age(DateTime dtSust, DateTime dtMinu)
        {
            // One year less until the anniversary is reached. Someone born on day 29 of month 2
            // reaches it in non-leap years only on day 1 of month 3. The result is negative when
            // dtMinu is earlier.
            int age = dtMinu.Year - dtSust.Year;
            if (dtMinu.Month < dtSust.Month || (dtMinu.Month == dtSust.Month && dtMinu.Day < dtSust.Day))
            {
                age--;
            }
            else if (dtMinu.Month == dtSust.Month && dtMinu.Day == dtSust.Day)
            {
                // On the anniversary itself, the time of day is compared down to the second.
                if (dtMinu.Hour < dtSust.Hour ||
                    (dtMinu.Hour == dtSust.Hour && dtMinu.Minute < dtSust.Minute) ||
                    (dtMinu.Hour == dtSust.Hour && dtMinu.Minute == dtSust.Minute && dtMinu.Second < dtSust.Second))
                {
                    age--;
                }
            }
            return age;
        }

        /// <summary>
        /// Sets a new date (can be used when constructing an expression)
        /// </summary>
        /// <param name="dtValue">Input date</param>
        /// <param name="year">Year</param>
        /// <param name="month">Month</param>
        /// <param name="day">Day</param>
        /// <param name="hour">Hour</param>
        /// <param name="min">Minute</param>
        /// <param name="sec">Second</param>
        /// <returns>New date</returns>
        public static DateTime Set(DateTime dtValue, int year, int month, int day, int hour, int min, int sec)
        {
            // The numbers are read in the current culture's calendar, so with a non-Gregorian
            // calendar they give a different instant.
            return new DateTime(year, month, day, hour, min, sec, CultureInfo.CurrentCulture.Calendar);
        }
        
        /// <summary>
        /// Converts a date to a string with a passed format
        /// </summary>
        /// <param name="dtValue">Date</param>
        /// <param name="format">Format of the output string</param>
        /// <returns></returns>
        public static string ToString(DateTime dtValue, string format)
        {
            return dtValue.ToString(format);
        }

        /// <summary>
        /// Gets the day of week for a date: 0 = Sunday, 6 = Saturday
        /// </summary>
        /// <param name="dtValue">Date</param>
        /// <returns>Day of week as a number</returns>
        public static int DayOfWeek(DateTime dtValue)
        {
            // The DayOfWeek enum runs from Sunday = 0 to Saturday = 6.
            return (int)dtValue.DayOfWeek;
        }

        /// <summary>
        /// Calculates the age of a person from a birth date. Today is the date to compare
        /// </summary>
        /// <param name="dtValue">Date of birth</param>
        /// <returns>Age in years</returns>
        public static int Age(DateTime dtValue)
        {
            // Compares against local time.
            return DateTimeUtil.Age(dtValue, DateTime.Now);
        }

        /// <summary>
        /// Gets the last time of the last day of the month for a year
        /// </summary>
        /// <param name="dtValue">Date</param>
        /// <returns>Last second in the last day of the month for a year</returns>
        public static DateTime EndOfMonth(DateTime dtValue)
        {
            // Milliseconds are 0, so a value at 23:59:59.500 on the same day is later than this
            // result.
            return new DateTime(dtValue.Year, dtValue.Month, DateTime.DaysInMonth(dtValue.Year, dtValue.Month), 23, 59, 59);
        }

        /// <summary>
        /// Gets the last day of the month for a date
        /// </summary>
        /// <param name="dtValue">Date</param>
        /// <returns>Last day of the month for a year</returns>
        public static DateTime DateEndOfMonth(DateTime dtValue)
        {
            // Midnight at the start of the last day, not its end.
            return new DateTime(dtValue.Year, dtValue.Month, DateTime.DaysInMonth(dtValue.Year, dtValue.Month), 0, 0, 0);
        }
    }
}
