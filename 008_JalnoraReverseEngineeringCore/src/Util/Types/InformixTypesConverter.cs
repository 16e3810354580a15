/*
 * Supplies the Informix entries for DataTypeConverter: LoadTypeTables maps each Informix column
 * type name to a GX type name, and the classifying overrides test a type name after trimming
 * surrounding spaces, comparing exactly and with case. The categories overlap, so SERIAL8 is
 * packed and big, FLOAT is packed and decimal, and MONEY is decimal but not packed.
 */
using System;

namespace Jalnora.ReverseEngineering.Core.Util.Types
{
	public class InformixTypesConverter : DataTypeConverter
	{
		#region Methods

		protected override void LoadTypeTables()
		{
			// Informix types
			typesMap.Add("CHAR", "Character");
			typesMap.Add("SMALLINT", "Numeric");
			typesMap.Add("INTEGER", "Numeric");
			typesMap.Add("FLOAT", "Numeric");
			typesMap.Add("SMALLFLOAT", "Numeric");
			typesMap.Add("DECIMAL", "Numeric");
			typesMap.Add("SERIAL", "Numeric");
			typesMap.Add("DATE", "TimeDate");
			typesMap.Add("MONEY", "Numeric");
			typesMap.Add("DATETIME", "TimeDate");
			// BYTE maps to the spelling BLOb, which GXTypeToDBType accepts alongside Blob.
			typesMap.Add("BYTE", "BLOb");
			typesMap.Add("TEXT", "VarChar");
			typesMap.Add("VARCHAR", "ShortVarChar");
			typesMap.Add("NCHAR", "Character");
			typesMap.Add("NVARCHAR", "ShortVarChar");
			typesMap.Add("INT8", "Numeric");
			typesMap.Add("SERIAL8", "Numeric");
		}

		protected override void GetLengthAndDecimals(string attType, ref string attLength, ref string attDecimals)
		{
		}

		protected override bool IsPackedType(string attType) 
		{
			if (attType.Trim().Equals("SMALLINT") || attType.Trim().Equals("SMALLFLOAT")
				|| attType.Trim().Equals("INTEGER") || attType.Trim().Equals("FLOAT")
				|| attType.Trim().Equals("DECIMAL") || attType.Trim().Equals("SERIAL")
				|| attType.Trim().Equals("INT8") || attType.Trim().Equals("SERIAL8"))
				return true;
			else
				return false;
		}

		protected override bool IsSmallType(string attType) 
		{
			if (attType.Trim().Equals("SMALLINT") || attType.Trim().Equals("SMALLFLOAT"))
				return true;
			else 
				return false;
		}
		
		protected override bool IsBigType(string attType) 
		{
			if (attType.Trim().Equals("INT8") || attType.Trim().Equals("SERIAL8"))
				return true;
			else 
				return false;
		}
		
		protected override bool IsDecimalType(string attType) 
		{
			if (attType.Trim().Equals("MONEY") || attType.Trim().Equals("FLOAT")
				|| attType.Trim().Equals("DECIMAL"))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Only the N-prefixed character types, NCHAR and NVARCHAR, count as NLS here.
		/// </summary>
		protected override bool IsNLSType(string attType) 
		{
			if (attType.Trim().Equals("NCHAR") || attType.Trim().Equals("NVARCHAR"))
				return true;
			else
				return false;
		}

		#endregion
	}//end of class
}//end of namespace
