/*
 * Adapts the shared SQL handler contract to an OLE DB connection with Access-style SQL. The
 * ToDbmsConstant overloads turn .NET values into literal text for SQL statements, the Get readers
 * pull typed column values out of an IDataReader, and ProcessError sorts OleDbException codes into
 * the caller's error flags. Empty dates travel through one fixed value: DateTime.MinValue is
 * written as the year-100 date from MinDateTimeValue, and that same value read back becomes
 * DateTime.MinValue again. Readers come in two styles: one returns DBNull as an object, the other
 * returns a typed default and reports the null through a ref flag.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlTypes;

namespace Vallevan.Data
{
    public class AccessHandler : Vallevan.Data.SqlBaseHandler, Vallevan.Data.IDbmsHandler {
		
		private static DateTime emptyDateTime;
		private static object[] argList;
		
		/// <summary>
		/// Runs once before first use; emptyDateTime takes SqlDateTime.MinValue, the SQL Server
		/// lower date bound, which is not the year-100 value used for Access date literals.
		/// </summary>
		static AccessHandler() {
			SqlDateTime dt = SqlDateTime.MinValue;
			emptyDateTime = dt.Value;
			argList = new object[] { false };
		}
		
		public static DateTime EmptyDateTime {
			get { return emptyDateTime; }
		}
		
       #region Constant Conversion Functions
		public string ToDbmsConstant(short Value) {
			return Value.ToString();
		}
		
		public string ToDbmsConstant(int Value) {
			return Value.ToString() ;
		}
		
		public string ToDbmsConstant(long Value) {
			return Value.ToString() ;
		}
		
		public string ToDbmsConstant(decimal Value) {
			// ToString uses the invariant culture, so the SQL text always holds 1.5 and never 1,5.
			return Value.ToString(System.Globalization.CultureInfo.InvariantCulture) ;
		}
		
		public string ToDbmsConstant(float Value) {
			return Value.ToString(System.Globalization.CultureInfo.InvariantCulture) ;
		}
		
		public string ToDbmsConstant(double Value) {
			return Value.ToString(System.Globalization.CultureInfo.InvariantCulture) ;
		}
		
		public string ToDbmsConstant(string Value) {
			// Quotes are doubled so the text stays one literal: it's becomes 'it''s'.
			return "'" + Value.Replace("'", "''") + "'" ;
		}
		
		/// <summary>
		/// Access date literals are wrapped in #. Milliseconds are dropped, and DateTime.MinValue
		/// is first swapped for MinDateTimeValue, so it comes out as #0100-01-01 00:00:00#.
		/// </summary>
		public string ToDbmsConstant(DateTime Value) {
			if (Value == DateTime.MinValue){
				Value = MinDateTimeValue();
			}
			return "#" + Value.ToString("yyyy-MM-dd HH\\:mm\\:ss", System.Globalization.CultureInfo.InvariantCulture) + "#" ;
		}
		
		public string ToDbmsConstant(Guid Value) {
			return "'" + Value.ToString().Replace("'", "''") + "'";
		}
		
		/// <summary>
		/// Booleans are written as the digits 0 and 1, not as words.
		/// </summary>
		public string ToDbmsConstant(bool Value) {
			if (Value == false) {
				return "0" ;
			} else {
				return "1" ;
			} 
		}
       #endregion

       #region IDBMSHanlder Methods
		/// <summary>
		/// Each object-style reader returns DBNull.Value for a null column and otherwise the boxed
		/// value from the matching typed getter.
		/// </summary>
		public override System.Object GetByte(IDataReader reader, int index) {
			if (reader.IsDBNull(index))
				return System.Convert.DBNull;

			return reader.GetByte(index);
		}
		
		/// <summary>
		/// Binary columns are read with GetValue, so the object is whatever the provider gives for
		/// that column.
		/// </summary>
		public override System.Object GetBinary(IDataReader reader, int index) {
			if (reader.IsDBNull(index))
				return System.Convert.DBNull;

			return reader.GetValue(index);
		}
		
		public override  System.Object GetGuid(IDataReader reader, int index){
			if (reader.IsDBNull(index))
				return System.Convert.DBNull;

			return reader.GetGuid(index);
		}

		public override System.Object GetInt16(IDataReader reader, int index) {
			if (reader.IsDBNull(index))
				return System.Convert.DBNull;

			return reader.GetInt16(index);
		}
		
		public override  System.Object GetInt32(IDataReader reader, int index) {
			if (reader.IsDBNull(index))
				return System.Convert.DBNull;

			return reader.GetInt32(index);
		}
		
		public override System.Object GetInt64(IDataReader reader, int index){
			if (reader.IsDBNull(index))
				return System.Convert.DBNull;

			return reader.GetInt64(index);
		}
		
		public override System.Object GetDecimal(IDataReader reader, int index) {
			if (reader.IsDBNull(index))
				return System.Convert.DBNull;

			return reader.GetDecimal(index);
		}
		
		/// <summary>
		/// Turns the year-100 value written by ToDbmsConstant(DateTime) back into DateTime.MinValue
		/// and returns any other date unchanged; callers check IsDBNull before calling this.
		/// </summary>
		private DateTime ReadDateTime(IDataReader reader, int index) {

			System.DateTime value = reader.GetDateTime(index);
			if (value == MinDateTimeValue())
				return System.DateTime.MinValue;
			else
				return value;
		}
		
		public override System.Object GetDouble(IDataReader reader, int index) {
			if (reader.IsDBNull(index))
				return System.Convert.DBNull;

			return reader.GetDouble(index);
		}
		
		public override System.Object GetString(IDataReader reader, int index) {
			if (reader.IsDBNull(index))
				return System.Convert.DBNull;

			return reader.GetString(index);
		}

		public override System.Object GetDateTime(IDataReader reader, int index){
			if (reader.IsDBNull(index))
				return System.Convert.DBNull;

			return ReadDateTime(reader, index);
		}
		
		public override  System.Object GetBoolean(IDataReader reader, int index) {
			if (reader.IsDBNull(index))
				return System.Convert.DBNull;
			return reader.GetBoolean(index);
		}
		
		/// <summary>
		/// The ref-flag readers set nullFlag on every call, true or false. For a null column they
		/// return a fixed placeholder (zero, false, an empty string, an empty Guid or an empty byte
		/// array), so callers must test the flag rather than the value.
		/// </summary>
		public override System.Byte GetByte(IDataReader reader, int index, ref bool nullFlag){
			return (nullFlag = reader.IsDBNull(index)) ? (byte)0 : reader.GetByte(index);
		}
		
		public override System.Byte[] GetBinary(IDataReader reader, int index, ref bool nullFlag) {
			// A null column gives a zero-length array, not null; a non-null column is cast from
			// GetValue, which throws if the provider returns another type.
			return (nullFlag = reader.IsDBNull(index)) ? new Byte[0] : (byte[])reader.GetValue(index);
		}
		
		public override System.Guid GetGuid(IDataReader reader, int index, ref bool nullFlag){
			return (nullFlag = reader.IsDBNull(index)) ? new Guid() : reader.GetGuid(index);
		}
		
		public override System.Int16 GetInt16(IDataReader reader, int index, ref bool nullFlag) {
			return (nullFlag = reader.IsDBNull(index)) ? (Int16)0 : reader.GetInt16(index);
		}
		
		public override System.Int32 GetInt32(IDataReader reader, int index, ref bool nullFlag) {
			return (nullFlag = reader.IsDBNull(index)) ? (Int32)0 : reader.GetInt32(index);
		}
		
		public override System.Int64 GetInt64(IDataReader reader, int index, ref bool nullFlag) {
			return (nullFlag = reader.IsDBNull(index)) ? (Int64)0 : reader.GetInt64(index);
		}
		
		public override System.Decimal GetDecimal(IDataReader reader, int index, ref bool nullFlag) {
			return (nullFlag = reader.IsDBNull(index)) ? new decimal() : reader.GetDecimal(index);
		}
		
		public override System.Double GetDouble(IDataReader reader, int index, ref bool nullFlag) {
			return (nullFlag = reader.IsDBNull(index)) ? 0.0 : reader.GetDouble(index);
		}
		
		public override System.String GetString(IDataReader reader, int index, ref bool nullFlag) {
			return (nullFlag = reader.IsDBNull(index)) ? "" : reader.GetString(index);
		}
		
		public override System.DateTime GetDateTime(IDataReader reader, int index, ref bool nullFlag) {
			// A null date returns SqlDateTime.MinValue, not DateTime.MinValue, so it differs from
			// what a stored empty date reads back as.
			if (nullFlag = reader.IsDBNull(index)){
				SqlDateTime dt = SqlDateTime.MinValue;
				return dt.Value;
			}
			
			return ReadDateTime(reader, index);
		}
		
		public override  System.Boolean GetBoolean(IDataReader reader, int index, ref bool nullFlag) {
			return (nullFlag = reader.IsDBNull(index)) ? false : reader.GetBoolean(index);
		}
		
		/// <summary>
		/// Only sets flags to true and never resets them, so callers start them false; every path
		/// returns false. Any exception that is not an OleDbException is rethrown.
		/// </summary>
		public override bool ProcessError(System.Exception e, ref bool dupKey, ref bool fileNotFound, ref bool frgnKey, ref ErrorMask errCode) {
			OleDbException olde = e as OleDbException;

			if (olde==null) 
				throw e;

			// Only the first error's SQLState is used, and it is parsed as a number: "3022"
			// becomes 3022 and takes the duplicate-key branch. A non-numeric state, or one outside
			// Int16 range, makes Convert.ToInt16 throw.
			Int16 stateErrorCode = Convert.ToInt16(olde.Errors[0].SQLState);

			switch (stateErrorCode) {
				case 3200:  // foreign key constraint has been broken
				case 3201:  // primary key constraint, index values can't be empty
					frgnKey = true;
					errCode = ErrorMask.ConstraintViolation;
					break;
				case 3022:  // duplicate value
					dupKey = true;
					errCode = ErrorMask.DuplicatePK;
					break; 
				case 3371:  // could not find table/file
				case 3372:  // invalid path
				case 3376:  // could not find file
				case 3755:  // cannot create a new file
					fileNotFound = true; 
					errCode = ErrorMask.FilenameNotFound;
					break;
				default:
					// Codes not listed count as a constraint violation only when the exception's
					// ErrorCode matches this value; otherwise only the generic Error mask is set
					// and no flag changes.
					if (olde.ErrorCode == -2147467259) {
						frgnKey = true;
						errCode = ErrorMask.ConstraintViolation;
					}
					else {
						errCode = ErrorMask.Error;
					}
					return false;
			}
			return false;
		}

       #endregion
  
		#region Helper Functions
		public override IDbConnection NewConnection(string cs) {
			return new OleDbConnection(cs);
		}

		/// <summary>
		/// DisposeReaders, CloseReader, AddInfoHandler and PrepareExecuteCommand have empty bodies,
		/// so calling them has no effect for this handler.
		/// </summary>
		public void DisposeReaders(){
		}
		
		public void CloseReader(IDataReader dataReader) {
		}
		
		/// <summary>
		/// Year 100 marks an empty date: it is written for DateTime.MinValue and mapped back to it
		/// on read, so a stored date at exactly this instant reads back as DateTime.MinValue.
		/// </summary>
		public DateTime MinDateTimeValue() {
			return new DateTime(100, 1, 1, 0, 0, 0, 0);
		}

		public void AddInfoHandler(IDbConnection connection, object readInfoMessageHandler) {
		}

		public String GetUserStmt() {
			return "SELECT USER_NAME()";
		}
	
		//Access Hook
		public void PrepareExecuteCommand(IDbCommand dbCommand) {
		}
		#endregion
    }
}
