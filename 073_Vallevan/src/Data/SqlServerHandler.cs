/*
 * Implements the DBMS handler for SQL Server: it writes values as SQL literals, reads typed
 * columns, classifies SqlException numbers for error masking, and creates connections and
 * commands, the cached ones through a per-handler CommandCacheSpeed. Dates follow one convention:
 * DateTime.MinValue goes to the server as SqlDateTime.MinValue and comes back as
 * DateTime.MinValue. SqlServer2005Handler adds MARS to each connection string and leaves readers
 * open instead of closing them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using Vallevan.Data.CommandCache;

namespace Vallevan.Data
{
	public class SqlServerHandler : SqlBaseHandler, IDbmsHandler
	{


		/// <summary>
		/// SQL Server's lowest datetime value, exposed through EmptyDateTime.
		/// </summary>
		private static DateTime emptyDateTime = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
		public static DateTime EmptyDateTime
		{
			get{return emptyDateTime;}
		}

		#region MAKING CONSTANTS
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
 
		public string ToDbmsConstant(decimal Value)
		{
			// Invariant culture keeps the decimal point a '.', so 1.5 stays "1.5" where a
			// comma-decimal culture would write "1,5".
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
			// Quotes are doubled inside the literal, e.g. it's becomes 'it''s'.
			return "'" + Value.Replace("'","''") + "'";
		}

		public string ToDbmsConstant(DateTime Value)
		{
			// MinValue is below SQL Server's datetime range, so it is sent as
			// SqlDateTime.MinValue; ReadDateTime maps it back.
			if (Value == DateTime.MinValue)
				Value = MinDateTimeValue();
			// Escaped colons force ':' rather than the culture's time separator, and seconds are
			// the smallest unit written, so milliseconds are dropped.
			return "'" + Value.ToString(@"yyyy-MM-dd HH\:mm\:ss", CultureInfo.InvariantCulture).Replace("'","''") + "'";
		}

		public string ToDbmsConstant(System.Guid Value)
		{
			return "'" + Value.ToString().Replace("'","''") + "'";
		}

		public string ToDbmsConstant(bool Value)
		{
			// Booleans become the bit literals 0 and 1.
			if (!Value)
				return "0";
			return "1";
		}
		#endregion MAKING CONSTANTS

		#region TYPE_METHODS (NO EXCEPCTION)

		public override object GetByte(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetByte(index);
			// Convert.DBNull is DBNull.Value, which the base class's NE methods test for.
			return System.Convert.DBNull;
		}

		public override object GetBinary(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
			{
				// Assumes the reader is a VallevanDataReader over a SqlDataReader; any other reader
				// throws an InvalidCastException.
				SqlBinary bin = ((SqlDataReader)((VallevanDataReader)reader).DataReader).GetSqlBinary(index);
				return bin.Value;
			}
			return System.Convert.DBNull;
		}

		public override object GetGuid(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetGuid(index);
			return System.Convert.DBNull;
		}

		public override object GetInt16(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetInt16(index);
			return System.Convert.DBNull;
		}

		public override object GetInt32(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetInt32(index);
			return System.Convert.DBNull;
		}

		public override object GetInt64(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetInt64(index);
			return System.Convert.DBNull;
		}

		public override object GetDecimal(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetDecimal(index);
			return System.Convert.DBNull;
		}

		private DateTime ReadDateTime(IDataReader reader, int index)
		{
			DateTime dt = reader.GetDateTime(index) ;
			// SQL Server's minimum date is read back as DateTime.MinValue, undoing
			// ToDbmsConstant's mapping so values round-trip.
			if (dt==MinDateTimeValue())
				dt = DateTime.MinValue;
			return dt;			
		}

		public override object GetDouble(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetDouble(index);
			return System.Convert.DBNull;
		}

		public override object GetString(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetString(index);
			return System.Convert.DBNull;
		}

		public override object GetDateTime(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return ReadDateTime(reader, index);
			return System.Convert.DBNull;
		}

		public override object GetBoolean(IDataReader reader, int index)
		{
			if (!reader.IsDBNull(index))
				return reader.GetBoolean(index);
			return System.Convert.DBNull;
		}
		#endregion NO_EXCEPTIONS METHODS

		#region NO_EXCEPTIONS RETURNS NULL EMPTY

		public override byte GetByte(IDataReader reader, int index, ref bool nullFlag)
		{
			// The assignment inside the if both sets the caller's flag and picks the branch.
			if (nullFlag=reader.IsDBNull(index))
				return 0;
			return reader.GetByte(index);
		}

		public override byte[] GetBinary(IDataReader reader, int index, ref bool nullFlag)
		{
			if (nullFlag= reader.IsDBNull(index))
				return new byte[] {};
			// Same cast as in the object overload, with the same reader requirement.
			SqlBinary bin = ((SqlDataReader)((VallevanDataReader)reader).DataReader).GetSqlBinary(index);
			return bin.Value;
		}

		public override Guid GetGuid(IDataReader reader, int index, ref bool nullFlag)
		{
			if (nullFlag= reader.IsDBNull(index))
				return new Guid();
			return reader.GetGuid(index);
		}

		public override short GetInt16(IDataReader reader, int index, ref bool nullFlag)
		{
			if (nullFlag=reader.IsDBNull(index))
				return 0;
			return reader.GetInt16(index);
		}

		public override int GetInt32(IDataReader reader, int index, ref bool nullFlag)
		{
			if (nullFlag=reader.IsDBNull(index))
				return 0;
			return reader.GetInt32(index);
		}

		public override long GetInt64(IDataReader reader, int index, ref bool nullFlag)
		{
			if (nullFlag=reader.IsDBNull(index))
				return 0;
			return reader.GetInt64(index);
		}

		public override decimal GetDecimal(IDataReader reader, int index, ref bool nullFlag)
		{
			if (nullFlag=reader.IsDBNull(index))
				return 0.0M;
			return reader.GetDecimal(index);
		}

		public override double GetDouble(IDataReader reader, int index, ref bool nullFlag)
		{
			if (nullFlag=reader.IsDBNull(index))
				return 0.0;
			return reader.GetDouble(index);
		}

		public override string GetString(IDataReader reader, int index, ref bool nullFlag)
		{
			if (nullFlag=reader.IsDBNull(index))
				return "";
			return reader.GetString(index);
		}

		public override DateTime GetDateTime(IDataReader reader, int index, ref bool nullFlag)
		{
			if (nullFlag=reader.IsDBNull(index))
				return new DateTime(System.Data.SqlTypes.SqlDateTime.MinValue.TimeTicks);
			return  ReadDateTime(reader, index);
		}

		public override bool GetBoolean(IDataReader reader, int index, ref bool nullFlag)
		{
			if (nullFlag=reader.IsDBNull(index))
				return false;
			return reader.GetBoolean(index);
		}
		#endregion METHODS_NO_EXCEPTIONS RETURNS NULL EMPTY

		#region ADONET SPECIFIC METHODS
		public override bool ProcessError(System.Exception e, ref bool dupKey, ref bool fileNotFound, ref bool frgnKey, ref ErrorMask errCode)
		{		
			SqlException sqlException = e as SqlException;

			// Anything other than a SqlException is rethrown here, inside ProcessReaderError, so
			// errMask never applies to it.
			if (sqlException==null)
				throw e;

			// Each classified number sets one ref flag and errCode; every path returns false, so
			// only a match against errMask in ProcessReaderError turns an error into a tolerated
			// one.
			switch (sqlException.Number)
			{
				case 2601:
				case 2627:// Duplicate
					dupKey = true;
					errCode = ErrorMask.DuplicateKeyError;
					break;
					
				case 547:// ForeignKey
					frgnKey = true;
					errCode = ErrorMask.ForeignKeyError;
					break;

				case 208:// Table not found
				case 3701:
				case 3703:
				case 3728:
				case 3731:
				case 3733:
				case 4902:
					fileNotFound = true;
					errCode = ErrorMask.FileNotFound;
					break;

				// These numbers set no flag and leave errCode as ProcessReaderError set it,
				// NoMask.
				case 503:
				case 8106:
					break;

				default:
					// Unlisted numbers are classed UnknownError, so callers can still mask them as
					// a group.
					errCode = ErrorMask.UnknownError;
					return false;
			}
			return false;

		}

		// Devuelve un comando dependiendo el proveedor de datos
		public override IDbCommand NewCommandFromCache(string stmt, IDbConnection connection)
		{
			// Commands come from m_Cache, which was given a SqlCommandProvider to build them.
			return m_Cache.GetCommand(stmt, connection);
		}

		public override IDbCommand NewCommand(string stmt, IDbConnection connection)
		{
			return new SqlCommand(stmt,(SqlConnection)connection);
		}

		// Devuelve una conexion dependiendo el proveedor de datos
		public override IDbConnection NewConnection(string cs)
		{
			return new SqlConnection(cs);
		}

		public DateTime MinDateTimeValue()
		{
			return System.Data.SqlTypes.SqlDateTime.MinValue.Value;
		}
		public string GetUserStmt()
		{
			// user_name() returns the database user name of the current connection; ServerUserId
			// runs it with ExecuteScalar.
			return "Select user_name()";
		}

		/// <summary>
		/// Called before every ReadWriteCommand execution; nothing needs preparing for SQL Server.
		/// </summary>
		public void PrepareExecuteCommand(IDbCommand dbCommand)
		{
			
		}

		/// <summary>
		/// Instance field, so each handler keeps its own command cache; DisposeReaders disposes it.
		/// </summary>
		ICommandCache m_Cache =  new CommandCacheSpeed(new SqlCommandProvider());
		
		public void DisposeReaders()
		{
			m_Cache.Dispose();
		}

		public virtual void CloseReader(IDataReader dataReader)
		{
			// The base behaviour closes the reader; SqlServer2005Handler overrides this to keep
			// readers open.
			dataReader.Close();
		}

		public override IDataReader GetDataReader(IDataReader reader, bool external)
		{
			// External readers get SqlVallevanExternalDataReader; others get the base
			// VallevanDataReader wrapper.
			if (!external)
				return base.GetDataReader(reader, external);
			return new SqlVallevanExternalDataReader(reader);
		}
		#endregion ADONET SPECIFIC METHODS
	}

	public class SqlServer2005Handler:SqlServerHandler
	{
		public override void CloseReader(IDataReader dataReader)
		{
			// No se hace nada porque una de las grandes mejoras del ADONET2 (por ahora solo para SqlServer)
			// es la posibilidad de usar mas de un DataReader por conexion (MARS)
		}

		public override string ProcessConnectionString(string cs)
		{
			// Example: "Server=s;Database=d" becomes
			// "Server=s;Database=d;MultipleActiveResultSets=true"; a string already holding the
			// exact text MultipleActiveResultsets is left as is.
			if (cs.IndexOf("MultipleActiveResultsets")<0)
				cs+=";MultipleActiveResultSets=true";
			return cs;
		}

		public override IDbConnection NewConnection(string cs)
		{
			// Every new connection passes through ProcessConnectionString, so MARS is on even if
			// the caller's string lacked it.
			cs = ProcessConnectionString(cs);
			return new SqlConnection(cs);
		}
	}
}
