using System;
using System.Globalization;

namespace Vallevan.Utils
{
    /// <summary>
    /// Slightly modified from Visual FoxPro version
    /// </summary>
    public class NumberUtil
    {
        public NumberUtil()
        {
        }

        /// <summary>
        /// Convert a string to double
        /// </summary>
        /// <param name="strExpr"></param>
        /// <returns></returns>
        public static double Val(String strExpr)
        {
            try
            {
                // Invariant culture makes "." the decimal separator and "," a group separator:
                // "1.5" gives 1.5 and "1,5" gives 15.
                return Convert.ToDouble(strExpr, CultureInfo.InvariantCulture.NumberFormat);
            }
            catch
            {
                // Unparsable text returns 0, so it cannot be told apart from "0".
                return 0;
            }
        }

        /// <summary>
        /// Truncates a double to an integer
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int Int(double value)
        {
            // Truncate rounds toward zero: 2.5 gives 2 and -2.5 gives -2. Results outside the
            // Int32 range throw OverflowException.
            return Convert.ToInt32(Math.Truncate(value));
        }

        /// <summary>
        /// Truncates a decimal to an integer
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int Int(decimal value)
        {
            // The value goes through double, so digits beyond double precision are lost before
            // truncating.
            return Convert.ToInt32(Math.Truncate((double)value));
        }

        /// <summary>
        /// Truncates a double to a long
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static Int64 Integer(double number)
        {
            return Convert.ToInt64(Math.Truncate(number));
        }

        /// <summary>
        /// Truncates a decimal to a long
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static Int64 Integer(decimal number)
        {
            return Convert.ToInt64(Math.Truncate((double)number));
        }

        /// <summary>
        /// Truncates a double at the n-th decimal
        /// </summary>
        /// <param name="number"></param>
        /// <param name="decimals"></param>
        /// <returns></returns>
        public static double Truncate(double number, int decimals)
        {
            // Example: 3.14159 with 2 decimals gives factor 100, truncated 314 and result 3.14.
            // -3.14159 gives -3.14, because Truncate rounds toward zero.
            double factor = Math.Pow(10, decimals);
            number = Math.Truncate(number * factor);
            return number / factor;
        }

        /// <summary>
        /// Truncates a decimal at the n-th decimal
        /// </summary>
        /// <param name="number"></param>
        /// <param name="decimals"></param>
        /// <returns></returns>
        public static decimal Truncate(decimal number, int decimals)
        {
            // Truncating goes through double. decimals above 28 give a factor outside the decimal
            // range, and the cast throws OverflowException.
            decimal factor = (decimal)Math.Pow(10, decimals);
            number = (decimal)Math.Truncate((double)(number * factor));
            return number / factor;
        }

        /// <summary>
        /// Converts a double to a string
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string ToString(double number)
        { 
            // Uses the current culture's number format.
            return number.ToString();
        }

        /// <summary>
        /// Converts a double to a string with a format
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string ToString(double number, string format)
        { 
            return number.ToString(format);
        }

        /// <summary>
        /// Converts a long to a string with a format
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string ToString(Int64 number, string format)
        { 
            return number.ToString(format);
        }

        /// <summary>
        /// Converts a decimal to a string
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string ToString(decimal number)
        { 
            return number.ToString();
        }

        /// <summary>
        /// Converts a decimal to a string with a format
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string ToString(decimal number, string format)
        { 
            return number.ToString(format);
        }
    }
}
