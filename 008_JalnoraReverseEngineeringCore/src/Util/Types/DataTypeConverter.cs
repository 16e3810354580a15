using System.Collections;

namespace Jalnora.ReverseEngineering.Core.Util.Types
{
	/// <summary>
	/// Turns a database column type into a knowledge base type with its length and decimals. Each
	/// DBMS has a subclass that fills typesMap and tells which of its types are packed, small, big,
	/// decimal or national-language.
	/// </summary>
	public abstract class DataTypeConverter
	{
		public const int MAX_NUMERIC_LENGTH = 18;

		private static Hashtable converters = new Hashtable();

		protected Hashtable typesMap;

		protected DataTypeConverter()
		{
			typesMap = new Hashtable();
			LoadTypeTables();
		}

		/// <summary>
		/// The converter of the DBMS the metadata comes from; SQL Server's for a DBMS with none of
		/// its own.
		/// </summary>
		public static DataTypeConverter Converter
		{
			get
			{
				string dbms = DVGSystemClass.Instance.DBMS;
				DataTypeConverter converter = (DataTypeConverter)converters[dbms];
				if (converter == null)
				{
					if (dbms.Equals("Oracle"))
						converter = new OracleTypesConverter();
					else if (dbms.Equals("MySQL"))
						converter = new MySqlTypesConverter();
					else if (dbms.Equals("Informix"))
						converter = new InformixTypesConverter();
					else if (dbms.Equals("PostgreSQL"))
						converter = new PostgreSqlTypesConverter();
					else
						converter = new SqlServerTypesConverter();
					converters[dbms] = converter;
				}
				return converter;
			}
		}

		/// <summary>
		/// The knowledge base types this converter gives, each once.
		/// </summary>
		public ArrayList GXTypes
		{
			get
			{
				ArrayList types = new ArrayList();
				foreach (string type in typesMap.Values)
				{
					if (!types.Contains(type))
						types.Add(type);
				}
				types.Sort();
				return types;
			}
		}

		/// <summary>
		/// True for a name that already is a knowledge base type, such as a type read from the
		/// knowledge base or set by a rule.
		/// </summary>
		public static bool IsGXType(string type)
		{
			switch (type)
			{
				case "Numeric":
				case "Character":
				case "VarChar":
				case "ShortVarChar":
				case "Date":
				case "TimeDate":
				case "Blob":
				case "BLOb":
				case "Boolean":
				case "GUID":
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Knowledge base type for the column type attType; attLength and attDecimals come in as
		/// the column's and go out as the attribute's. An unknown column type gives Character.
		/// Numbers without a precision get 5, 10 or 18 digits for small, plain and big types, and
		/// no number gets more than 18.
		/// </summary>
		public string ConvertType(string attType, ref string attLength, ref string attDecimals)
		{
			string key = attType.Trim();
			string gxType = (string)typesMap[key];
			if (gxType == null)
				gxType = (string)typesMap[key.ToLower()];
			if (gxType == null)
				gxType = (string)typesMap[key.ToUpper()];
			if (gxType == null)
				gxType = "Character";

			long length = ParseLong(attLength);
			long decimals = ParseLong(attDecimals);
			if (gxType.Equals("Numeric"))
			{
				if (!IsPackedType(key) || length <= 0)
					length = IsSmallType(key) ? 5 : (IsBigType(key) ? MAX_NUMERIC_LENGTH : 10);
				if (length > MAX_NUMERIC_LENGTH)
					length = MAX_NUMERIC_LENGTH;
				if (IsDecimalType(key) && decimals <= 0)
					decimals = 5;
				if (decimals >= length)
					decimals = length - 1;
			}
			else if (gxType.Equals("TimeDate") || gxType.Equals("Date"))
			{
				length = 8;
				decimals = 0;
			}
			else if (gxType.Equals("Character") || gxType.Equals("VarChar") || gxType.Equals("ShortVarChar"))
			{
				if (length <= 0)
					length = 1;
				decimals = 0;
			}
			else
			{
				length = 0;
				decimals = 0;
			}
			attLength = length.ToString();
			attDecimals = decimals.ToString();
			GetLengthAndDecimals(key, ref attLength, ref attDecimals);
			return gxType;
		}

		private static long ParseLong(string value)
		{
			long result;
			if (value == null || !long.TryParse(value.Trim(), out result))
				return 0;
			return result;
		}

		protected abstract void LoadTypeTables();

		protected abstract void GetLengthAndDecimals(string attType, ref string attLength, ref string attDecimals);

		protected abstract bool IsPackedType(string attType);

		protected abstract bool IsSmallType(string attType);

		protected abstract bool IsBigType(string attType);

		protected abstract bool IsDecimalType(string attType);

		protected abstract bool IsNLSType(string attType);
	}
}
