/*
 * Adapts the shared SQL handler to the MySQLDriverCS provider. Outgoing values become SQL literal
 * text through the ToDbmsConstant overloads. Incoming columns are read in two ways: the
 * object-returning getters hand back DBNull.Value for NULL, while the ref-flag getters set
 * nullFlag and return a placeholder value. ProcessError turns MySQLException numbers into the
 * duplicate-key, not-found and foreign-key flags plus an ErrorMask code. Connections are
 * MySQLConnection objects, readers are wrapped in MySQLDriverDataReader, and the remaining
 * IDbmsHandler hooks do nothing.
 */
using System;
using System.Globalization;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Security.Permissions;
using Vallevan.Utils;
namespace Vallevan.Data{
    public class MySQLDriverHandler: SqlBaseHandler,IDbmsHandler
    {

        #region fields
        /// <summary>
        /// Exposed read-only through EmptyDateTime. It equals what MinDateTimeValue returns and
        /// what the ref-flag GetDateTime yields for NULL.
        /// </summary>
        private static DateTime  emptyDateTime = DateTime.MinValue;
        #endregion

        #region properties
        public static DateTime EmptyDateTime { get {return emptyDateTime;} }
        #endregion

        #region constructors
        #endregion
        #region VallevanDataReader Factory
        /// <summary>
        /// The external argument is ignored, so every reader, whatever its source, comes back
        /// wrapped in a MySQLDriverDataReader.
        /// </summary>
        public override IDataReader GetDataReader(IDataReader reader, bool external){
            return new MySQLDriverDataReader(reader);
        }
        #endregion    
        #region constants methods
        public string ToDbmsConstant(Int16 Value){
            return Value.ToString();
        }
        public string ToDbmsConstant(Int32 Value){
            return Value.ToString();
        }
        public string ToDbmsConstant(Int64 Value){
            return Value.ToString();
        }
        /// <summary>
        /// Uses the invariant culture, so the decimal separator in the literal is always a point.
        /// Single and Double below behave the same way.
        /// </summary>
        public string ToDbmsConstant(Decimal Value){
            return Value.ToString(CultureInfo.InvariantCulture);
        }
        public string ToDbmsConstant(Single Value){
            return Value.ToString(CultureInfo.InvariantCulture);
        }
        public string ToDbmsConstant(Double Value){
            return Value.ToString(CultureInfo.InvariantCulture);
        }
        public string ToDbmsConstant(string Value){
            // Backslashes are doubled and single quotes are doubled, then the whole value is
            // quoted, so O'Brien\x becomes 'O''Brien\\x'. A null string throws on Replace.
            return "'" + Value.Replace("\\","\\\\").Replace("'","''") + "'";
        }
        public string ToDbmsConstant(DateTime Value){
            // MinDateTimeValue here returns DateTime.MinValue itself, so this branch leaves Value
            // as it was.
            if (Value == DateTime.MinValue){
                Value = MinDateTimeValue();
            }
            // When DateTimeUtil.ResetTime returns the value unchanged, only the date part is
            // written. Otherwise seconds are included and fractions of a second are dropped. The
            // colons are escaped so they appear as literal characters in the output.
            if (DateTimeUtil.ResetTime(Value) == Value)
                return "'" + Value.ToString(@"yyyy-MM-dd", CultureInfo.InvariantCulture) + "'";
            else
                return "'" + Value.ToString(@"yyyy-MM-dd HH\:mm\:ss", CultureInfo.InvariantCulture) + "'";
        }
        public string ToDbmsConstant(Guid Value){
            // Guid.ToString gives the 36-character hyphenated form, the same text that GetGuid
            // later parses back.
            return "'" + Value.ToString().Replace("'","''") +"'";
        }
        public string ToDbmsConstant(bool Value){
            // Booleans are written as the numerals 1 and 0, not as TRUE or FALSE.
            return Value ? "1" : "0";
        }
        #endregion

        #region polymorphic methods
        /// <summary>
        /// Each object-returning getter checks IsDBNull first, so a NULL comes back as DBNull.Value
        /// and never as a typed default.
        /// </summary>
        public override object GetByte(IDataReader reader,int index) {return reader.IsDBNull(index) ? DBNull.Value : (object)reader.GetByte(index);}
        /// <summary>
        /// The raw provider value is returned without conversion to byte[].
        /// </summary>
        public override object GetBinary(IDataReader reader,int index) {return reader.IsDBNull(index) ? DBNull.Value : reader.GetValue(index);}
        /// <summary>
        /// The GUID is parsed from the column's text, and text that is not GUID-shaped throws
        /// FormatException.
        /// </summary>
        public override object GetGuid(IDataReader reader,int index) { return (reader.IsDBNull(index) ? DBNull.Value : (object)new Guid(reader.GetString(index))); }
        public override object GetInt16(IDataReader reader,int index) {return reader.IsDBNull(index) ? DBNull.Value : (object)reader.GetInt16(index);}
        public override object GetInt32(IDataReader reader,int index) {return reader.IsDBNull(index) ? DBNull.Value : (object)reader.GetInt32(index);}
        public override object GetInt64(IDataReader reader,int index) {return reader.IsDBNull(index) ? DBNull.Value : (object)reader.GetInt64(index);}
        public override object GetDecimal(IDataReader reader,int index) {return reader.IsDBNull(index) ? DBNull.Value : (object)reader.GetDecimal(index);}
        public override object GetDouble(IDataReader reader,int index) {return reader.IsDBNull(index) ? DBNull.Value : (object)reader.GetDouble(index);}
        public override object GetString(IDataReader reader,int index) {return reader.IsDBNull(index) ? DBNull.Value : (object)reader.GetString(index);}
        public override object GetDateTime(IDataReader reader,int index) {return reader.IsDBNull(index) ? DBNull.Value : (object)reader.GetDateTime(index);}
        public override object GetBoolean(IDataReader reader,int index) {return reader.IsDBNull(index) ? DBNull.Value : (object)reader.GetBoolean(index);}

        /// <summary>
        /// The ref-flag getters assign nullFlag from IsDBNull before choosing a result. On NULL
        /// they return a placeholder (0, an empty array, "" or false), so callers must test
        /// nullFlag to tell NULL apart from a real zero or empty value.
        /// </summary>
        public override byte GetByte(IDataReader reader,int index ,ref bool nullFlag) {return (nullFlag = reader.IsDBNull(index)) ? ((byte) 0 ) : reader.GetByte(index);}
        public override byte[] GetBinary(IDataReader reader,int index ,ref bool nullFlag) {return (nullFlag = reader.IsDBNull(index)) ? new byte[]{} : (byte[])reader.GetValue(index);}
        /// <summary>
        /// On NULL this returns a fresh random Guid, so two NULL reads give different values and
        /// only nullFlag marks them as NULL.
        /// </summary>
        public override Guid GetGuid(IDataReader reader,int index ,ref bool nullFlag) { return (nullFlag = reader.IsDBNull(index)) ? Guid.NewGuid() : new Guid(reader.GetString(index)); }
        public override Int16 GetInt16(IDataReader reader,int index ,ref bool nullFlag) {return (nullFlag = reader.IsDBNull(index)) ? ((Int16) 0 ) : reader.GetInt16(index);}
        public override Int32 GetInt32(IDataReader reader,int index ,ref bool nullFlag) {return (nullFlag = reader.IsDBNull(index)) ? ((Int32) 0 ) : reader.GetInt32(index);}
        public override Int64 GetInt64(IDataReader reader,int index ,ref bool nullFlag) {return (nullFlag = reader.IsDBNull(index)) ? ((Int64) 0 ) : reader.GetInt64(index);}
        /// <summary>
        /// Goes through GetValue and Convert.ToDecimal with the invariant number format, so a
        /// provider value that is text with a point separator, as well as a numeric one, converts.
        /// </summary>
        public override System.Decimal GetDecimal(IDataReader reader,int index ,ref bool nullFlag) {return (nullFlag = reader.IsDBNull(index)) ? new System.Decimal(0) : System.Convert.ToDecimal(reader.GetValue(index),System.Globalization.CultureInfo.InvariantCulture.NumberFormat);}
        public override double GetDouble(IDataReader reader,int index ,ref bool nullFlag) {return (nullFlag = reader.IsDBNull(index)) ? ((double) 0 ) : reader.GetDouble(index);}
        public override string GetString(IDataReader reader,int index ,ref bool nullFlag) {return (nullFlag = reader.IsDBNull(index)) ? "" : reader.GetString(index);}
        public override DateTime GetDateTime(IDataReader reader,int index ,ref bool nullFlag) {
            // SqlDateTime.TimeTicks holds only the time-of-day part, which is zero for
            // SqlDateTime.MinValue. The NULL placeholder is therefore new DateTime(0), that is
            // DateTime.MinValue.
            if(nullFlag = reader.IsDBNull(index))
                return new DateTime(SqlDateTime.MinValue.TimeTicks);
            else return reader.GetDateTime(index);
        }
        public override bool GetBoolean(IDataReader reader,int index ,ref bool nullFlag) {return (nullFlag = reader.IsDBNull(index)) ? false : reader.GetBoolean(index);}
        #endregion
        #region error methods

        /// <summary>
        /// Any exception that is not a MySQLException is rethrown. Numbers 0 and 100 return true.
        /// All other numbers return false, after setting at most one of the three flags plus
        /// errCode. Number 400 leaves both the flags and errCode untouched.
        /// </summary>
        public override bool ProcessError(System.Exception e, ref bool dupKey, ref bool fileNotFound, ref bool frgnKey,ref ErrorMask  errCode) {
            MySQLDriverCS.MySQLException sqlEx = e as MySQLDriverCS.MySQLException;
            e.ToString();
            if (sqlEx == null)
                throw e;
            switch (sqlEx.Number) {
                case 0:
                    return true;
                case 100:
                    return true;
                case 400:
                    break;
                case 1005:
                case 1025:
                case 1051:
                case 1091:
                case 1146:
                    // These five numbers are all handled alike, as a missing object.
                    fileNotFound = true;
                    errCode = ErrorMask.file_not_found;
                    break;
                case 1062:
                    dupKey = true;
                    errCode = ErrorMask.key_not_unique;
                    break;
                // Numbers 1216 and 1217 are foreign-key failures.
                case 1216:
                // Foreign-key failures report ErrorMask.already_exists, not key_not_unique.
                case 1217:
                    frgnKey = true;
                    errCode = ErrorMask.already_exists;
                    break;
                default:
                    // An unlisted number sets only errCode and leaves dupKey, fileNotFound and
                    // frgnKey as the caller passed them.
                    errCode = ErrorMask.other_exception;
                    return false; 
            }
            return false;
        }
        #endregion

        #region IDbmsHandler Members

        public override IDbConnection NewConnection(string cs)
        {
            // The connection string goes straight to the provider, and the connection is returned
            // without being opened.
            return new MySQLDriverCS.MySQLConnection(cs);
        }

        /// <summary>
        /// There is no reader bookkeeping in this handler, so this method, CloseReader and
        /// PrepareExecuteCommand do nothing.
        /// </summary>
        public void DisposeReaders()
        {
        }

        #endregion

        #region IDbmsHandler Members

        public void CloseReader(IDataReader dataReader)
        {
        }
        #endregion

        #region IDbmsHandler Members
        /// <summary>
        /// ToDbmsConstant(DateTime) consults this before formatting.
        /// </summary>
        public DateTime MinDateTimeValue()
        {
            return System.DateTime.MinValue;
        }
        #endregion

        #region IDbmsHandler Members
        public void PrepareExecuteCommand(IDbCommand dbCommand){ }
        #endregion

        #region IDbmsHandler Members

        public void AddInfoHandler(IDbConnection connection, object readInfoMessageHandler)
        {
            //do nothing
        }

        /// <summary>
        /// An empty string is returned for the user statement.
        /// </summary>
        public string GetUserStmt()
        {
            return "";
        }
        #endregion
    }
}
