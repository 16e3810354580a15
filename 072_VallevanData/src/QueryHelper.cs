/*
 * Builds SQL fragments, and null or empty input gives "". Example: "a=1" yields " WHERE a=1 " or,
 * for chaining, "a=1 AND ".
 */
namespace Vallevan.Data {

   public class QueryHelper {

      public static string GetFilterString(string filterCondition) {
         if (filterCondition == null || filterCondition.Equals("")) {
            return "";
         }
         else {
            return " WHERE " + filterCondition + " ";
         }
      }

		public static string AddFilterString(string filterCondition) 
		{
			if (filterCondition == null || filterCondition.Equals(""))
			{
				return "";
			}
			else 
			{
				return filterCondition + " AND ";
			}
		}

   }
}
