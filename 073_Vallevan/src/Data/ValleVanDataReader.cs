/*
 * Wraps an IDataReader and forwards every member of IDataReader to it through virtual methods, so
 * subclasses can change how single values are read. The integer indexer is implemented explicitly
 * and goes through the overridable ReadRecord, while the name indexer calls the wrapped reader
 * directly. SqlVallevanExternalDataReader overrides GetDecimal so that several numeric column
 * types are accepted and widened to decimal.
 */
using System;
using System.Data;

namespace Vallevan.Data
{    /// <summary>
     /// Summary description for ValleVanDataReader.

     /// </summary>
    public class VallevanDataReader : IDataReader
    {
        /// <summary>
        /// The wrapped reader is set once by the constructor and exposed through DataReader, so
        /// subclasses and callers can reach the underlying provider reader.
        /// </summary>
        protected IDataReader m_DataReader;
        public VallevanDataReader(IDataReader dataReader)
        {
            m_DataReader = dataReader;
        }
        public IDataReader DataReader { get { return m_DataReader; } }
        public virtual int RecordsAffected
        {
            get
            {
                return m_DataReader.RecordsAffected;
            }
        }
        public virtual bool IsClosed
        {
            get
            {
                return m_DataReader.IsClosed;
            }
        }
        public virtual bool NextResult()
        {
            return m_DataReader.NextResult();
        }
        public virtual void Close()
        {
            m_DataReader.Close();
        }
        public virtual bool Read()
        {
            return m_DataReader.Read();
        }
        public virtual int Depth
        {
            get
            {
                return m_DataReader.Depth;
            }
        }
        public virtual DataTable GetSchemaTable()
        {
            return m_DataReader.GetSchemaTable();
        }
        public virtual void Dispose()
        {
            m_DataReader.Dispose();
        }
        public virtual int GetInt32(int i)
        {
            return m_DataReader.GetInt32(i);
        }
        public virtual object this[string name]
        {
            get
            {
                return m_DataReader[name];
            }
        }
        /// <summary>
        /// Explicit interface implementation: indexing through an IDataRecord or IDataReader
        /// reference goes to ReadRecord, while the class itself has only the public string indexer
        /// and no public integer one.
        /// </summary>
        object IDataRecord.this[int i]
        {
            get
            {
                return ReadRecord(i);
            }
        }
        /// <summary>
        /// Default lookup by column ordinal; override it to convert or substitute the values that
        /// the integer indexer returns.
        /// </summary>
        public virtual object ReadRecord(int i)
        {
            return m_DataReader[i];
        }


        public virtual object GetValue(int i)
        {
            return m_DataReader.GetValue(i);
        }
        public virtual bool IsDBNull(int i)
        {
            return m_DataReader.IsDBNull(i);
        }
        public virtual long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            return m_DataReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
        }
        public virtual byte GetByte(int i)
        {
            return m_DataReader.GetByte(i);
        }
        public virtual Type GetFieldType(int i)
        {
            return m_DataReader.GetFieldType(i);
        }
        public virtual decimal GetDecimal(int i)
        {
            return m_DataReader.GetDecimal(i);
        }
        public virtual int GetValues(object[] values)
        {
            return m_DataReader.GetValues(values);
        }
        public virtual string GetName(int i)
        {
            return m_DataReader.GetName(i);
        }
        public virtual int FieldCount
        {
            get
            {
                return m_DataReader.FieldCount;
            }
        }
        public virtual long GetInt64(int i)
        {
            return m_DataReader.GetInt64(i);
        }
        public virtual double GetDouble(int i)
        {
            return m_DataReader.GetDouble(i);
        }
        public virtual bool GetBoolean(int i)
        {
            return m_DataReader.GetBoolean(i);
        }
        public virtual Guid GetGuid(int i)
        {
            return m_DataReader.GetGuid(i);
        }
        public virtual DateTime GetDateTime(int i)
        {
            return m_DataReader.GetDateTime(i);
        }
        public virtual int GetOrdinal(string name)
        {
            return m_DataReader.GetOrdinal(name);
        }
        public virtual string GetDataTypeName(int i)
        {
            return m_DataReader.GetDataTypeName(i);
        }
        public virtual float GetFloat(int i)
        {
            return m_DataReader.GetFloat(i);
        }
        public virtual IDataReader GetData(int i)
        {
            return m_DataReader.GetData(i);
        }
        public virtual long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            return m_DataReader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
        }
        public virtual string GetString(int i)
        {
            return m_DataReader.GetString(i);
        }
        public virtual char GetChar(int i)
        {
            return m_DataReader.GetChar(i);
        }
        public virtual Int16 GetInt16(int i)
        {
            return m_DataReader.GetInt16(i);
        }
    }	/// <summary>
	/// summary description fro SqlVallevanExternalDataReader.
	/// </summary>
	public class SqlVallevanExternalDataReader:VallevanDataReader
	{
		public SqlVallevanExternalDataReader(IDataReader dataReader):base(dataReader)
		{

		}	public override decimal GetDecimal(int index)
		{
			// Reads the raw value and converts it instead of calling the wrapped reader's
			// GetDecimal, so integer and floating columns also succeed; for example, an Int16
			// value of 7 becomes 7m.
			return ReadNumeric( DataReader,index);
		}
		/// <summary>
		/// Converts according to the runtime type of the value. A decimal is unboxed directly,
		/// byte, short, int and long widen exactly, float and double use the explicit decimal
		/// conversion, and any other type throws InvalidCastException naming the column and the
		/// type.
		/// </summary>
		private decimal ReadNumeric(IDataReader reader, int index)
		{
			
			// A NULL column yields DBNull, whose type matches none of the cases, so it ends in the
			// InvalidCastException.
			object val =  reader.GetValue(index);
			Type t = val.GetType();
			if (t == typeof(decimal))
			{
				return (decimal)val;
			}
			if (t == typeof(Byte))
			{
				return (decimal)(Byte)val;
			}
			if (t == typeof(int))
			{
				return (decimal)(int)val;
			}
			if (t == typeof(System.Int16))
			{
				return (decimal)(Int16)val;
			}
			if (t == typeof(Int64))
			{
				return (decimal)(Int64)val;
			}
			// The explicit conversion from float or double throws OverflowException for NaN,
			// infinity or magnitudes beyond decimal's range; for example, 1e30 overflows.
			if (t == typeof(float))
			{
				return (decimal)(float)val;
			}
			if (t == typeof(double))
			{
				return (decimal)(double)val;
			}
			throw new InvalidCastException("Type returned for" +reader.GetName(index) + ": " + t.ToString());
		}	

	/// <summary>
	/// Uses the same type dispatch as ReadNumeric, but for integer and floating types it reads the
	/// column again through the reader's typed getters instead of unboxing the value already
	/// fetched; the int, short and long results widen implicitly to decimal.
	/// </summary>
	private decimal ReadNumeric2(IDataReader reader, int index)
		{
			
			
			object val =  reader.GetValue(index);
			Type t = val.GetType();
			if (t == typeof(decimal))
			{
				return (decimal)val;
			}
			if (t == typeof(Byte))
			{
				return (decimal)(Byte)val;
			}
			if (t == typeof(int))
			{
				return reader.GetInt32(index);
			}
			if (t == typeof(System.Int16))
			{
				return reader.GetInt16(index);
			}
			if (t == typeof(Int64))
			{
				return reader.GetInt64(index);
			}
			if (t == typeof(float))
			{
				return (decimal)reader.GetFloat(index);
			}
			if (t == typeof(double))
			{
				return (decimal)reader.GetDouble(index);
			}
			throw new InvalidCastException("Type returned for" +reader.GetName(index) + ": " + t.ToString());
		}	
	}
}
