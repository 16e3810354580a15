/*
 * Maps the DBMS name stored in DVGSystemClass.Instance to one of the numeric platform constants
 * below and returns that number as a string. The class holds only these constants and one static
 * method.
 */
using System;
using Jalnora.ReverseEngineering.KBase;
using Jalnora.ReverseEngineering.Core.Util;
using Jalnora.ReverseEngineering.Core.GX;

namespace Jalnora.ReverseEngineering.Core.GX
{
	public abstract class GXDVPlatform
	{
		public const int SQL_SERVER		= 12;
		public const int ORACLE			= 7;
		public const int ACCESS			= 3;
		public const int ACCESS_DK		= 14;
		public const int DB2			= 5;
		public const int DB2400			= 9;
		public const int DB2400NATIVE	= 4;
        public const int POSTGRESQL     = 15;
		public const int INFORMIX		= 11;
		public const int MYSQL			= 18;
		
		/// <summary>
		/// The DBMS name is matched with exact, case-sensitive string equality, so a name that
		/// differs in case or spacing falls through to "0". One name is split on
		/// DVGSystemClass.Product: VALLEVAN gets ACCESS_DK and every other product gets ACCESS. For
		/// example, a match on the SQL_SERVER branch returns "12".
		/// </summary>
		public static string GetDVPlatform()
		{
			string dbms = DVGSystemClass.Instance.DBMS;
			if (dbms.Equals("SQL Server")) {
				return SQL_SERVER.ToString();
			}
			else if (dbms.Equals("Oracle")) {
				return ORACLE.ToString();
			}			
			else if (dbms.Equals("DB2 Universal Database")) {
				return DB2.ToString();
			}
			else if (dbms.Equals("DB2 UDB for iSeries")) {
				return DB2400.ToString();
			}
			else if (dbms.Equals("iSeries Native")) {
				return DB2400NATIVE.ToString();
			}
			else if (dbms.Equals("Access") && DVGSystemClass.Product != DVGSystemClass.Products.VALLEVAN) {
				return ACCESS.ToString();
			}
			else if (dbms.Equals("Access") && DVGSystemClass.Product == DVGSystemClass.Products.VALLEVAN) {
				return ACCESS_DK.ToString();
			}
			else if (dbms.Equals("Informix")) {
				return INFORMIX.ToString();
			}
			else if (dbms.Equals("MySQL")) {
				return MYSQL.ToString();
			}
			else if (dbms.Equals("PostgreSQL")) {
                return POSTGRESQL.ToString();
            }			
			return "0";
		}
	}
}
