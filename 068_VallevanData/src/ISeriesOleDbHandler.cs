/*
 * Bridges a DB2 database reached through OLE DB to the program's handler layer.
 * ISeriesOleDbHandler opens OleDbConnection objects, renders .NET values as SQL literal text,
 * reads typed column values back and classifies OLE DB errors by native code. Each reader handed
 * out through GetDataReader is wrapped in ISeriesOleDbDataReader, which reinterprets columns the
 * provider returns as strings or decimals: GUIDs from text, dates from fixed-position text and
 * booleans from a 0/1 decimal. The handler's getters come in two families: one returns an object
 * that is Convert.DBNull for SQL NULL, the other sets a ref nullFlag and returns a type default.
 * The integer and decimal getters fall back to inspecting the column's runtime type when the
 * provider's direct cast fails.
 */
namespace Vallevan.Data {
    #region Using Directives

    using System;
    using System.Data;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Data.OleDb;

    #endregion


    /// <summary>
    /// Wraps a provider reader and overrides only the getters whose column values arrive in a
    /// different .NET type than callers ask for; the remaining behaviour comes from
    /// VallevanDataReader.
    /// </summary>
    public class ISeriesOleDbDataReader : VallevanDataReader {
        public ISeriesOleDbDataReader(IDataReader dataReader) : base(dataReader) {
        }

        /// <summary>
        /// Reads the column as text and parses it with the Guid(string) constructor, so text that
        /// is not in a Guid format throws FormatException.
        /// </summary>
        public override System.Guid GetGuid(int i) {
            return new Guid(DataReader.GetString(i));
        }

        public override DateTime GetDateTime(int i) {
            return ReadDateTime(i);
        }

        /// <summary>
        /// The column is read as a decimal and only the exact value 1 gives true; 0, 2 or -1 all
        /// give false.
        /// </summary>
        public override bool GetBoolean(int i) {
            return (DataReader.GetDecimal(i) == Convert.ToDecimal(1));
        }

        /// <summary>
        /// Text of more than 10 characters is cut at fixed offsets: year 0–3, month 5–6, day 8–9,
        /// hour 11–12, minute 14–15, second 17–18. The single separator characters between these
        /// fields are skipped, and anything after offset 18 is ignored, so such text needs at least
        /// 19 characters or Substring throws. Text of 10 characters or fewer goes to DateTime.Parse
        /// with the invariant culture.
        /// </summary>
        private DateTime ReadDateTime(int index) {
            DateTime dtDateReturnDate;

            string dt = DataReader.GetString(index);

            if (dt.Length > 10) {
                int year = Int32.Parse(dt.Substring(0, 4));
                int month = Int32.Parse(dt.Substring(5, 2));
                int day = Int32.Parse(dt.Substring(8, 2));
                int hour = Int32.Parse(dt.Substring(11, 2));
                int minute = Int32.Parse(dt.Substring(14, 2));
                int second = Int32.Parse(dt.Substring(17, 2));
                // Any fraction of a second is dropped, and the resulting DateTime has Kind
                // Unspecified.
                dtDateReturnDate = new DateTime(year, month, day, hour, minute, second);
            } else {
                dtDateReturnDate = System.DateTime.Parse(dt, CultureInfo.InvariantCulture);
            }
            return dtDateReturnDate;
        }
    }

    /// <summary>
    /// Implements IDbmsHandler on top of SqlBaseHandler for OLE DB connections; it holds only
    /// static fields and no instance state.
    /// </summary>
    public class ISeriesOleDbHandler : SqlBaseHandler, IDbmsHandler {
        public ISeriesOleDbHandler() {
        }

        /// <summary>
        /// Exposed through EmptyDateTime; it is SqlDateTime.MinValue converted to DateTime, which
        /// is not the same value as DateTime.MinValue.
        /// </summary>
        private static DateTime emptyDateTime = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
        private static Object[] argList = {false};

        #region IDmbsHandler Implementation

        /// <summary>
        /// The external flag is ignored: every reader is wrapped in ISeriesOleDbDataReader, so the
        /// GUID, date and boolean conversions above apply to it.
        /// </summary>
        public override IDataReader GetDataReader(IDataReader reader, bool external) {
            return new ISeriesOleDbDataReader(reader);
        }

        public override string GetDateTimeString(DateTime dateTime) {
            return ToDbmsConstant(dateTime);
        }

        public static DateTime EmptyDateTime {
            get { return emptyDateTime; }
        }

        #region To Dbms Constant members

        public string ToDbmsConstant(short Value) {
            return Value.ToString();
        }

        public string ToDbmsConstant(int Value) {
            return Value.ToString();
        }

        public string ToDbmsConstant(long Value) {
            return Value.ToString();
        }

        public string ToDbmsConstant(decimal Value) {
            // Numeric literals use the invariant culture's ToString format.
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The invariant culture keeps the decimal point a period, so 1.5 renders as 1.5 even where
        /// the current culture would write 1,5.
        /// </summary>
        public string ToDbmsConstant(float Value) {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        public string ToDbmsConstant(double Value) {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Wraps the text in single quotes and doubles each embedded quote, so it's becomes
        /// 'it''s'. A null Value throws NullReferenceException from Replace.
        /// </summary>
        public string ToDbmsConstant(string Value) {
            return "'" + Value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// The literal is 14 digits with no quotes or separators: four for the year, then two each
        /// for month, day, hour, minute and second. Fractions of a second are dropped.
        /// DateTime.MinValue is first swapped for MinDateTimeValue(), which is midnight of year 1.
        /// </summary>
        public string ToDbmsConstant(DateTime Value) {
            if (Value == System.DateTime.MinValue)
                Value = MinDateTimeValue();
            return Value.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Guid.ToString() gives the 36-character hyphenated form, which is then quoted like a
        /// string literal.
        /// </summary>
        public string ToDbmsConstant(Guid Value) {
            return "'" + Value.ToString().Replace("'", "''") + "'";
        }

        /// <summary>
        /// Returns the literal text, not a DateTime, so callers get the same string as
        /// GetDateTimeString.
        /// </summary>
        public override Object FormatDateTimeValue(DateTime value) {
            return ToDbmsConstant(value);
        }

        /// <summary>
        /// Booleans are written as 1 or 0, which matches the reader's GetBoolean test for a decimal
        /// equal to 1.
        /// </summary>
        public string ToDbmsConstant(bool Value) {
            if (Value)
                return "1";
            return "0";
        }

        #endregion

        #region Read Value members

        /// <summary>
        /// Each object-returning getter maps SQL NULL to Convert.DBNull and otherwise boxes the
        /// provider's value.
        /// </summary>
        public override Object GetByte(IDataReader reader, int index) {
            if (reader.IsDBNull(index))
                return Convert.DBNull;
            return reader.GetByte(index);
        }

        public override Object GetBinary(IDataReader reader, int index) {
            if (reader.IsDBNull(index))
                return Convert.DBNull;
            return reader.GetValue(index);
        }

        public override Object GetGuid(IDataReader reader, int index) {
            if (reader.IsDBNull(index))
                return Convert.DBNull;
            return reader.GetGuid(index);
        }

        /// <summary>
        /// If the provider refuses GetInt16 with InvalidCastException, ReadNumeric reads the column
        /// by its reported type and Convert.ToInt16 narrows it. A fractional value is rounded to
        /// the nearest integer with ties going to even, so 2.5 becomes 2, and an out-of-range value
        /// throws OverflowException.
        /// </summary>
        public override Object GetInt16(IDataReader reader, int index) {
            if (!reader.IsDBNull(index)) {
                try {
                    return reader.GetInt16(index);
                } catch (InvalidCastException) {
                    // On the i5 OleDB decides that a SMALLINT is a float.
                    return Convert.ToInt16(ReadNumeric(reader, index));
                }
            }
            return Convert.DBNull;
        }

        /// <summary>
        /// Uses the same fallback as GetInt16, narrowing with Convert.ToInt32.
        /// </summary>
        public override Object GetInt32(IDataReader reader, int index) {
            if (!reader.IsDBNull(index)) {
                try {
                    return reader.GetInt32(index);
                } catch (InvalidCastException) {
                    // On the i5 OleDB decides that a INT is a float.
                    return Convert.ToInt32(ReadNumeric(reader, index));
                }
            }
            return Convert.DBNull;
        }

        public override Object GetInt64(IDataReader reader, int index) {
            if (!reader.IsDBNull(index)) {
                try {
                    return reader.GetInt64(index);
                } catch (InvalidCastException) {
                    // On the i5 OleDB decides that a INT is a float.
                    return Convert.ToInt64(ReadNumeric(reader, index));
                }
            }
            return Convert.DBNull;
        }

        /// <summary>
        /// A failed decimal cast is retried through ReadFloat, which accepts only Double or Single
        /// columns. Convert.ToDecimal(double) keeps at most 15 significant digits.
        /// </summary>
        public override Object GetDecimal(IDataReader reader, int index) {
            if (!reader.IsDBNull(index)) {
                try {
                    return reader.GetDecimal(index);
                } catch (InvalidCastException) {
                    return Convert.ToDecimal(ReadFloat(reader, index));
                }
            }
            return Convert.DBNull;
        }

        /// <summary>
        /// Only Decimal, Byte, Int32, Double and Single field types are accepted here. Any other type throws an
        /// InvalidCastException naming the column, which escapes the caller's catch block.
        /// </summary>
        private Decimal ReadNumeric(IDataReader reader, int index) {
            Type fieldType = reader.GetFieldType(index);

            if (fieldType == typeof(Decimal))
                return reader.GetDecimal(index);
            if (fieldType == typeof(Byte))
                return reader.GetByte(index);
            if (fieldType == typeof(Int32))
                return reader.GetInt32(index);
            // Byte and Int32 values widen to decimal implicitly, while Double and Single values go
            // through Convert.ToDecimal.
            if (fieldType == typeof(Double))
                return Convert.ToDecimal(reader.GetDouble(index));
            if (fieldType == typeof(Single))
                return Convert.ToDecimal(reader.GetFloat(index));
            throw new InvalidCastException("Type returned for " + reader.GetName(index) + ": " +
                fieldType.ToString());
        }

        /// <summary>
        /// Accepts only Double or Single columns; any other type throws an InvalidCastException
        /// with no message, which escapes the catch block in GetDecimal.
        /// </summary>
        private Double ReadFloat(IDataReader reader, int index) {
            Type fieldType = reader.GetFieldType(index);

            if (fieldType == typeof(Double))
                return reader.GetDouble(index);
            if (fieldType == typeof(Single))
                return reader.GetFloat(index);
            throw new InvalidCastException();
        }

        /// <summary>
        /// Turns the year-1 midnight value from MinDateTimeValue() back into DateTime.MinValue,
        /// mirroring the swap in ToDbmsConstant(DateTime).
        /// </summary>
        private System.DateTime ReadDateTime(IDataReader reader, int index) {
            System.DateTime result = reader.GetDateTime(index);
            if (result == MinDateTimeValue())
                return System.DateTime.MinValue;
            return result;
        }

        /// <summary>
        /// Has no cast fallback: a column the provider can't hand out as a double throws straight
        /// to the caller.
        /// </summary>
        public override Object GetDouble(IDataReader reader, int index) {
            if (!reader.IsDBNull(index))
                return reader.GetDouble(index);
            return Convert.DBNull;
        }

        public override Object GetString(IDataReader reader, int index) {
            if (!reader.IsDBNull(index))
                return reader.GetString(index);
            return Convert.DBNull; // It is possible that empty strings and nulls are the same in the DBMS
        }

        /// <summary>
        /// Calls the handler's own ReadDateTime on whatever reader is passed in. When that reader
        /// is an ISeriesOleDbDataReader, its text-parsing GetDateTime runs underneath, just as its
        /// decimal test runs under GetBoolean below.
        /// </summary>
        public override Object GetDateTime(IDataReader reader, int index) {
            if (!reader.IsDBNull(index))
                return ReadDateTime(reader, index);

            return Convert.DBNull;
        }

        public override Object GetBoolean(IDataReader reader, int index) {
            if (!reader.IsDBNull(index))
                return reader.GetBoolean(index);
            return Convert.DBNull;
        }

        /// <summary>
        /// The nullFlag family assigns the result of IsDBNull to nullFlag inside the if, so the
        /// caller's flag is updated on every call. For NULL it returns a type default, 0 here.
        /// </summary>
        public override byte GetByte(IDataReader reader, int index, ref bool nullFlag) {
            if (nullFlag = reader.IsDBNull(index))
                return 0;
            return reader.GetByte(index);
        }

        /// <summary>
        /// NULL gives an empty array rather than null; a non-NULL value must be a byte[] or the
        /// cast throws.
        /// </summary>
        public override byte[] GetBinary(IDataReader reader, int index, ref bool nullFlag) {
            if (nullFlag = reader.IsDBNull(index))
                return new byte[0];
            return (byte[]) reader.GetValue(index);
        }

        /// <summary>
        /// Reuses the object-returning GetGuid and unboxes its Guid; that call repeats the IsDBNull
        /// check, which has already passed here.
        /// </summary>
        public override System.Guid GetGuid(IDataReader reader, int index, ref bool nullFlag) {
            if (nullFlag = reader.IsDBNull(index))
                return new Guid();
            return(System.Guid)GetGuid(reader, index);
        }

        public override short GetInt16(IDataReader reader, int index, ref bool nullFlag) {
            if (nullFlag = reader.IsDBNull(index))
                return 0;
            try {
                return reader.GetInt16(index);
            } catch (InvalidCastException) {
                // On the i5 OleDB decides that a SMALLINT is a float.
                return Convert.ToInt16(ReadNumeric(reader, index));
            }
        }

        public override int GetInt32(IDataReader reader, int index, ref bool nullFlag) {
            if (nullFlag = reader.IsDBNull(index))
                return 0;
            try {
                return reader.GetInt32(index);
            } catch (InvalidCastException) {
                // On the i5 OleDB decides that a INT is a float.
                return Convert.ToInt32(ReadNumeric(reader, index));
            }
        }

        public override long GetInt64(IDataReader reader, int index, ref bool nullFlag) {
            if (nullFlag = reader.IsDBNull(index))
                return 0;
            try {
                return reader.GetInt64(index);
            } catch (InvalidCastException) {
                // On the i5 OleDB decides that a INT is a float.
                return Convert.ToInt64(ReadNumeric(reader, index));
            }
        }

        /// <summary>
        /// Falls back through ReadFloat like the object form, but converts the double with the
        /// decimal(double) constructor instead of Convert.ToDecimal.
        /// </summary>
        public override decimal GetDecimal(IDataReader reader, int index, ref bool nullFlag) {
            if (nullFlag = reader.IsDBNull(index))
                return new decimal(0);
            try {
                return reader.GetDecimal(index);
            } catch (InvalidCastException) {
                return new decimal(ReadFloat(reader, index));
            }
        }

        public override double GetDouble(IDataReader reader, int index, ref bool nullFlag) {
            if (nullFlag = reader.IsDBNull(index))
                return 0.0;
            return reader.GetDouble(index);
        }

        /// <summary>
        /// NULL becomes an empty string with nullFlag set to true, so callers must check the flag
        /// to tell NULL from empty text.
        /// </summary>
        public override string GetString(IDataReader reader, int index, ref bool nullFlag) {
            if (nullFlag = reader.IsDBNull(index))
                return "";
            return reader.GetString(index);
        }

        /// <summary>
        /// SqlDateTime.MinValue has a TimeTicks value of 0 (midnight), so the NULL default is a
        /// DateTime of zero ticks, which is midnight of year 1.
        /// </summary>
        public override DateTime GetDateTime(IDataReader reader, int index, ref bool nullFlag) {
            if (nullFlag = reader.IsDBNull(index))
                return new System.DateTime(System.Data.SqlTypes.SqlDateTime.MinValue.TimeTicks);
            return ReadDateTime(reader, index);
        }

        public override bool GetBoolean(IDataReader reader, int index, ref bool nullFlag) {
            if (nullFlag = reader.IsDBNull(index))
                return false;
            return reader.GetBoolean(index);
        }

        #endregion

        #region Messages members

        /// <summary>
        /// Classifies the first OLE DB error by its NativeError code. The result is true only for
        /// -901 and -601. The duplicate-key, foreign-key and missing-table codes set their ref flag
        /// and errCode and return false, and an unlisted code returns false with the ref arguments
        /// untouched. A non-OleDbException, or one with no Errors, is rethrown.
        /// </summary>
        public override bool ProcessError(Exception e, ref bool dupKey, ref bool fileNotFound, ref bool frgnKey,
            ref ErrorMask errCode) {
            OleDbException sqlEx = e as OleDbException;
            if (sqlEx == null || sqlEx.Errors.Count == 0)
                throw e; // Re-throw exception, not sure what to do with other DBMS errors

            int nativeError = Convert.ToInt32(sqlEx.Errors[0].NativeError);
            switch (nativeError) {
                case -901:
                case -601: // Resource error, table does not exist or duplicate file.
                    return true;
                case -530:
                case -532: // Delete of a row that other rows refer to.
                    frgnKey = true;
                    errCode = ErrorMask.ForeignKeyViolation;
                    break;
                case -803:
                    dupKey = true;
                    errCode = ErrorMask.DuplicateKey;
                    break;
                // A missing table is reported through fileNotFound.
                case -204:
                case 7905:
                    fileNotFound = true;
                    errCode = ErrorMask.FileNotFound;
                    break;
                default:
                    return false;
            }
            return false;
        }

        #endregion

        #region Reader Management members

        /// <summary>
        /// Returns a new, unopened OleDbConnection for the given connection string.
        /// </summary>
        public override IDbConnection NewConnection(string cs) {
            return new OleDbConnection(cs);
        }

        public void DisposeReaders() {
        }

        public void CloseReader(IDataReader dataReader) {
            // All reader disposing handled in base.
        }

        #endregion

        #region Auxiliary members

        /// <summary>
        /// Midnight of year 1, the same instant as DateTime.MinValue; the date converters swap
        /// between the two.
        /// </summary>
        public DateTime MinDateTimeValue() {
            return new System.DateTime(1, 1, 1, 0, 0, 0);
        }

        public void AddInfoHandler(IDbConnection connection, object readInfoMessageHandler) {
            // In OleDB there are no informational messages.
        }

        /// <summary>
        /// SYSIBM.SYSDUMMY1 is DB2's one-row table, so this query returns a single row holding the
        /// current user name.
        /// </summary>
        public string GetUserStmt() {
            return "SELECT USER FROM SYSIBM.SYSDUMMY1";
        }
        

        #endregion

        #region Additional DbmsHandler members
        /// <summary>
        /// Leaves the command unchanged before execution.
        /// </summary>
        public void PrepareExecuteCommand(IDbCommand dbCommand) {
        }
        #endregion
        #endregion
    }
}
