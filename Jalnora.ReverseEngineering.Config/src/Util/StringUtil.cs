namespace Jalnora.ReverseEngineering.Config.Util
{
	public class StringUtil
	{
		/// <summary>
		/// Null equals only null.
		/// </summary>
		public static bool EqualsIgnoreCase(string a, string b)
		{
			return string.Compare(a, b, true) == 0;
		}
	}
}
