using System;

namespace Vallevan.Utils
{
    /// <summary>
    /// Converts arrays of enum values into arrays of their numeric values, keeping the input order.
    /// </summary>
    public class EnumUtil
    {
        /// <summary>
        /// Get a byte array from an enum array
        /// </summary>
        /// <param name="enumArray">Enum array</param>
        /// <returns>Byte array</returns>
        public static byte[] GetByteArrayFromEnumArray(Array enumArray)
        {
            // Accepts any one-dimensional array. The result has the same length and order.
            byte[] byteArray = new byte[enumArray.Length];
            for (int i = 0; i < enumArray.Length; i++)
            {
                byteArray[i] = Convert.ToByte(enumArray.GetValue(i));
            }
            return byteArray;
        }

        /// <summary>
        /// Get an int array from an enum array
        /// </summary>
        /// <param name="enumArray">Enum array</param>
        /// <returns>Int array</returns>
        public static int[] GetIntArrayFromEnumArray(Array enumArray)
        {
            int[] intArray = new int[enumArray.Length];
            for (int i = 0; i < enumArray.Length; i++)
            {
                // Converts through the enum's underlying value. A value outside the Int32 range
                // throws OverflowException.
                intArray[i] = Convert.ToInt32(enumArray.GetValue(i));
            }
            return intArray;
        }

        /// <summary>
        /// Get a Short array from an enum array
        /// </summary>
        /// <param name="enumArray">Enum array</param>
        /// <returns>Short array</returns>
        public static short[] GetShortArrayFromEnumArray(Array enumArray)
        {
            short[] shortArray = new short[enumArray.Length];
            for (int i = 0; i < enumArray.Length; i++)
            {
                shortArray[i] = Convert.ToInt16(enumArray.GetValue(i));
            }
            return shortArray;
        }

        /// <summary>
        /// Get a long array from an enum array
        /// </summary>
        /// <param name="enumArray">Enum array</param>
        /// <returns>Long array</returns>
        public static long[] GetLongArrayFromEnumArray(Array enumArray)
        {
            long[] longArray = new long[enumArray.Length];
            for (int i = 0; i < enumArray.Length; i++)
            {
                // Converts through the enum's underlying value. An unsigned 64-bit value above
                // Int64.MaxValue throws OverflowException.
                longArray[i] = Convert.ToInt64(enumArray.GetValue(i));
            }
            return longArray;
        }
    }
}
