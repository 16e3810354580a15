/*
 * Compares values, with byte arrays compared element by element instead of by reference.
 */
using System;

namespace Vallevan.Utils
{
	public class BlobUtil
	{

		public BlobUtil()
		{
		}

		public static bool IsEqual(object one, object two)
		{
			byte[] byteOne = one as byte[];
			byte[] byteTwo = two as byte[];
			// one must not be null, since non-array pairs fall back to one.Equals(two).
			if ((byteOne!=null)&&(byteTwo!=null))
				return IsEqual(byteOne, byteTwo);
			else
				return one.Equals(two);
		}

		public static bool IsEqual(byte[] one, byte[] two)
		{
			if (one.Length != two.Length)
			{
				return false;
			}
			for (long i = 0; i < one.Length; i++)
			{
				if (one[i] != two[i])
				{
					return false;
				}
			}
			return true;
		}
	}
	
	
}
