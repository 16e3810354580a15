using System;
using System.Data;
using System.Data.SqlTypes;
using System.Data.Common;
using System.Data.OracleClient;
using System.Globalization;

using System.Reflection;

namespace Vallevan.Data
{

	/// <summary>
	/// Adapter for the Oracle client: wraps readers, reads typed columns with null handling, builds
	/// SQL literals and maps Oracle error codes to ErrorMask values.
	/// </summary>
	public class OracleHandler : SqlBaseHandler, IDbmsHandler
	{
		/// <summary>
		/// Holds SqlDateTime.MinValue, which is not the same value as the Oracle minimum used by
		/// MinDateTimeValue.
		/// </summary>
		private static DateTime emptyDateTime= SqlDateTime.MinValue.Value;

		public override IDataReader GetDataReader(IDataReader reader, bool external)
		{
			return new OracleClientDataReader(reader);
		}

		public static System.DateTime EmptyDateTime 
		{
			get 
			{
				return emptyDateTime;
			}
		}

		#region IDbmsHandler Members

		public string ToDbmsConstant(Int16 Value)
		{return Value.ToString();}

		public string ToDbmsConstant(Int32 Value)
		{return Value.ToString();}

		public string ToDbmsConstant(Int64 Value)
		{return Value.ToString();}

		public string ToDbmsConstant(decimal Value)
		{return Value.ToString(CultureInfo.InvariantCulture);}

		public string ToDbmsConstant(float Value)
		{return Value.ToString(CultureInfo.InvariantCulture);}

		public string ToDbmsConstant(Double Value)
		{return Value.ToString(CultureInfo.InvariantCulture);}

		public string ToDbmsConstant(string Value)
		{
			// Embedded quotes are doubled so the text stays one literal, e.g. O'Brien becomes
			// 'O''Brien'. A null string throws here.
			return "'"+Value.Replace("'","''")+"'";
		}

		public string ToDbmsConstant(DateTime Value)
		{
			// DateTime.MinValue stands for an empty date and is written as the Oracle minimum
			// date; ReadDateTime maps that value back, so both sides must use the same minimum.
			if(Value==DateTime.MinValue)  // if null value
				Value=MinDateTimeValue();  // Set the minimum value of Oracle's DateTime
				  
			// The format escapes the colons so a culture time separator cannot replace them, and
			// it keeps the literal in step with the to_date mask, e.g. 2024-03-05 14:07:09.
			// Fractional seconds are dropped.
			return "to_date('"+Value.ToString("yyyy-MM-dd HH\\:mm\\:ss", CultureInfo.InvariantCulture).Replace("'","''")+"', 'YYYY-MM-DD HH24:MI:SS')"; 
		}

		public string ToDbmsConstant(Guid Value)
		{
			return "'"+Value.ToString().Replace("'","''")+"'";
		}

		public string ToDbmsConstant(bool Value)
		{
			return Value?"1":"0";
		}

		/// <summary>
		/// get a field value from reader as Byte type. If the field value is null
		/// returns DBNull.Value object.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <returns>object value of the field. DBNull for null value</returns>
		public override object GetByte(IDataReader reader, int index)
		{
			// Byte values are read through GetInt32 and narrowed with an unchecked cast, so values
			// above 255 wrap.
			if(!reader.IsDBNull(index))
				return (Byte)reader.GetInt32(index);
			else
				return DBNull.Value;
		}

		/// <summary>
		/// get a field value from reader as object type. If the field value is null
		/// returns DBNull.Value object.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <returns>object value of the field. DBNull for null value</returns>		
		public override object GetBinary(IDataReader reader, int index)
		{
			// The column is read from the inner provider reader, so the reader passed in must be a
			// VallevanDataReader or the cast throws.
			if(!reader.IsDBNull(index))
				return ((VallevanDataReader)reader).DataReader.GetValue(index);
			else
				return DBNull.Value;
		}

		/// <summary>
		/// get a field value from reader as Guid type. If the field value is null
		/// returns DBNull.Value object.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <returns>object value of the field. DBNull for null value</returns>		
		public override object GetGuid(IDataReader reader, int index)
		{
			if(!reader.IsDBNull(index))
				return reader.GetGuid(index);
			else
				return DBNull.Value;
		}

		/// <summary>
		/// get a field value from reader as Int16 type. If the field value is null
		/// returns DBNull.Value object.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <returns>object value of the field. DBNull for null value</returns>		
		public override object GetInt16(IDataReader reader, int index)
		{
			if(!reader.IsDBNull(index))
				return (Int16)(reader.GetInt32(index));
			else
				return DBNull.Value;
		}

		/// <summary>
		/// get a field value from reader as Int32 type. If the field value is null
		/// returns DBNull.Value object.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <returns>object value of the field. DBNull for null value</returns>		
		public override object GetInt32(IDataReader reader, int index)
		{
			if(!reader.IsDBNull(index))
				return reader.GetInt32(index);
			else
				return DBNull.Value;
		}

		/// <summary>
		/// get a field value from reader as Int64 type. If the field value is null
		/// returns DBNull.Value object.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <returns>object value of the field. DBNull for null value</returns>		
		public override object GetInt64(IDataReader reader, int index)
		{
			if(!reader.IsDBNull(index))
				return reader.GetInt64(index);
			else
				return DBNull.Value;
		}

		/// <summary>
		/// get a field value from reader as Decimal type. If the field value is null
		/// returns DBNull.Value object.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <returns>object value of the field. DBNull for null value</returns>		
		public override object GetDecimal(IDataReader reader, int index)
		{
			if(!reader.IsDBNull(index))
				return reader.GetDecimal(index);
			else
				return DBNull.Value;
		}

		/// <summary>
		/// Reverses the mapping in ToDbmsConstant(DateTime): a stored Oracle minimum date comes
		/// back as DateTime.MinValue, and every other value passes through unchanged.
		/// </summary>
		private DateTime ReadDateTime(IDataReader reader, int index)
		{
			DateTime temp=reader.GetDateTime(index);
			if(temp==MinDateTimeValue()) // Oracle's minimum value 
				return DateTime.MinValue;
			return temp;
		}
			
		/// <summary>
		/// get a field value from reader as Double type. If the field value is null
		/// returns DBNull.Value object.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <returns>object value of the field. DBNull for null value</returns>		
		public override object GetDouble(IDataReader reader, int index)
		{
			if(!reader.IsDBNull(index))
				return reader.GetDouble(index);
			else
				return DBNull.Value;
		}

		/// <summary>
		/// get a field value from reader as string type. If the field value is null
		/// returns DBNull.Value object.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <returns>object value of the field. DBNull for null value</returns>		
		public override object GetString(IDataReader reader, int index)
		{
			if(!reader.IsDBNull(index))
				return reader.GetString(index);
			else
				return DBNull.Value;
		}

		/// <summary>
		/// get a field value from reader as DateTime type. If the field value is null
		/// returns DBNull.Value object.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <returns>object value of the field. DBNull for null value</returns>		
		public override object GetDateTime(IDataReader reader, int index)
		{
			if(!reader.IsDBNull(index))
				return ReadDateTime(reader, index);
			else
				return DBNull.Value;
		}



		public override object GetBoolean(IDataReader reader, int index)
		{
			if(!reader.IsDBNull(index))
				return (reader.GetInt32(index)>0?true:false);
			else
				return DBNull.Value;
		}

		/// <summary>
		/// get a field value from reader as Byte type. If the field value is null
		/// create a new Byte value.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <param name="nullFlag">ref parm to set the null flag</param>
		/// <returns>value of the field. or new Byte value for null</returns>		
		public override byte GetByte(IDataReader reader, int index, ref bool nullFlag)
		{
			// The assignment inside the condition sets nullFlag on both paths, so callers always
			// get a fresh flag and 0 when the value is null.
			if(nullFlag = reader.IsDBNull(index))
				return 0;
			else
				return (Byte)reader.GetInt32(index);
		}

		/// <summary>
		/// get a field value from reader as byte[] type. If the field value is null
		/// This method returns new byte[0] and sets the ref parm nullflag to true.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <param name="nullFlag">ref parm to set the null flag</param>
		/// <returns>value of the field. or empty byte array for null</returns>
		public override byte[] GetBinary(IDataReader reader, int index, ref bool nullFlag)
		{
			// Non-null values are read as an Oracle LOB through the inner OracleDataReader; the
			// reader must wrap an OracleDataReader and the column must be a LOB, or a cast throws.
			if(nullFlag = reader.IsDBNull(index))
				return new byte[0];
			else
				return (byte[])((OracleDataReader)((VallevanDataReader)reader).DataReader).GetOracleLob(index).Value;
		}
			
		/// <summary>
		/// get a field value from reader as Int16 type. If the field value is null
		/// create a new Int16 value and sets the ref parm nullflag to true.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <param name="nullFlag">ref parm to set the null flag</param>
		/// <returns>value of the field. or new Int16 value for null</returns>		
		public override Int16 GetInt16(IDataReader reader, int index, ref bool nullFlag)
		{
			// Unchecked narrowing from Int32, as in the byte reader; out-of-range values wrap.
			if(nullFlag = reader.IsDBNull(index))
				return 0;
			else
				return (Int16)(reader.GetInt32(index));
		}

		/// <summary>
		/// get a field value from reader as Int32 type. If the field value is null
		/// create a new Int32 value and sets the ref parm nullflag to true.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <param name="nullFlag">ref parm to set the null flag</param>
		/// <returns>value of the field. or new Int32 value for null</returns>		
		public override Int32 GetInt32(IDataReader reader, int index, ref bool nullFlag)
		{
			if(nullFlag = reader.IsDBNull(index))
				return 0;
			else
				return reader.GetInt32(index);
		}

		/// <summary>
		/// get a field value from reader as Int64 type. If the field value is null
		/// create a new Int64 value and sets the ref parm nullflag to true.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <param name="nullFlag">ref parm to set the null flag</param>
		/// <returns>value of the field. or new Int64 value for null</returns>		
		public override Int64 GetInt64(IDataReader reader, int index, ref bool nullFlag)
		{
			if(nullFlag = reader.IsDBNull(index))
				return 0;
			else
				return reader.GetInt64(index);
		}

		/// <summary>
		/// get a field value from reader as Decimal type. If the field value is null
		/// create a new Decimal value and sets the ref parm nullflag to true.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <param name="nullFlag">ref parm to set the null flag</param>
		/// <returns>value of the field. or new Decimal value for null</returns>		
		public override Decimal GetDecimal(IDataReader reader, int index, ref bool nullFlag)
		{
			if(nullFlag = reader.IsDBNull(index))
				return new Decimal(0);
			else
				return reader.GetDecimal(index);
		}

		/// <summary>
		/// get a field value from reader as Guid type. If the field value is null
		/// create a new Guid value and sets the ref parm nullflag to true.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <param name="nullFlag">ref parm to set the null flag</param>
		/// <returns>value of the field. or new Guid value for null</returns>		
		public override Guid GetGuid(IDataReader reader, int index, ref bool nullFlag)
		{
			if(nullFlag = reader.IsDBNull(index))
				return Guid.Empty;
			else
				return reader.GetGuid(index);
		}

		/// <summary>
		/// get a field value from reader as Double type. If the field value is null
		/// create a new Double value and sets the ref parm nullflag to true.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <param name="nullFlag">ref parm to set the null flag</param>
		/// <returns>value of the field. or new Double value for null</returns>		
		public override Double GetDouble(IDataReader reader, int index, ref bool nullFlag)
		{
			if(nullFlag = reader.IsDBNull(index))
				return 0;
			else
				return reader.GetDouble(index);
		}

		/// <summary>
		/// get a field value from reader as string type. If the field value is null
		/// create a new string and sets the ref parm nullflag to true.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <param name="nullFlag">ref parm to set the null flag</param>
		/// <returns>value of the field. or new string and nullflag=true for null</returns>		
		public override String GetString(IDataReader reader, int index, ref bool nullFlag)
		{
			if(nullFlag = reader.IsDBNull(index))
				return "";
			else
				return reader.GetString(index);
		}

		/// <summary>
		/// get a field value from reader as DateTime type. If the field value is null
		/// create a new DateTime(SqlDateTime.MinValue) and sets the ref parm nullflag to true.
		/// </summary>
		/// <param name="reader">IDataReader object</param>
		/// <param name="index">index of the column</param>
		/// <param name="nullFlag">ref parm to set the null flag</param>
		/// <returns>value of the field. or new DateTime value for null</returns>		
		public override DateTime GetDateTime(IDataReader reader, int index, ref bool nullFlag)
		{
			// A null date returns SqlDateTime.MinValue, not DateTime.MinValue or the Oracle
			// minimum, so callers must check nullFlag instead of comparing the returned value.
			if(nullFlag = reader.IsDBNull(index))
			{
				SqlDateTime sqlTemp = SqlDateTime.MinValue;
				return sqlTemp.Value;
			}
			return ReadDateTime(reader, index);
		}
		
		public override bool GetBoolean(IDataReader reader, int index, ref bool nullFlag)
		{
			if(nullFlag = reader.IsDBNull(index))
				return false;
			else
				return (reader.GetInt32(index)>0?true:false);
		}

		/// <summary>Looks for key duplication and foreign key violation errors</summary>
		/// <returns>always returns false</returns>
		/// <remarks>Also, sets the respective flags to true</remarks>
		public override bool ProcessError(System.Exception e, ref bool dupKey, ref bool fileNotFound, ref bool frgnKey, ref ErrorMask errCode)
		{		
			// Anything that is not a DbException is rethrown with throw e, which resets its stack
			// trace.
			if(!(e is DbException))
				throw e;

			// The check matches the exact type name, so a subclass or an exception from another
			// Oracle provider is not classified. Those exceptions leave every flag and errCode
			// unchanged.
			if(((DbException)e).GetType().ToString() == "System.Data.OracleClient.OracleException")
			{
				int errorCode;
				// Code is read through reflection, so this method needs no compile-time reference
				// to the exception type.
				PropertyInfo propInfo =( ((DbException)e).GetType()).GetProperty("Code");
				// The unboxing cast expects Code to be an int; any other property type makes the
				// cast throw.
				errorCode = (int)(propInfo.GetValue(((DbException)e),null));

				// The ref flags are only ever set to true here and never reset, so callers must
				// clear them before the call.
				switch(errorCode)
				{
					// The numbers are Oracle ORA- error numbers without the prefix.
					case 1: //unique constraint or primary key.
						//primary key violation
						dupKey = true;
						errCode = ErrorMask.DupKey;
						break;

					// Each of these missing-object errors is reported as FileNotFound.
					case 942: // Table does not exist.
					case 950: // Invalid DROP option.
					case 1418: // Specified index does not exist.
					case 1432: // public synonym to be dropped does not exist. (10g)					
					case 2289: // Sequence does not exist. Cannot issue currval.
					case 2443: // Constraint to be dropped does not exist.
					case 4080: // Trigger does not exist. (10g)
							   //File not found
						fileNotFound = true;
						errCode = ErrorMask.FileNotFound;
						break;

					case 2291: 
					case 2292: // Child record found on delete.
						//foreign key (parent key) violation
						frgnKey = true;
						errCode = ErrorMask.ForeignKey;
						break;
				
					// Unlisted codes set ErrorMask.Other but no flag.
					default:
						//anything else
						errCode = ErrorMask.Other;
						return false;
				}

			}

			// Every path returns false. Callers can only tell the outcome from the flags and
			// errCode.
			return false;
		}

		public override IDbConnection NewConnection(string cs)
		{
			return new OracleConnection(cs);
		}

		public void DisposeReaders()
		{
		}

		public void CloseReader(IDataReader dataReader)
		{
		}

		/// <summary>
		/// Sets the minimum value to the parameter
		/// </summary>
		public DateTime MinDateTimeValue()
		{
			// The Oracle minimum date; both directions of the empty-date mapping depend on it.
			OracleDateTime oracleDateTimeMin = OracleDateTime.MinValue;
			return oracleDateTimeMin.Value;
		}

		public void PrepareExecuteCommand(IDbCommand dbCommand)
		{
		}

		public void AddInfoHandler(IDbConnection connection, object readInfoMessage)
		{
		}

		public string GetUserStmt()
		{
			return "SELECT USER FROM DUAL";
		}

		#endregion IdbmsHandler Members
		
	}

}
