/*
 * Maps PostgreSQL type names and their internal aliases, such as int4, float8 and bpchar, to
 * generic type categories and classifies them for the DataTypeConverter hooks. LoadTypeTables
 * checks the current product three times to choose Boolean or Numeric for bit, boolean and bool.
 * The predicates trim their argument and compare it case-sensitively, and one name can belong to
 * several classes at once.
 */
using System;

namespace Jalnora.ReverseEngineering.Core.Util.Types
{
  /// <summary>
  /// Summary description for PostgreSqlTypesConverter.
  /// </summary>
  public class PostgreSqlTypesConverter : DataTypeConverter
  {
    protected override void LoadTypeTables()
    {
      // Keys are lower case and each is added once. Aliases such as int2, int4 and int8 are listed
      // beside smallint, integer and bigint, so either spelling maps.
      typesMap.Add("bigint", "Numeric");
      typesMap.Add("bigserial", "Numeric");
      // Under VALLEVAN the bit, boolean and bool types map to Boolean. Otherwise all three fall
      // back to Numeric.
      if (DVGSystemClass.Product == DVGSystemClass.Products.VALLEVAN)
        typesMap.Add("bit", "Boolean");
      else
        typesMap.Add("bit", "Numeric");
      // Each check reads DVGSystemClass.Product again, so all three types follow the product that
      // is current when the table is loaded.
      if (DVGSystemClass.Product == DVGSystemClass.Products.VALLEVAN)
        typesMap.Add("boolean", "Boolean");
      else
        typesMap.Add("boolean", "Numeric");
      if (DVGSystemClass.Product == DVGSystemClass.Products.VALLEVAN)
        typesMap.Add("bool", "Boolean");
      else
        typesMap.Add("bool", "Numeric");
      typesMap.Add("character", "Character");
      typesMap.Add("date", "TimeDate");
      typesMap.Add("integer", "Numeric");
      typesMap.Add("money", "Numeric");
      typesMap.Add("numeric", "Numeric");
      typesMap.Add("real", "Numeric");
      typesMap.Add("smallint", "Numeric");
      typesMap.Add("serial", "Numeric");
      typesMap.Add("text", "VarChar");
      typesMap.Add("time", "TimeDate");
      typesMap.Add("timestamp", "TimeDate");
      typesMap.Add("int8", "Numeric");
      typesMap.Add("serial8", "Numeric");
      typesMap.Add("varbit", "Numeric");
      typesMap.Add("varchar", "ShortVarChar");
      typesMap.Add("bpchar", "Character");
      typesMap.Add("char", "Character");
      typesMap.Add("float8", "Numeric");
      typesMap.Add("int", "Numeric");
      typesMap.Add("int4", "Numeric");
      typesMap.Add("decimal", "Numeric");
      typesMap.Add("float4", "Numeric");
      typesMap.Add("int2", "Numeric");
      typesMap.Add("byte", "BlOb");
      typesMap.Add("bytea", "BlOb");
      typesMap.Add("serial4", "Numeric");
      typesMap.Add("timetz", "TimeDate");
      typesMap.Add("timestamptz", "TimeDate");
    }

    protected override void GetLengthAndDecimals(string attType, ref string attLength,
      ref string attDecimals)
    {
    }

    /// <summary>
    /// Numeric-mapped names missing from this list, such as serial4, serial8, varbit and the bit
    /// and boolean types, return false.
    /// </summary>
    protected override bool IsPackedType(string attType)
    {
      if (attType.Trim().Equals("int") || attType.Trim().Equals("int2") || 
        attType.Trim().Equals("int4") || attType.Trim().Equals("int8") || 
        attType.Trim().Equals("bigint") || attType.Trim().Equals("bigserial") || 
        attType.Trim().Equals("integer") || attType.Trim().Equals("numeric") || 
        attType.Trim().Equals("smallint") || attType.Trim().Equals("serial") || 
        attType.Trim().Equals("decimal") || attType.Trim().Equals("float4") || 
        attType.Trim().Equals("float8") || attType.Trim().Equals("money") || 
        attType.Trim().Equals("real"))
        return true;
      return false;
    }

    protected override bool IsSmallType(string attType)
    {
      if (attType.Trim().Equals("smallint") || attType.Trim().Equals("int") || 
        attType.Trim().Equals("int2"))
        return true;
      return false;
    }

    /// <summary>
    /// Example: "float8" is packed, big and decimal all at once, while "int8" is packed and big but
    /// not decimal.
    /// </summary>
    protected override bool IsBigType(string attType)
    {
      if (attType.Trim().Equals("bigint") || attType.Trim().Equals("bigserial") || 
        attType.Trim().Equals("float8") || attType.Trim().Equals("int8"))
        return true;
      return false;
    }

    protected override bool IsDecimalType(string attType)
    {
      // numeric counts as packed but not as decimal, while decimal, float4, float8, money and real
      // count as both.
      if (attType.Trim().Equals("decimal") || attType.Trim().Equals("float4") || 
        attType.Trim().Equals("float8") || attType.Trim().Equals("money") || 
        attType.Trim().Equals("real"))
        return true;
      return false;
    }

    /// <summary>
    /// No name is reported as NLS.
    /// </summary>
    protected override bool IsNLSType(string attType)
    {
      return false;
    }
  }
}
