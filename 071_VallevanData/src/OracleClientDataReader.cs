/*
 * Wraps a provider data reader and converts Oracle column values into requested types: integer
 * columns become Int16 or Boolean, and Guids are parsed from strings or built from raw bytes.
 */
using System;
using System.Data;
using System.Data.OracleClient;

namespace Vallevan.Data
{

	public class OracleClientDataReader : VallevanDataReader
	{
		public OracleClientDataReader(IDataReader dataReader) : base(dataReader)
		{}

		public override Int16 GetInt16(int i)
		{
			return (Int16)this.DataReader.GetInt32(i);
		}

		public override Guid GetGuid(int i)
		{
			if(this.DataReader.GetFieldType(i).Equals(typeof(String)))
				return new Guid(this.DataReader.GetString(i));

			// Non-string columns must hold a 16-byte array, and the inner reader must be an
			// OracleDataReader, or this throws.
			return new Guid((byte[]) ((OracleDataReader)this.DataReader).GetValue(i));
		}

		public override bool GetBoolean(int i)
		{
			// Only positive values read as true; zero and negatives read as false.
			return ((this.DataReader.GetInt32(i) > 0)? true : false);
		}

		public byte[] GetLob(int i)
		{
			return (byte[]) this.DataReader.GetValue(i);
		}

	}
}
