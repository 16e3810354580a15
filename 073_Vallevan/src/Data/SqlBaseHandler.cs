/*
 * Base for DBMS handlers: subclasses supply typed column readers and error classification, and
 * this class builds on them the null-to-default readers, error masking, reader wrapping and
 * command creation. The object readers return DBNull for a null column; the nullFlag readers
 * return a typed default and report the null through the flag. The NE variants turn either kind
 * into a value with no null: a typed empty value for the object form and, for the nullFlag form, a
 * caller flag that stays false.
 */
using System;
using System.Data;

namespace Vallevan.Data
{
	public abstract class SqlBaseHandler
	{


		/// <summary>
		/// Scratch target for the null flag in the nullFlag NE methods, so the callee's report
		/// never reaches the caller.
		/// </summary>
		bool _flag;



		#region ABSTRACT METHODS
		/// <summary>
		/// Implementations set the matching ref flag and errCode for a known error; the return
		/// value is what ProcessReaderError falls back on when errMask does not cover the error.
		/// </summary>
		public abstract bool ProcessError(System.Exception e, ref bool dupKey, ref bool fileNotFound, ref bool frgnKey, ref ErrorMask errCode);
		#endregion ABSTRACT METHODS

		#region NO EXCEPTHION (NE) METHODS

		/// <summary>
		/// Object readers: return the column value boxed, or DBNull when the column is null.
		/// </summary>
		public abstract object GetByte(IDataReader reader, int index);
		public abstract object GetBinary(IDataReader reader, int index);
		public abstract object GetGuid(IDataReader reader, int index);
		public abstract object GetInt16(IDataReader reader, int index);
		public abstract object GetInt32(IDataReader reader, int index);
		public abstract object GetInt64(IDataReader reader, int index);
		public abstract object GetDecimal(IDataReader reader, int index);
		public abstract object GetDouble(IDataReader reader, int index);
		public abstract object GetString(IDataReader reader, int index);
		public abstract object GetDateTime(IDataReader reader, int index);
		public abstract object GetBoolean(IDataReader reader, int index);
		/// <summary>
		/// Flag readers: set nullFlag to whether the column is null and return a typed value either
		/// way.
		/// </summary>
		public abstract byte GetByte(IDataReader reader, int index, ref bool nullFlag);
		public abstract byte[] GetBinary(IDataReader reader, int index, ref bool nullFlag);
		public abstract Guid GetGuid(IDataReader reader, int index, ref bool nullFlag);
		public abstract short GetInt16(IDataReader reader, int index, ref bool nullFlag);
		public abstract int GetInt32(IDataReader reader, int index, ref bool nullFlag);
		public abstract long GetInt64(IDataReader reader, int index, ref bool nullFlag);
		public abstract decimal GetDecimal(IDataReader reader, int index, ref bool nullFlag);
		public abstract double GetDouble(IDataReader reader, int index, ref bool nullFlag);
		public abstract string GetString(IDataReader reader, int index, ref bool nullFlag);
		public abstract DateTime GetDateTime(IDataReader reader, int index, ref bool nullFlag);
		public abstract bool GetBoolean(IDataReader reader, int index, ref bool nullFlag);


		#endregion NO EXCEPTIONS METHODS

		#region NULL_EMPTY_DEFAULTS

		public object GetBinaryNE(IDataReader reader, int index)
		{
			// A value equals DBNull only if it is DBNull, so any real value, including 0 or an
			// empty string, is passed through.
			object obj = GetBinary(reader, index);
			if (!obj.Equals(System.Convert.DBNull))
				return obj;
			// A null column becomes an empty array rather than null.
			return new byte[]{};
		}

		public object GetBooleanNE(IDataReader reader, int index)
		{
			object obj = GetBoolean(reader, index);
			if (!obj.Equals(System.Convert.DBNull))
				return obj;
			return false;
		}

		public object GetByteNE(IDataReader reader, int index)
		{
			object obj = GetByte(reader, index);
			if (!obj.Equals(System.Convert.DBNull))
				return obj;
			return (byte) 0;
		}

		public object GetDateTimeNE(IDataReader reader, int index)
		{
			object obj = GetDateTime(reader, index) ;
			if (!obj.Equals(System.Convert.DBNull))
				return obj;
			// Null dates become DateTime.MinValue, the same value SqlServerHandler.ReadDateTime
			// gives for the SQL minimum date.
			return DateTime.MinValue;
		}

		public object GetDecimalNE(IDataReader reader, int index)
		{
			object obj = GetDecimal(reader, index);
			if (!obj.Equals(System.Convert.DBNull))
				return obj;
			return (decimal) 0;
		}

		public object GetDoubleNE(IDataReader reader, int index)
		{
			object obj = GetDouble(reader, index);
			if (!obj.Equals(System.Convert.DBNull))
				return obj;
			return 0.0;
		}

		public object GetGuidNE(IDataReader reader, int index)
		{
			object obj = GetGuid(reader, index);
			if (!obj.Equals(System.Convert.DBNull))
				return obj;
			return Guid.Empty;
		}

		public object GetInt16NE(IDataReader reader, int index)
		{
			object obj = GetInt16(reader, index);
			if (!obj.Equals(System.Convert.DBNull))
				return obj;
			return (short) 0;
		}

		public object GetInt32NE(IDataReader reader, int index)
		{
			object obj = GetInt32(reader, index);
			if (!obj.Equals(System.Convert.DBNull))
				return obj;
			// Example: a null INT column yields boxed 0, a stored 7 yields boxed 7.
			return 0;
		}

		public object GetInt64NE(IDataReader reader, int index)
		{
			object obj = GetInt64(reader, index);
			if (!obj.Equals(System.Convert.DBNull))
				return obj;
			return (long) 0;
		}

		public object GetStringNE(IDataReader reader, int index)
		{
			object obj = GetString(reader, index);
			if (!obj.Equals(System.Convert.DBNull))
				return obj;
			return "";
		}

		#endregion NULL_EMPTY_DEFAULTS

		#region NO EXCEPTIONS NULL EMPTY METHODS

		public byte[] GetBinaryNE(IDataReader reader, int index, ref bool nullFlag)
		{
			// The caller's flag is forced false and the callee writes into _flag, so a null column
			// is reported as not null while the returned value is the callee's typed default.
			nullFlag = false;
			return GetBinary(reader, index, ref _flag);
		}

		public bool GetBooleanNE(IDataReader reader, int index, ref bool nullFlag)
		{
			nullFlag = false;
			return GetBoolean(reader, index, ref _flag);
		}

		public byte GetByteNE(IDataReader reader, int index, ref bool nullFlag)
		{
			nullFlag = false;
			return GetByte(reader, index, ref _flag);
		}

		public DateTime GetDateTimeNE(IDataReader reader, int index, ref bool nullFlag)
		{
			nullFlag = false;
			// With SqlServerHandler a null datetime returns DateTime.MinValue and nullFlag stays
			// false.
			return GetDateTime(reader, index, ref _flag);
		}

		public decimal GetDecimalNE(IDataReader reader, int index, ref bool nullFlag)
		{
			nullFlag = false;
			return GetDecimal(reader, index, ref _flag);
		}

		public double GetDoubleNE(IDataReader reader, int index, ref bool nullFlag)
		{
			nullFlag = false;
			return GetDouble(reader, index, ref _flag);
		}

		public System.Guid GetGuidNE(IDataReader reader, int index, ref bool nullFlag)
		{
			nullFlag = false;
			return GetGuid(reader, index, ref _flag);
		}

		public short GetInt16NE(IDataReader reader, int index, ref bool nullFlag)
		{
			nullFlag = false;
			return GetInt16(reader, index, ref _flag);
		}

		public int GetInt32NE(IDataReader reader, int index, ref bool nullFlag)
		{
			nullFlag = false;
			return GetInt32(reader, index, ref _flag);
		}

		public long GetInt64NE(IDataReader reader, int index, ref bool nullFlag)
		{
			nullFlag = false;
			return GetInt64(reader, index, ref _flag);
		}

		public string GetStringNE(IDataReader reader, int index, ref bool nullFlag)
		{
			nullFlag = false;
			return GetString(reader, index, ref _flag);
		}

		#endregion NO EXCEPTIONS NULL EMPTY METHODS

		#region FalseCondition

		public string FalseCondition()
		{
			// A condition no row satisfies, padded with spaces so it can be spliced into a WHERE
			// clause.
			return " 1=0 ";
		}

		#endregion FalseCondition
		public virtual object FormatDateTimeValue(DateTime value)
		{
			return value;
		}

		public virtual string GetDateTimeString(DateTime dateTime)
		{
			return Vallevan.Utils.DateTimeUtil.TToC(dateTime,(byte)0, (byte)0, (byte)0,(byte)0);
		}

		/// <summary>
		/// Every reader the commands return goes through here; the base ignores external and always
		/// wraps in VallevanDataReader.
		/// </summary>
		public virtual IDataReader GetDataReader(IDataReader reader, bool external)
		{
			return new VallevanDataReader(reader);
		}

		public bool ProcessReaderError(System.Exception e, ErrorMask errMask, ref bool dupKey, ref bool fileNotFound, ref bool frgnKey)
		{
			ErrorMask err = ErrorMask.NoMask;
			bool isError = ProcessError(e, ref dupKey, ref fileNotFound, ref frgnKey, ref err);
			// A mask hit wins over the handler's verdict. Example: errMask holding
			// DuplicateKeyError and a SqlException 2627 give err = DuplicateKeyError, so this
			// returns true and the command swallows the error; an unlisted number gives
			// UnknownError and, unless masked, the handler's false, so the command rethrows.
			if ((errMask & err) != 0)
				return true;
			return isError;
		}

		/// <summary>
		/// The base leaves the connection string as is; SqlServer2005Handler appends a MARS
		/// setting.
		/// </summary>
		public virtual string ProcessConnectionString(string cs)
		{
			return cs;
		}

		#region CONNECTIONS AND COMMANDS

		public abstract IDbConnection NewConnection(string cs);

		/// <summary>
		/// The handler already knows its provider, so the name adds nothing to the connection.
		/// </summary>
		public IDbConnection NewConnection(string cs, string providerName)
		{
			return NewConnection(cs);
		}

		public virtual IDbCommand NewCommand(string stmt, IDbConnection connection)
		{
			// The command comes from the connection itself, so it is bound to that connection but
			// gets no transaction here; commands set it when they run.
			IDbCommand command = connection.CreateCommand();
			command.CommandText = stmt;
			return command;
		}

		/// <summary>
		/// Handlers without a command cache build a new command each time.
		/// </summary>
		public virtual IDbCommand NewCommandFromCache(string stmt, IDbConnection connection)
		{
			return NewCommand(stmt, connection);
		}

		#endregion CONNECTIONS AND COMMANDS
	}
}
