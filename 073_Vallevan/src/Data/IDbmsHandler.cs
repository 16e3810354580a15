/*
 * Declares what the data layer needs from a database handler. It also gives five of the null-flag
 * readers an out form; each one sets the flag to false and then forwards to the ref overload of
 * the same name.
 */
using System;
using System.Data;

namespace Vallevan.Data
{
	/// <summary>
	/// What the data layer asks of a database handler: its connections and commands, reader
	/// management, error classification and the typed readers the adapters use through Db.
	/// </summary>
	public interface IDbmsHandler
	{
		IDbConnection NewConnection(string connectionString);
		IDbConnection NewConnection(string connectionString, string providerName);
		/// <summary>
		/// DataStore calls this with an empty statement on a connection it never opens, only to get
		/// a command that creates the provider's parameters.
		/// </summary>
		IDbCommand NewCommand(string stmt, IDbConnection connection);
		IDbCommand NewCommandFromCache(string stmt, IDbConnection connection);
		void PrepareExecuteCommand(IDbCommand dbCommand);

		IDataReader GetDataReader(IDataReader reader, bool external);
		void CloseReader(IDataReader dataReader);
		void DisposeReaders();

		bool ProcessReaderError(System.Exception e, ErrorMask errMask, ref bool dupKey, ref bool fileNotFound, ref bool frgnKey);

		string GetUserStmt();
		DateTime MinDateTimeValue();
		object FormatDateTimeValue(DateTime value);
		/// <summary>
		/// DataStore.ValueList passes each list value through this, so the handler decides how the
		/// values are quoted and escaped.
		/// </summary>
		string ToDbmsConstant(string Value);
		/// <summary>
		/// DataStore.ValueList returns this text on its own for an empty list, in place of the
		/// prefix and suffix.
		/// </summary>
		string FalseCondition();

		object GetString(IDataReader reader, int index);
		object GetInt32(IDataReader reader, int index);
		object GetDateTime(IDataReader reader, int index);
		object GetBoolean(IDataReader reader, int index);
		object GetBinary(IDataReader reader, int index);
		object GetStringNE(IDataReader reader, int index);
		string GetString(IDataReader reader, int index, ref bool nullFlag);
		int GetInt32(IDataReader reader, int index, ref bool nullFlag);
		DateTime GetDateTime(IDataReader reader, int index, ref bool nullFlag);
		bool GetBoolean(IDataReader reader, int index, ref bool nullFlag);
		byte[] GetBinary(IDataReader reader, int index, ref bool nullFlag);
		string GetStringNE(IDataReader reader, int index, ref bool nullFlag);
	}

	/// <summary>
	/// The null-flag readers in the form some adapters call them, with out instead of ref.
	/// </summary>
	public static class DbmsHandlerReaders
	{
		/// <summary>
		/// The interface overloads take ref, so a call written with out can only bind to these
		/// wrappers; the same call written with ref goes straight to the interface.
		/// </summary>
		public static string GetString(this IDbmsHandler db, IDataReader reader, int index, out bool nullFlag)
		{
			// An out parameter has to be assigned before it can be passed by ref, so false is the
			// value the handler receives.
			nullFlag = false;
			return db.GetString(reader, index, ref nullFlag);
		}

		public static int GetInt32(this IDbmsHandler db, IDataReader reader, int index, out bool nullFlag)
		{
			nullFlag = false;
			return db.GetInt32(reader, index, ref nullFlag);
		}

		public static DateTime GetDateTime(this IDbmsHandler db, IDataReader reader, int index, out bool nullFlag)
		{
			nullFlag = false;
			return db.GetDateTime(reader, index, ref nullFlag);
		}

		public static bool GetBoolean(this IDbmsHandler db, IDataReader reader, int index, out bool nullFlag)
		{
			nullFlag = false;
			return db.GetBoolean(reader, index, ref nullFlag);
		}

		public static byte[] GetBinary(this IDbmsHandler db, IDataReader reader, int index, out bool nullFlag)
		{
			nullFlag = false;
			return db.GetBinary(reader, index, ref nullFlag);
		}
	}
}
