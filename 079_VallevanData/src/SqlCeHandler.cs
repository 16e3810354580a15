/*
 * Adapts SQL Server Compact to the shared DBMS handler contract: it renders SQL literal constants,
 * reads typed column values from data readers, sorts SqlCe exceptions into flags and ErrorMask
 * codes, and creates connections and commands. Readers come in two families: object-returning
 * getters yield DBNull.Value for NULL, while ref-nullFlag getters return a placeholder and set the
 * flag. Integer and decimal getters fall back to ReadNumeric or ReadFloat when the provider's
 * typed accessor throws InvalidCastException. A stored date equal to MinDateTimeValue (1753-01-01)
 * is read back as DateTime.MinValue, the value EmptyDateTime also exposes.
 */
namespace Vallevan.Data {

	using Vallevan.Data.CommandCache;
	using System;
	using System.Data;
	using System.Data.SqlServerCe;
	using System.Globalization;

	public class SqlCeHandler: SqlBaseHandler, IDbmsHandler {
		/// <summary>
		/// Takes a full connection string for SqlCeEngine; exceptions from CreateDatabase are
		/// caught and discarded, so the method returns normally either way, and the engine is
		/// disposed in finally on both paths.
		/// </summary>
		public static void CreateDataBase(string ConnStr) {
			string sPath = ConnStr;
			SqlCeEngine mEng = new SqlCeEngine(sPath);
			try {
				mEng.CreateDatabase();
			}
			catch {
			}
			finally {
				mEng.Dispose();
			}
		}

		/// <summary>
		/// Метод создания новой базы данных
		/// </summary>
		/// <param name="Path">Физичкский путь к создаваемой базе данных</param>
		/// <param name="PassWord">Пароль безопасности базы данных</param>
		public static void CreateDataBase(string Path, string PassWord) {

			// Удаляю технологическую базу
			if (System.IO.File.Exists(Path)) {
				// Deleting first means a database already at Path is replaced by an empty new one.
				System.IO.File.Delete(Path);
			}

			// Создаю Connection String
			string ConnectionString = "Data Source = "
				+ Path + "; Password = " + PassWord + ";";

			// Создаю и настраиваю объект для создания новой базы				
			SqlCeEngine eng = new SqlCeEngine(ConnectionString);
			eng.CreateDatabase();
			eng.Dispose();
		}

		static private DateTime emptyDateTime = DateTime.MinValue;

		/// <summary>
		/// DateTime.MinValue, the same value ReadDateTime returns for the 1753 floor and the
		/// nullFlag date getter returns for NULL.
		/// </summary>
		public static DateTime EmptyDateTime {
			get {
				return (emptyDateTime);
			}
		}


		public void AddInfoHandler(IDbConnection connection, object readInfoMessageHandler) {
		}

		public string ToDbmsConstant(short Value) {
			return (Value.ToString());
		}

		public string ToDbmsConstant(int Value) {
			return (Value.ToString());
		}

		public string ToDbmsConstant(long Value) {
			return (Value.ToString());
		}

		/// <summary>
		/// Invariant culture keeps the decimal separator a period, e.g. 1234.5 renders as 1234.5
		/// even where the current culture would write 1234,5.
		/// </summary>
		public string ToDbmsConstant(decimal Value) {
			return (Value.ToString(CultureInfo.InvariantCulture));
		}

		public string ToDbmsConstant(float Value) {
			return (Value.ToString(CultureInfo.InvariantCulture));
		}

		public string ToDbmsConstant(double Value) {
			return (Value.ToString(CultureInfo.InvariantCulture));
		}

		public string ToDbmsConstant(string Value) {
			// Single quotes are doubled and the result wrapped in quotes, e.g. it's becomes
			// 'it''s'; a null Value throws NullReferenceException from Replace.
			return ("'" + Value.Replace("'", "''") + "'");
		}

		public string ToDbmsConstant(System.DateTime Value) {
			// Dates are written as 'yyyy-MM-dd HH:mm:ss'; fractional seconds are dropped, and the
			// escaped colons stay colons whatever the culture.
			return ("'" + Value.ToString(@"yyyy-MM-dd HH\:mm\:ss", CultureInfo.InvariantCulture) + "'");
		}

		/// <summary>
		/// Guid text uses the default hyphenated 32-digit format, wrapped in quotes.
		/// </summary>
		public string ToDbmsConstant(System.Guid Value) {
			return ("'" + Value.ToString().Replace("'", "''") + "'");
		}

		/// <summary>
		/// Booleans become the literals 1 and 0.
		/// </summary>
		public string ToDbmsConstant(bool Value) {
			return (Value ? "1" : "0");
		}

		/// <summary>
		/// Object-returning getters yield DBNull.Value for a NULL column and otherwise the boxed
		/// typed value.
		/// </summary>
		public override object GetByte(IDataReader reader, int index) {
			return (reader.IsDBNull(index) ? (object)DBNull.Value : reader.GetByte(index));
		}

		/// <summary>
		/// The value is returned as the reader gives it, with no cast to byte[].
		/// </summary>
		public override object GetBinary(IDataReader reader, int index) {
			return (reader.IsDBNull(index) ? (object)DBNull.Value : reader.GetValue(index));
		}

		public override object GetGuid(IDataReader reader, int index) {
			return (reader.IsDBNull(index) ? (object)DBNull.Value : reader.GetGuid(index));
		}

		public override object GetInt16(IDataReader reader, int index) {
			try {
				return (reader.IsDBNull(index) ? (object)DBNull.Value : reader.GetInt16(index));
			}
			catch (InvalidCastException) {
				// Reached when the provider's typed accessor rejects the column type; ReadNumeric
				// widens to decimal and Convert.ToInt16 rounds to nearest even and range-checks,
				// e.g. 12.5 gives 12 and 40000 throws OverflowException.
				return Convert.ToInt16(ReadNumeric(reader, index));
			}
		}

		public override object GetInt32(IDataReader reader, int index) {
			try {
				return (reader.IsDBNull(index) ? (object)DBNull.Value : reader.GetInt32(index));
			}
			catch (InvalidCastException) {
				return Convert.ToInt32(ReadNumeric(reader, index));
			}
		}

		public override object GetInt64(IDataReader reader, int index) {
			try {
				return (reader.IsDBNull(index) ? (object)DBNull.Value : reader.GetInt64(index));
			}
			catch (InvalidCastException) {
				return Convert.ToInt64(ReadNumeric(reader, index));
			}
		}

		public override object GetDecimal(IDataReader reader, int index) {
			try {
				return (reader.IsDBNull(index) ? (object)DBNull.Value : reader.GetDecimal(index));
			}
			catch (InvalidCastException) {
				// new decimal(double) throws OverflowException for NaN, infinity or values outside
				// decimal range.
				return (new decimal(this.ReadFloat(reader, index)));
			}
		}

		/// <summary>
		/// Accepts only decimal, int and byte columns, widening each to decimal; any other field
		/// type throws InvalidCastException naming the type, which leaves the calling getter
		/// because it is thrown inside that getter's catch block.
		/// </summary>
		private decimal ReadNumeric(IDataReader reader, int index) {
			Type type = reader.GetFieldType(index);
			if (type == typeof(decimal)) {
				return (reader.GetDecimal(index));
			}
			if (type == typeof(int)) {
				return (reader.GetInt32(index));
			}
			if (type == typeof(byte)) {
				return (reader.GetByte(index));
			}
			throw new InvalidCastException("Type returned " + type.ToString());
		}

		/// <summary>
		/// Accepts double and float columns; anything else throws InvalidCastException with no
		/// message.
		/// </summary>
		private double ReadFloat(IDataReader reader, int index) {
			Type type = reader.GetFieldType(index);
			if (type == typeof(double)) {
				return (reader.GetDouble(index));
			}
			if (type == typeof(float)) {
				return (reader.GetFloat(index));
			}
			throw new InvalidCastException();
		}

		/// <summary>
		/// A stored 1753-01-01 00:00:00 reads as 0001-01-01, so an empty date kept at the DBMS
		/// floor comes back as the empty value; any other date passes through unchanged.
		/// </summary>
		private DateTime ReadDateTime(IDataReader reader, int index) {
			DateTime value = reader.GetDateTime(index);
			return (value == this.MinDateTimeValue() ? DateTime.MinValue : value);
		}

		/// <summary>
		/// Doubles, strings and booleans have no fallback; a mismatched column type throws from the
		/// reader.
		/// </summary>
		public override object GetDouble(IDataReader reader, int index) {
			return (reader.IsDBNull(index) ? (object)DBNull.Value : reader.GetDouble(index));
		}

		public override object GetString(IDataReader reader, int index) {
			return (reader.IsDBNull(index) ? (object)DBNull.Value : reader.GetString(index));
		}

		public override object GetDateTime(IDataReader reader, int index) {
			return (reader.IsDBNull(index) ? (object)DBNull.Value : this.ReadDateTime(reader, index));
		}

		public override object GetBoolean(IDataReader reader, int index) {
			return (reader.IsDBNull(index) ? (object)DBNull.Value : reader.GetBoolean(index));
		}

		/// <summary>
		/// The nullFlag overloads assign the flag inside the condition and return a placeholder for
		/// NULL (0, empty array, empty Guid, string.Empty, DateTime.MinValue or false), so callers
		/// must test nullFlag to tell NULL from a real zero or empty value.
		/// </summary>
		public override byte GetByte(IDataReader reader, int index, ref bool nullFlag) {
			return ((nullFlag = reader.IsDBNull(index)) ? (byte)0 : reader.GetByte(index));
		}

		/// <summary>
		/// The cast requires the column to hold a byte array; other values throw
		/// InvalidCastException.
		/// </summary>
		public override byte[] GetBinary(IDataReader reader, int index, ref bool nullFlag) {
			return ((nullFlag = reader.IsDBNull(index)) ? new byte[0] : (byte[])reader.GetValue(index));
		}

		public override Guid GetGuid(IDataReader reader, int index, ref bool nullFlag) {
			return ((nullFlag = reader.IsDBNull(index)) ? new Guid() : reader.GetGuid(index));
		}

		/// <summary>
		/// NULL is tested before the try, so the fallback conversion only runs on non-NULL values.
		/// </summary>
		public override short GetInt16(IDataReader reader, int index, ref bool nullFlag) {
			if (nullFlag = reader.IsDBNull(index)) {
				return (0);
			}
			try {
				return (reader.GetInt16(index));
			}
			catch (InvalidCastException) {
				return Convert.ToInt16(this.ReadNumeric(reader, index));
			}
		}

		public override int GetInt32(IDataReader reader, int index, ref bool nullFlag) {
			if (nullFlag = reader.IsDBNull(index)) {
				return (0);
			}
			try {
				return (reader.GetInt32(index));
			}
			catch (InvalidCastException) {
				return Convert.ToInt32(this.ReadNumeric(reader, index));
			}
		}

		public override long GetInt64(IDataReader reader, int index, ref bool nullFlag) {
			if (nullFlag = reader.IsDBNull(index)) {
				return (0);
			}
			try {
				return (reader.GetInt64(index));
			}
			catch (InvalidCastException) {
				return Convert.ToInt64(this.ReadNumeric(reader, index));
			}
		}

		public override decimal GetDecimal(IDataReader reader, int index, ref bool nullFlag) {
			if (nullFlag = reader.IsDBNull(index)) {
				return (0);
			}
			try {
				return (reader.GetDecimal(index));
			}
			catch (InvalidCastException) {
				return (new decimal(this.ReadFloat(reader, index)));
			}
		}

		public override double GetDouble(IDataReader reader, int index, ref bool nullFlag) {
			return ((nullFlag = reader.IsDBNull(index)) ? (double)0 : reader.GetDouble(index));
		}

		public override string GetString(IDataReader reader, int index, ref bool nullFlag) {
			return ((nullFlag = reader.IsDBNull(index)) ? string.Empty : reader.GetString(index));
		}

		public override DateTime GetDateTime(IDataReader reader, int index, ref bool nullFlag) {
			return ((nullFlag = reader.IsDBNull(index)) ? DateTime.MinValue : this.ReadDateTime(reader, index));
		}

		public override bool GetBoolean(IDataReader reader, int index, ref bool nullFlag) {
			return ((nullFlag = reader.IsDBNull(index)) ? false : reader.GetBoolean(index));
		}
		/// <summary>
		/// Метод обработки ошибок базы данных
		/// </summary>
		/// <param name="e">Код ошибки (Object)</param>
		/// <param name="dupKey">Нарушение уникальности ключа (возвращается как побочный эффект)</param>
		/// <param name="fileNotFound">База данных не обнаружена (возвращается как побочный эффект)</param>
		/// <param name="frgnKey">Нарушение целостности данных (возвращается как побочный эффект)</param>
		/// <param name="errCode">Код ошибки. В случае если произошел сбой системы, код равен 32 (возвращается как побочный эффект)</param>
		/// <returns>Пытаться обработать ошибку</returns>
		public override bool ProcessError(Exception e, ref bool dupKey, ref bool fileNotFound, ref bool frgnKey, ref ErrorMask errCode) {
			// Anything other than SqlCeException is rethrown.
			System.Data.SqlServerCe.SqlCeException cndBdEx = e as System.Data.SqlServerCe.SqlCeException;
			if (cndBdEx == null) {
				throw e;
			}
			// HResult picks the group and NativeError refines it; flags are only ever set to true,
			// so callers must pass them in cleared.
			switch (cndBdEx.HResult) {
				case 2601:
				case 2627:
				case -2147217873:
					// E.g. HResult 2627 with NativeError 25030 sets dupKey and ERR_DB_PK;
					// NativeError 25026 sets frgnKey and ERR_DB_FK; any other native code yields
					// ERR_DB_SYSTEM.
					if (cndBdEx.NativeError == 25016 || cndBdEx.NativeError == 25030) {
						dupKey = true;
						errCode = ErrorMask.ERR_DB_PK;
					}
					else {
						if (cndBdEx.NativeError == 25026) {
							frgnKey = true;
							errCode = ErrorMask.ERR_DB_FK;
						}
						else {
							errCode = ErrorMask.ERR_DB_SYSTEM;
						}
					}
					break;

				// This HResult only singles out native code 25026 as a foreign-key case; all
				// others map to ERR_DB_SYSTEM.
				case -2147467259:
					if (cndBdEx.NativeError == 25026) {
						frgnKey = true;
						errCode = ErrorMask.ERR_DB_FK;
					}
					else {
						errCode = ErrorMask.ERR_DB_SYSTEM;
					}
					break;

				// These HResults are all reported as an unavailable database, setting fileNotFound
				// and ERR_DB_NOT_AVIL.
				case -2147217781:
				case -2147217867:
				case -2147217865:
				case 3701:
				case 3703:
				case 3728:
				case 3731:
				case 3733:
				case 4902:
					fileNotFound = true;
					errCode = ErrorMask.ERR_DB_NOT_AVIL;
					break;

				// 503 leaves every flag and errCode as the caller passed them.
				case 503:
					break;

				default: {
							errCode = ErrorMask.ERR_DB_SYSTEM;
							return (false);
						}
			}
			// Every path returns false, whatever classification was made.
			return (false);
		}

		/// <summary>
		/// No caching happens here: each call builds a fresh command through NewCommand.
		/// </summary>
		public override IDbCommand NewCommandFromCache(string stmt, IDbConnection connection) {
			return (this.NewCommand(stmt, connection));
		}

		public override System.Data.IDbCommand NewCommand(string stmt, System.Data.IDbConnection connection) {
			// The connection must be a SqlCeConnection; any other IDbConnection throws
			// InvalidCastException at the cast.
			return (new SqlCeCommand(stmt, (SqlCeConnection)connection));
		}

		public override System.Data.IDbConnection NewConnection(string cs) {
			return (new SqlCeConnection(cs));
		}
		
		/// <summary>
		/// возвращает минимальное значение даты, которое поддерживается данной СУБД
		/// член интерфейса IDbmsHandler
		/// </summary>
		public System.DateTime MinDateTimeValue() {
			// Dates equal to this value are read back as DateTime.MinValue by ReadDateTime.
			return new DateTime(1753, 1, 1);
		}
		
		/// <summary>
		/// Returns SQL text for the caller to execute; nothing is run here.
		/// </summary>
		public string GetUserStmt() {
			return "Select user_name()";
		}

		/// <summary>Выполняет действия перед выполнением команды (ExecuteReader/ExecuteNonQuery)</summary>
		public void PrepareExecuteCommand(IDbCommand dbCommand) {
		}

		/// <summary>Закрывает все readers </summary>
		public void DisposeReaders() {
		}

		/// <summary> Закрывает IDataReader</summary>
		public virtual void CloseReader(System.Data.IDataReader dataReader) {
		}
	}
}
