/*
 * Maps a GX type name to a column type for the DBMS read from the DVGSystemClass singleton, which
 * MetadataLoader fills, for SQL Server and Oracle only. Names must match exactly and with case,
 * though both Blob and BLOb are accepted. For example Oracle with ShortVarChar gives CHAR, and SQL
 * Server with VarChar gives text.
 */
using System;

namespace Jalnora.ReverseEngineering.Core.GX
{
	public class GXTypeToDBType
	{
		#region Methods

		public static string GetDefaultDBType(string gxType)
		{
			string DBMS = DVGSystemClass.Instance.DBMS;

			if(DBMS.Equals("SQL Server")) 
			{
				if(gxType.Equals("Numeric")) 
				{
					return "numeric";
				} 
				else if(gxType.Equals("Character")) 
				{
					return "char";
				} 
				else if(gxType.Equals("TimeDate")) 
				{
					return "datetime";
				} 
				else if(gxType.Equals("Blob") || gxType.Equals("BLOb")) 
				{
					return "binary";
				} 
				else if(gxType.Equals("VarChar")) 
				{
					return "text";
				} 
				else if(gxType.Equals("ShortVarChar")) 
				{
					return "varchar";
				}
			}
			else if(DBMS.Equals("Oracle")) 
			{
				if(gxType.Equals("Numeric")) 
				{
					return "NUMBER";
				} 
				else if(gxType.Equals("Character")) 
				{
					return "CHAR";
				} 
				else if(gxType.Equals("TimeDate")) 
				{
					return "DATE";
				} 
				else if(gxType.Equals("Blob") || gxType.Equals("BLOb")) 
				{
					return "BLOB";
				} 
				else if(gxType.Equals("VarChar")) 
				{
					return "VARCHAR";
				} 
				else if(gxType.Equals("ShortVarChar")) 
				{
					return "CHAR";
				}

			}
			// Any other DBMS or GX type name falls through to an empty string rather than an
			// error.
			return "";
		}		

		#endregion
	}//end of class
}//end of namespace
