using System;

namespace Vallevan.Caching
{
	/// <summary>
	///  Class with static helper methods for arrays.
	/// </summary>
	public class ArrayUtil
	{
		/// <summary>
		/// Checks if two arrays are equal. Checked object for equality by checking a.equals(b) not a == b,
		/// which would result in reference equality.
		/// </summary>
		/// <param name="one"></param>
		/// <param name="two"></param>
		/// <returns></returns>
		public static bool IsEqual(Array one, Array two) 
		{

			// Both arrays must be non-null; a null element throws on Equals.
			if (one.Length != two.Length)
			{
				return false;
			}
			for (int i = 0; i < one.Length; i++) 
			{
				// Equals is used, so boxed values such as 1 and 1 compare equal, while an int and
				// a long of the same number do not.
				if (!one.GetValue(i).Equals(two.GetValue(i)))
				{
					return false;
				}
			}
			return true;
		}
	}
}
