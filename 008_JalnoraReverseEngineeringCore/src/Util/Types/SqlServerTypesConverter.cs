/*
 * Maps SQL Server type names to generic type categories and classifies them for the
 * DataTypeConverter hooks. The current product decides how bit and uniqueidentifier map. Each
 * predicate trims its argument and compares it case-sensitively, so "INT" matches nothing.
 */
using System;

namespace Jalnora.ReverseEngineering.Core.Util.Types
{
  /// <summary>
  /// Summary description for SqlServerTypesConverter.
  /// </summary>
  public class SqlServerTypesConverter : DataTypeConverter
  {
    protected override void LoadTypeTables()
    {
      typesMap.Add("char", "Character");
      typesMap.Add("datetime", "TimeDate");
      typesMap.Add("smalldatetime", "TimeDate");
      typesMap.Add("timestamp", "TimeDate");
      typesMap.Add("int", "Numeric");
      typesMap.Add("smallint", "Numeric");
      typesMap.Add("decimal", "Numeric");
      // Under VALLEVAN, bit maps to Boolean and uniqueidentifier to GUID. Other products fall back
      // to Numeric and Character.
      if (DVGSystemClass.Product == DVGSystemClass.Products.VALLEVAN)
      {
        //Bit type in ValleVan is of Boolean type.
        typesMap.Add("bit", "Boolean");
        typesMap.Add("uniqueidentifier", "GUID");
      }
      else
      {
        typesMap.Add("bit", "Numeric");
        typesMap.Add("uniqueidentifier", "Character");
      }
      typesMap.Add("numeric", "Numeric");
      typesMap.Add("tinyint", "Numeric");
      typesMap.Add("bigint", "Numeric");
      typesMap.Add("money", "Numeric");
      typesMap.Add("smallmoney", "Numeric");
      typesMap.Add("float", "Numeric");
      typesMap.Add("real", "Numeric");
      typesMap.Add("image", "BLOb");
      typesMap.Add("binary", "BLOb");
      typesMap.Add("varbinary", "BLOb");
      typesMap.Add("xml", "VarChar");
      typesMap.Add("text", "VarChar");
      typesMap.Add("ntext", "VarChar");
      // The max variants are keyed as single words, nvarcharmax and varcharmax, and map to
      // VarChar, while plain nvarchar and varchar map to ShortVarChar.
      typesMap.Add("nvarcharmax", "VarChar");
      typesMap.Add("varcharmax", "VarChar"); 
      typesMap.Add("nvarchar", "ShortVarChar");
      typesMap.Add("varchar", "ShortVarChar");
      typesMap.Add("nchar", "ShortVarChar");
    }

    protected override void GetLengthAndDecimals(string attType, ref string attLength,
      ref string attDecimals)
    {
    }

    /// <summary>
    /// Only the integer names and numeric count as packed. decimal, float, real and money return
    /// false even though they map to Numeric.
    /// </summary>
    protected override bool IsPackedType(string attType)
    {
      if(attType.Trim().Equals("int") || attType.Trim().Equals("smallint") || 
        attType.Trim().Equals("numeric") || attType.Trim().Equals("tinyint") || 
        attType.Trim().Equals("bigint"))
        return true;
      return false;
    }

    /// <summary>
    /// Example: "tinyint" is packed and small, "bigint" is packed and big, and "float" is decimal
    /// but not packed.
    /// </summary>
    protected override bool IsSmallType(string attType)
    {
      if(attType.Trim().Equals("tinyint") || attType.Trim().Equals("smallint"))
        return true;
      return false;
    }

    protected override bool IsBigType(string attType)
    {
      if(attType.Trim().Equals("bigint"))
        return true;
      return false;
    }

    protected override bool IsDecimalType(string attType)
    {
      // float is the only decimal name; real is neither decimal nor big here.
      if(attType.Trim().Equals("float"))
        return true;
      return false;
    }

    protected override bool IsNLSType(string attType)
    {
      // Only the three n-prefixed character names count as NLS, the same list the MySQL converter
      // uses.
      if (attType.Trim().Equals("nvarchar") || attType.Trim().Equals("nchar") || 
        attType.Trim().Equals("ntext"))
        return true;
      return false;
    }
  }
}
