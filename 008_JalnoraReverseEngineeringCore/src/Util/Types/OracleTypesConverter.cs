/*
 * Maps Oracle column type names, written in upper case, to generic type categories and classifies
 * them for the DataTypeConverter hooks. Each predicate trims its argument and compares it
 * case-sensitively, so lower-case "float" or "nchar" matches nothing.
 */
using System;

namespace Jalnora.ReverseEngineering.Core.Util.Types
{
  /// <summary>
  /// Summary description for OracleTypesConverter.
  /// </summary>
  public class OracleTypesConverter : DataTypeConverter
  {
    protected override void LoadTypeTables()
    {
      typesMap.Add("VARCHAR2", "ShortVarChar");
      typesMap.Add("NVARCHAR2", "ShortVarChar");
      typesMap.Add("VARCHAR", "ShortVarChar");
      typesMap.Add("LONG", "VarChar");
      typesMap.Add("CLOB", "VarChar");
      typesMap.Add("CHAR", "Character");
      typesMap.Add("NCHAR", "Character");
      typesMap.Add("NUMBER", "Numeric");
      typesMap.Add("FLOAT", "Numeric");
      typesMap.Add("DATE", "TimeDate");
      typesMap.Add("RAW", "BLOb");
      typesMap.Add("LONG RAW", "BLOb");
      typesMap.Add("CBLOB", "BLOb");
      typesMap.Add("NBLOB", "BLOb");
      typesMap.Add("BLOB", "BLOb");
    }

    protected override void GetLengthAndDecimals(string attType, ref string attLength,
      ref string attDecimals)
    {
    }

    protected override bool IsPackedType(string attType)
    {
      return false;
    }

    protected override bool IsSmallType(string attType)
    {
      return false;
    }

    protected override bool IsBigType(string attType)
    {
      return false;
    }

    /// <summary>
    /// FLOAT is the only decimal type. NUMBER is neither packed nor decimal, because IsPackedType
    /// returns false for every name.
    /// </summary>
    protected override bool IsDecimalType(string attType)
    {
      if (attType.Trim().Equals("FLOAT"))
        return true;
      return false;
    }

    protected override bool IsNLSType(string attType)
    {
      // Only these three names return true. NCHAR also maps to Character, and NVARCHAR2 maps to
      // ShortVarChar.
      if (attType.Trim().Equals("NCHAR") || attType.Trim().Equals("NVARCHAR") || 
        attType.Trim().Equals("NVARCHAR2"))
        return true;
      return false;
    }
  }
}
