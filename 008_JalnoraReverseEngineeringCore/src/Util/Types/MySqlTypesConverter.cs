/*
 * Maps MySQL column type names to generic type categories and classifies type names for the
 * DataTypeConverter hooks. LoadTypeTables fills typesMap, and the current product decides whether
 * bit and uniqueidentifier map to Boolean and GUID or to Numeric and Character. Each predicate
 * trims its argument and compares it case-sensitively, so "INT" or "int(11)" matches none of them.
 */
using System;

namespace Jalnora.ReverseEngineering.Core.Util.Types
{
  /// <summary>
  /// Summary description for MySqlTypesConverter.
  /// </summary>
  public class MySqlTypesConverter : DataTypeConverter
  {
    /// <summary>
    /// Adds each key once, in lower case. The category strings are the values that later lookups
    /// return.
    /// </summary>
    protected override void LoadTypeTables()
    {
      typesMap.Add("char", "Character");
      typesMap.Add("date", "TimeDate");
      typesMap.Add("datetime", "TimeDate");
      typesMap.Add("smalldatetime", "TimeDate");
      typesMap.Add("int", "Numeric");
      typesMap.Add("smallint", "Numeric");
      typesMap.Add("decimal", "Numeric");
      // The bit and uniqueidentifier mappings depend on the product. Under VALLEVAN they become
      // Boolean and GUID, and otherwise they fall back to Numeric and Character.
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
      typesMap.Add("mediumint", "Numeric");
      typesMap.Add("bigint", "Numeric");
      typesMap.Add("money", "Numeric");
      typesMap.Add("double", "Numeric");
      typesMap.Add("smallmoney", "Numeric");
      typesMap.Add("float", "Numeric");
      typesMap.Add("real", "Numeric");
      typesMap.Add("image", "BLOb");
      typesMap.Add("binary", "BLOb");
      typesMap.Add("varbinary", "BLOb");
      typesMap.Add("longblob", "BLOb");
      typesMap.Add("mediumtext", "VarChar");
      typesMap.Add("longtext", "VarChar");
      typesMap.Add("text", "VarChar");
      typesMap.Add("ntext", "VarChar");
      typesMap.Add("xml", "VarChar");
      typesMap.Add("varchar", "ShortVarChar");
      typesMap.Add("nchar", "ShortVarChar");
      typesMap.Add("nvarchar", "ShortVarChar");
    }

    protected override void GetLengthAndDecimals(string attType, ref string attLength,
      ref string attDecimals)
    {
    }

    /// <summary>
    /// Names in this list count as packed. decimal is included, but bit is not, even when bit maps
    /// to Numeric.
    /// </summary>
    protected override bool IsPackedType(string attType)
    {
      if (attType.Trim().Equals("int") || attType.Trim().Equals("smallint") || 
        attType.Trim().Equals("numeric") || attType.Trim().Equals("tinyint") || 
        attType.Trim().Equals("bigint") || attType.Trim().Equals("decimal") || 
        attType.Trim().Equals("float") || attType.Trim().Equals("real") || 
        attType.Trim().Equals("double") || attType.Trim().Equals("money") || 
        attType.Trim().Equals("smallmoney"))
        return true;
      return false;
    }

    /// <summary>
    /// No name counts as small, and IsDecimalType also returns false for every name, so float and
    /// double are packed here but never decimal.
    /// </summary>
    protected override bool IsSmallType(string attType)
    {
      return false;
    }

    protected override bool IsBigType(string attType)
    {
      // Only real and bigint count as big. Example: "bigint " trims to bigint and returns true,
      // while "double" returns false.
      if (attType.Trim().Equals("real") || attType.Trim().Equals("bigint"))
        return true;
      return false;
    }

    protected override bool IsDecimalType(string attType)
    {
      return false;
    }

    /// <summary>
    /// Only these three names return true; varchar and text return false.
    /// </summary>
    protected override bool IsNLSType(string attType)
    {
      if (attType.Trim().Equals("nvarchar") || attType.Trim().Equals("nchar") || 
        attType.Trim().Equals("ntext"))
        return true;
      return false;
    }
  }
}
