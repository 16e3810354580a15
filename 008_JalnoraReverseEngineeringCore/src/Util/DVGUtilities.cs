using System.Text;

namespace Jalnora.ReverseEngineering.Core.Util
{
	public class DVGUtilities
	{
		/// <summary>
		/// Knowledge base names hold letters, digits and underscores only; any other character
		/// becomes an underscore, so "order lines" gives "order_lines".
		/// </summary>
		public static string ReplaceInvalidCharacters(string name)
		{
			StringBuilder result = new StringBuilder(name.Length);
			foreach (char c in name)
			{
				if (char.IsLetterOrDigit(c) || c == '_')
					result.Append(c);
				else
					result.Append('_');
			}
			return result.ToString();
		}
	}
}
