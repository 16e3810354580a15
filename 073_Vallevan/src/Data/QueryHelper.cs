/*
 * Builds SQL fragments from an optional condition. Null or empty gives an empty string; otherwise
 * the result is a WHERE clause or a prefix ending in AND.
 */
using System;

namespace Vallevan.Data
{
	/// <summary>
	/// Summary description for QueryHelpers.
	/// </summary>
	public class QueryHelper
	{
		public static string GetFilterString(string filterCondition)
		{
			if (filterCondition == null || filterCondition.Equals(""))
			{
				return "";
			}
			return " WHERE " + filterCondition + " ";
		}
		public static string AddFilterString(string filterCondition)
		{
			if (filterCondition == null || filterCondition.Equals(""))
			{
				return "";
			}
			return filterCondition + " AND ";
		}
	}
}
