/*
 * Adapts a DB2 database to the data layer's generic handler interface. The ToDbmsConstant
 * overloads turn .NET values into DB2 SQL literals. The Get overloads read reader columns back,
 * either boxing nulls as DBNull or returning a type default and setting a null flag. ProcessError
 * maps DB2 native error codes onto the caller's flags. Commands come from a per-handler command
 * cache. A static constructor looks at the installed IBM provider's file version to pick the name
 * of the non-public connection method that PrepareExecuteCommand invokes by reflection before a
 * command runs.
 */
namespace Vallevan.Data
{
using System;
using System.Data;
using System.Data.SqlTypes;
using Vallevan.Utils;
using Vallevan.Data;
using Vallevan.Data.CommandCache;
using IBM.Data.DB2;
using System.Text;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;

public class Db2Handler : SqlBaseHandler, IDbmsHandler 
{
	/// <summary>
	/// Chunk size in bytes for each GetBytes call when reading a binary column.
	/// </summary>
	private const int MAX_BYTES=512;
	/// <summary>
	/// Set to SqlDateTime.MinValue once in the static constructor and exposed through
	/// EmptyDateTime.
	/// </summary>
	private static DateTime emptyDateTime;
	/// <summary>
	/// Name of the non-public DB2Connection instance method that PrepareExecuteCommand invokes; it
	/// depends on the provider build.
	/// </summary>
	static private string m_SetFechingMethodName;
	/// <summary>
	/// Runs once per AppDomain before first use. It keeps the default name unless the provider
	/// version is 8.1 with a matched build, or is later than 8.1. For example, major 8, minor 1
	/// with a build from 2 to 5 keeps the default.
	/// </summary>
	static Db2Handler() 
	{
		Assembly asm = null;
		FileVersionInfo fileVersion;
		emptyDateTime = SqlDateTime.MinValue.Value;
		m_SetFechingMethodName = "SetStateFetchingFalse";
		// getting NET Provider version
		asm = typeof(DB2Connection).Assembly;

		// Reads the version resource of the provider DLL on disk, so the result follows the file
		// actually loaded.
		fileVersion = FileVersionInfo.GetVersionInfo(asm.Location);
		if (fileVersion.FileMajorPart == 8 && fileVersion.FileMinorPart == 1)
		{
			if (fileVersion.FileBuildPart == 1 && fileVersion.FileBuildPart == 1)
				m_SetFechingMethodName = "l";
			else     
			if (fileVersion.FileBuildPart >= 6 && fileVersion.FileBuildPart < 9)
				m_SetFechingMethodName = "j";
			else if (fileVersion.FileBuildPart == 9)
				m_SetFechingMethodName = "k";
			else if (fileVersion.FileBuildPart == 10)
				m_SetFechingMethodName = "l";
			else if (fileVersion.FileBuildPart >= 11 && fileVersion.FileBuildPart < 14)
				m_SetFechingMethodName = "i";
			else if (fileVersion.FileBuildPart >= 14)
				m_SetFechingMethodName = "l";
		}
		else if (fileVersion.FileMajorPart == 8 && fileVersion.FileMinorPart > 1 || fileVersion.FileMajorPart > 8)
			m_SetFechingMethodName = "k";
	}

	public static DateTime EmptyDateTime 
	{
		get
		{
			return emptyDateTime;
		}
	}

	#region to DBMS format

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
		// Doubles embedded quotes, so it's becomes 'it''s'.
		return "'" + Value.Replace("'", "''") + "'";
	}

	public string ToDbmsConstant(DateTime Value)
	{
		if (Value == DateTime.MinValue)
			Value = MinDateTimeValue();
		// A value with no time part is emitted as DATE('yyyy-MM-dd'). Anything else becomes
		// TIMESTAMP('yyyy-MM-dd-HH.mm.ss') with seconds as the finest unit, so fractional seconds
		// are dropped.
		if (DateTimeUtil.ResetTime(Value) == Value)
			return "DATE('" + Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "')";
		else
			return "TIMESTAMP('" + Value.ToString("yyyy-MM-dd-HH\\.mm\\.ss", CultureInfo.InvariantCulture) + "')";
	}

	public string ToDbmsConstant(System.Guid Value)
	{
		return "'" + Value.ToString().Replace("'", "''") + "'";
	}

	public string ToDbmsConstant(bool Value)
	{
		// Booleans are stored numerically; GetBoolean reads them back as decimal greater than
		// zero.
		return (Value) ? "1" : "0";
	}

	#endregion		

	#region from DBMS format, GetFunctions

	public override object GetByte(IDataReader reader, int index)
	{
		if (!reader.IsDBNull(index))
			return reader.GetByte(index);

		return DBNull.Value;
	}

	public override object GetBinary(IDataReader reader, int index)
	{
		return ReadBlob(reader, index);
	}

	public override object GetGuid(IDataReader reader, int index)
	{
		if (!reader.IsDBNull(index))
			// Guid is read as string
			return new Guid(reader.GetString(index));
		return DBNull.Value;
	}

	public override object GetInt16(IDataReader reader, int index)
	{
		if (!reader.IsDBNull(index))
			return reader.GetInt16(index);

		return DBNull.Value;
	}

	public override object GetInt32(IDataReader reader, int index)
	{
		if (!reader.IsDBNull(index))
			return reader.GetInt32(index);

		return DBNull.Value;
	}

	public override object GetInt64(IDataReader reader, int index)
	{
		if (!reader.IsDBNull(index))
			return reader.GetInt64(index);

		return DBNull.Value;
	}

	public override object GetDecimal(IDataReader reader, int index)
	{
		if (!reader.IsDBNull(index))
			return reader.GetDecimal(index);

		return DBNull.Value;
	}

	public override object GetDouble(IDataReader reader, int index)
	{
		if (!reader.IsDBNull(index))
			return reader.GetDouble(index);

		return DBNull.Value;
	}

	public override object GetString(IDataReader reader, int index)
	{
		if (!reader.IsDBNull(index))
			return reader.GetString(index);

		return DBNull.Value;
	}

	public override object GetDateTime(IDataReader reader, int index)
	{
		if (!reader.IsDBNull(index))
			return reader.GetDateTime(index);

		return DBNull.Value;
	}

	public override object GetBoolean(IDataReader reader, int index)
	{
		// Any positive stored number reads as true; zero and negatives read as false.
		if (!reader.IsDBNull(index))
			return reader.GetDecimal(index) > 0;

		return DBNull.Value;
	}

	// NON Null, ..., WithNull

	public override byte GetByte(IDataReader reader, int index, ref bool nullFlag)
	{
		// The null test is assigned to nullFlag inside the condition, so the flag is always set,
		// and the type default is returned for null.
		return ((nullFlag = reader.IsDBNull(index)) ? (byte)0 : reader.GetByte(index));
	}

	public override byte[] GetBinary(IDataReader reader, int index, ref bool nullFlag)
	{
		return ReadBlob(reader, index, ref nullFlag);
	}

	private byte[] ReadBlob(IDataReader reader, int index)
	{
		bool nullFlag = false;
		return ReadBlob(reader, index, ref nullFlag);
	}

	private byte[] ReadBlob(IDataReader reader, int index, ref bool nullFlag)
	{
		long retval = 0;
		// Starts empty, so a non-null column with zero bytes also returns an empty array.
		Byte[] overallValue = new Byte[0];
		Byte[] resultValue = new Byte[0];

		// Null also yields an empty array, so only nullFlag tells null from empty. The object
		// overload GetBinary discards the flag and never returns DBNull.
		if ((nullFlag = reader.IsDBNull(index)))
			return new Byte[0];
			
		Byte[] tmpValue = new Byte[MAX_BYTES];  // This is the result buffer
		long startIndex = 0;

		// Loops until GetBytes returns 0. For a 1200-byte value the reads return 512, 512 and 176,
		// then 0, and startIndex ends at 1200.
		while ((retval = reader.GetBytes(index, startIndex, tmpValue, 0, MAX_BYTES)) > 0)
		{
			// Each pass allocates a buffer sized to the bytes so far plus this chunk and copies
			// both in. Only retval bytes are taken from tmpValue, so a short last chunk adds no
			// stale bytes.
			resultValue = new Byte[retval + overallValue.Length];
			Array.Copy(overallValue, 0, resultValue, 0, overallValue.Length);
			Array.Copy(tmpValue, 0, resultValue, overallValue.Length, retval);
			overallValue = new Byte[resultValue.Length];
			resultValue.CopyTo(overallValue, 0);
			startIndex += retval;
		}

		return overallValue;
	}

	public override short GetInt16(IDataReader reader, int index, ref bool nullFlag)
	{
		return ((nullFlag = reader.IsDBNull(index)) ? (short)0 : reader.GetInt16(index));
	}

	public override int GetInt32(IDataReader reader, int index, ref bool nullFlag)
	{
		return ((nullFlag = reader.IsDBNull(index)) ? 0 : reader.GetInt32(index));
	}

	public override long GetInt64(IDataReader reader, int index, ref bool nullFlag)
	{
		return ((nullFlag = reader.IsDBNull(index)) ? 0 : reader.GetInt64(index));
	}

	public override decimal GetDecimal(IDataReader reader, int index, ref bool nullFlag)
	{
		return ((nullFlag = reader.IsDBNull(index)) ? 0 : reader.GetDecimal(index));
	}

	public override Guid GetGuid(IDataReader reader, int index, ref bool nullFlag)
	{
		return ((nullFlag = reader.IsDBNull(index)) ? new Guid() : new Guid(reader.GetString(index)));
	}

	public override double GetDouble(IDataReader reader, int index, ref bool nullFlag)
	{
		return ((nullFlag = reader.IsDBNull(index)) ? 0 : reader.GetDouble(index));
	}

	public override string GetString(IDataReader reader, int index, ref bool nullFlag)
	{
		return ((nullFlag = reader.IsDBNull(index)) ? "" : reader.GetString(index));
	}

	public override DateTime GetDateTime(IDataReader reader, int index, ref bool nullFlag)
	{
		// A null reads as the same SqlDateTime minimum that EmptyDateTime exposes.
		return ((nullFlag = reader.IsDBNull(index)) ? SqlDateTime.MinValue.Value : reader.GetDateTime(index));
	}

	public override bool GetBoolean(IDataReader reader, int index, ref bool nullFlag)
	{
		return ((nullFlag = reader.IsDBNull(index)) ? false : (reader.GetDecimal(index) > 0));
	}
	#endregion

	#region Error handling

	/// <summary>
	/// Reports the outcome only through the ref flags and errCode, and returns false in every case
	/// that does not throw. Unrecognised native codes leave the flags untouched.
	/// </summary>
	public override bool ProcessError(Exception e, ref bool dupKey, ref bool fileNotFound, ref bool frgnKey, ref ErrorMask errCode)
	{
		DB2Exception dbe = (e as DB2Exception);
		// Exceptions that are not from DB2 are rethrown to the caller.
		if (dbe == null)
			throw e;

		// Only the first error in the collection is classified.
		DB2Error err = dbe.Errors[0];
		switch (err.NativeError)
		{
			case -803: // duplicate key
				dupKey = true;
				errCode = ErrorMask.DupKey;
				break;
			case -204: // database object not found
				fileNotFound = true;
				errCode = ErrorMask.FileNotFound;
				break;
			case -530: // foreign key violation
				frgnKey = true;
				errCode = ErrorMask.FrgnKey;
				break;
			default:
				return false;
		}
		return false;
	}

	#endregion

	#region Connections and commands

	public override IDbConnection NewConnection(string cs)
	{
		return new DB2Connection(cs);
	}

	/// <summary>
	/// Commands are kept per thread by statement text and disposed by DisposeReaders.
	/// </summary>
	ICommandCache m_Cache = new CommandCacheSpeed(new Db2CommandProvider());

	/// <summary>
	/// Returns a command from m_Cache for this statement text and connection rather than building a
	/// new one each time.
	/// </summary>
	public override IDbCommand NewCommandFromCache(string stmt, IDbConnection connection)
	{
		return m_Cache.GetCommand(stmt, connection);
	}

	#endregion

	#region Reader management

	/// <summary>
	/// Disposes the whole cache, so every cached command goes with it, not just readers.
	/// </summary>
	public void DisposeReaders()
	{
		m_Cache.Dispose();
	}

	/// <summary>
	/// Does nothing; readers need no DB2-specific closing here.
	/// </summary>
	public void CloseReader(IDataReader dataReader)
	{
	}

	#endregion

	#region Date/time management

	/// <summary>
	/// ToDbmsConstant swaps DateTime.MinValue for this value. It differs from the SqlDateTime
	/// minimum used when a null date is read.
	/// </summary>
	public DateTime MinDateTimeValue()
	{
		return DateTime.MinValue;
	}

	#endregion

	#region Low level operations
	/// <summary>
	/// The method is found by the name chosen in the static constructor and is invoked on the
	/// command's connection. That connection must be a DB2Connection. If no such method exists in
	/// the loaded provider, InvokeMember throws MissingMethodException.
	/// </summary>
	public void PrepareExecuteCommand(IDbCommand dbCommand)
	{
		//performs SetStateFetchingFalse() 
		typeof(DB2Connection).InvokeMember(m_SetFechingMethodName,
			BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.Instance,
			Type.DefaultBinder,
			dbCommand.Connection,
			null);
	}

	/// <summary>
	/// Does nothing; no info-message handler is attached for DB2.
	/// </summary>
	public void AddInfoHandler(IDbConnection connection, object readInfoMessageHandler)
	{}

	/// <summary>
	/// Always returns an empty string.
	/// </summary>
	public string GetUserStmt()
	{
		return "";
	}
	#endregion
}

/// <summary>
/// Makes DB2 commands for the command cache; the connection must be a DB2Connection.
/// </summary>
public class Db2CommandProvider : ICommandProvider
{
	public IDbCommand GetCommand(string stmt, IDbConnection connection)
	{
		// Uses the statement as the command text and casts the connection directly, so any other
		// connection type throws InvalidCastException.
		return new DB2Command(stmt, (DB2Connection)connection);
	}
}
}
