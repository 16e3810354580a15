/*
 * Adapts the generic data layer to MySQL: it writes values as SQL literal text, reads typed column
 * values under two null conventions, maps MySqlException error numbers onto ErrorMask flags and
 * opens connections. GetDataReader wraps results in MySQLConnectorDataReader, which buffers the
 * whole result before any getter runs. The object-returning getters give DBNull for a null column,
 * while the ref nullFlag getters set the flag and return a fixed placeholder. Several interface
 * hooks here have empty bodies.
 */
namespace Vallevan.Data
{
	using System;
	using System.Data;
	using System.Data.SqlTypes;
	using System.Globalization;
    using Vallevan.Utils;
    using MySql.Data.MySqlClient;

	public class MySQLConnectorHandler: SqlBaseHandler, IDbmsHandler
	{
		private static DateTime emptyDateTime = DateTime.MinValue;

		public static DateTime EmptyDateTime
		{
			get { return emptyDateTime; }
		}

        /// <summary>
        /// The wrapper casts the reader to MySqlDataReader, so only readers from this connector can
        /// be passed; the external flag does not change the result.
        /// </summary>
        public override IDataReader GetDataReader(IDataReader reader, bool external)
        {
            return new MySQLConnectorDataReader(reader);
        }

		public string ToDbmsConstant(short Value)
		{
			return Value.ToString();
		}

		public string ToDbmsConstant(int Value)
		{
			return Value.ToString();
		}

		public string ToDbmsConstant(long Value)
		{
			return Value.ToString();
		}

		/// <summary>
		/// Invariant culture keeps the decimal separator a dot whatever the thread culture, so 1.5
		/// is always written as 1.5 and never as 1,5.
		/// </summary>
		public string ToDbmsConstant(decimal Value)
		{
			return Value.ToString(CultureInfo.InvariantCulture);
		}

		public string ToDbmsConstant(float Value)
		{
			return Value.ToString(CultureInfo.InvariantCulture);
		}

		public string ToDbmsConstant(double Value)
		{
			return Value.ToString(CultureInfo.InvariantCulture);
		}

		public string ToDbmsConstant(string Value)
		{
			// Backslashes are doubled first, then single quotes are doubled, so O'Brien\x becomes
			// 'O''Brien\\x'.
			return "'" + Value.Replace("\\", "\\\\").Replace("'", "''") + "'";
		}

		public string ToDbmsConstant(DateTime Value)
		{
			// DateTime.MinValue is passed through MinDateTimeValue before it is formatted.
			if (Value == DateTime.MinValue)
				Value = MinDateTimeValue();

			// When ResetTime leaves the value unchanged only the date is written, for example
			// '2000-01-31'; otherwise seconds precision is kept as '2000-01-31 08:05:09', and
			// milliseconds are dropped.
			if (DateTimeUtil.ResetTime(Value) == Value)
				return "'" + Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "'";
			else
				return "'" + Value.ToString(@"yyyy-MM-dd HH\:mm\:ss", CultureInfo.InvariantCulture) + "'";
		}

		public string ToDbmsConstant(Guid Value)
		{
			return "'" + Value.ToString().Replace("'", "''") + "'";
		}

		public string ToDbmsConstant(bool Value)
		{
			// Booleans are written as the numbers 0 and 1.
			if (Value == false)
				return "0";
			else
				return "1";
		}

		/// <summary>
		/// These object-returning getters use DBNull as the null result, so callers can hand the
		/// value on to parameters or rows without a separate flag.
		/// </summary>
		public override object GetByte(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetByte(index);
			else
				return System.Convert.DBNull;
		}

		public override object GetBinary(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
                return reader.GetValue(index);
			else
				return System.Convert.DBNull;
		}

		public override object GetGuid(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return new Guid(reader.GetString(index));
			else
				return System.Convert.DBNull;
		}

		public override object GetInt16(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetInt16(index);
			else
				return System.Convert.DBNull;
		}

		public override object GetInt32(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetInt32(index);
			else
				return System.Convert.DBNull;
		}

		public override object GetInt64(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetInt64(index);
			else
				return System.Convert.DBNull;
		}

		public override object GetDecimal(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetDecimal(index);
			else
				return System.Convert.DBNull;
		}

		public override object GetDouble(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetDouble(index);
			else
				return System.Convert.DBNull;
		}

		public override object GetString(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetString(index);
			else
				return System.Convert.DBNull;
		}

		public override object GetDateTime(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetDateTime(index);
			else
				return System.Convert.DBNull;
		}

		public override object GetBoolean(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetBoolean(index);
			else
				return System.Convert.DBNull;
		}

		/// <summary>
		/// The assignment inside the condition sets nullFlag on every call, clearing it when the
		/// column has a value.
		/// </summary>
		public override byte GetByte(IDataReader reader, int index, ref bool nullFlag)
		{
			if ((nullFlag = reader.IsDBNull(index)) == true)
				return 0;
			else
				return reader.GetByte(index);
		}

		public override byte[] GetBinary(IDataReader reader, int index,	ref bool nullFlag)
		{
			if ((nullFlag = reader.IsDBNull(index)) == true)
				return new byte[0];
			else
                return (byte[])reader.GetValue(index);
		}

		public override Guid GetGuid(IDataReader reader, int index,	ref bool nullFlag)
		{
			// A null Guid column yields a newly generated Guid, so two null reads give different
			// values; callers must check nullFlag rather than the value.
			if ((nullFlag = reader.IsDBNull(index)) == true)
				return Guid.NewGuid();
			else
				return new Guid(reader.GetString(index));
		}

		public override short GetInt16(IDataReader reader, int index, ref bool nullFlag)
		{
			if ((nullFlag = reader.IsDBNull(index)) == true)
				return 0;
			else
				return reader.GetInt16(index);
		}

		public override int GetInt32(IDataReader reader, int index,	ref bool nullFlag)
		{
			if ((nullFlag = reader.IsDBNull(index)) == true)
				return 0;
			else
				return reader.GetInt32(index);
		}

		public override long GetInt64(IDataReader reader, int index, ref bool nullFlag)
		{
			if ((nullFlag = reader.IsDBNull(index)) == true)
				return 0;
			else
				return reader.GetInt64(index);
		}

		public override decimal GetDecimal(IDataReader reader, int index, ref bool nullFlag)
		{
			// Convert.ToDecimal accepts any convertible value, such as a double or a numeric
			// string parsed with invariant number format, not only a stored decimal.
			if ((nullFlag = reader.IsDBNull(index)) == true)
				return 0;
			else
				return Convert.ToDecimal(reader.GetValue(index), CultureInfo.InvariantCulture.NumberFormat);
		}

		public override double GetDouble(IDataReader reader, int index, ref bool nullFlag)
		{
			if ((nullFlag = reader.IsDBNull(index)) == true)
				return 0;
			else
				return reader.GetDouble(index);
		}

		public override string GetString(IDataReader reader, int index, ref bool nullFlag)
		{
			if ((nullFlag = reader.IsDBNull(index)) == true)
				return "";
			else
				return reader.GetString(index);
		}

		public override DateTime GetDateTime(IDataReader reader, int index,	ref bool nullFlag)
		{
			// A null date yields the SqlDateTime minimum rather than DateTime.MinValue.
			if ((nullFlag = reader.IsDBNull(index)) == true)
			{
				SqlDateTime min = SqlDateTime.MinValue;
				return new DateTime(min.TimeTicks);
			}
			else
				return reader.GetDateTime(index);
		}

		public override bool GetBoolean(IDataReader reader, int index, ref bool nullFlag)
		{
			if ((nullFlag = reader.IsDBNull(index)) == true)
				return false;
			else
				return reader.GetBoolean(index);
		}

		/// <summary>
		/// Returns true only for error numbers 0 and 100; every other number returns false after
		/// setting the matching flag and errCode. Any exception that is not a MySqlException is
		/// rethrown.
		/// </summary>
		public override bool ProcessError(Exception e, ref bool dupKey, ref bool fileNotFound, ref bool frgnKey, ref ErrorMask errCode)
		{
            MySqlException x = e as MySqlException;
            e.ToString();
            if (x == null)
                throw e;

			switch (x.Number)
			{
                case 0:
                case 100:
                    return true;
				// dupKey, fileNotFound and frgnKey are only ever set to true here, never cleared,
				// so callers must reset them before each call.
				case 1062:
					dupKey = true;
					errCode = ErrorMask.DuplicateKey;
					break;
                // Number 400 returns false with no flag or errCode change.
                case 400:
                    break;
                // These numbers fall through to the 1146 case and are all reported as
                // FileNotFound.
                case 1005:
                case 1025:
                case 1051:
                case 1091:

                case 1146:
                    fileNotFound = true;
                    errCode = ErrorMask.FileNotFound;
                    break;
                // These four numbers are all reported as ForeignKey.
                case 1216:
                case 1217:
                case 1451:
                case 1452:

					frgnKey = true;
					errCode = ErrorMask.ForeignKey;
					break;
				default:
					errCode = ErrorMask.CheckFailed;
					return false;
			}

			return false;
		}

        /// <summary>
        /// The connection string is passed through ProcessConnectionString first, so the Ignore
        /// Prepare setting is added when missing.
        /// </summary>
        public override IDbConnection NewConnection(string cs)
        {
            return new MySqlConnection(ProcessConnectionString(cs));
        }

        public void DisposeReaders()
        {
        }

        public void CloseReader(IDataReader dataReader)
        {
        }

		public override string ProcessConnectionString(string cs)
		{
            // The match is on the exact text, so "Server=x" becomes "Server=x;Ignore
            // Prepare=false" while any string already naming Ignore Prepare keeps its own value.
            if (cs.IndexOf("Ignore Prepare") < 0)
                cs += ";Ignore Prepare=false";
			return cs;
		}

        public DateTime MinDateTimeValue()
        {
            return DateTime.MinValue;
        }

        public void PrepareExecuteCommand(System.Data.IDbCommand dbCommand)
        {
        }

        public void AddInfoHandler(System.Data.IDbConnection connection, Object readInfoMessageHandler)
        {
        }

        public string GetUserStmt()
        {
            return "";
        }
    }
}
