/*
 * Implements IDataReader by forwarding each call to a wrapped provider reader. Most members are
 * virtual, so a subclass can change single getters. The constructor takes an object and casts it,
 * so anything that is not an IDataReader throws InvalidCastException there. Dispose and Close act
 * on the wrapped reader, and DataReader exposes it.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;


namespace Vallevan.Data
{
	/// <summary>
	/// Wraps IDataReaderBase
	/// </summary>
	public class VallevanDataReader : IDataReader
	{

		protected System.Data.IDataReader m_DataReader;

		public VallevanDataReader(object dataReader)
		{
			m_DataReader = (System.Data.IDataReader) dataReader;
		}

		/// <summary>
		/// Returns the wrapped reader itself; calls made on it bypass any overrides in a subclass.
		/// </summary>
		public IDataReader DataReader
		{
			get
			{
				return m_DataReader;
			}
		}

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

		/// <summary>
		/// Forwards directly with no buffering, so each call advances the provider reader.
		/// </summary>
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

		/// <summary>
		/// Disposes the wrapped reader, the only resource this class holds.
		/// </summary>
		public virtual void Dispose()
		{
			m_DataReader.Dispose();
		}

		public virtual int GetInt32(int i)
		{
			return m_DataReader.GetInt32(i);
		}

		/// <summary>
		/// Name lookup is public and virtual. The integer indexer below is an explicit interface
		/// member, reachable only through an IDataRecord or IDataReader reference, and cannot be
		/// overridden.
		/// </summary>
		public virtual object this[string name]
		{
			get
			{
				return m_DataReader[name];
			}
		}

		object System.Data.IDataRecord.this[int i] 
		{
			get
			{
				return m_DataReader[i];
			}
		}
		public virtual object GetValue(int i)
		{
			return m_DataReader.GetValue(i);
		}

		public virtual bool IsDBNull(int i)
		{
			return m_DataReader.IsDBNull(i);
		}

		/// <summary>
		/// Buffer and offset handling is left to the wrapped reader.
		/// </summary>
		public virtual long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
		{
			return m_DataReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
		}

		public virtual byte GetByte(int i)
		{
			return m_DataReader.GetByte(i);
		}

		public virtual IDataReader GetData(int i)
		{
			return m_DataReader.GetData(i);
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

		public virtual short GetInt16(int i)
		{
			return m_DataReader.GetInt16(i);
		}


	}

}
