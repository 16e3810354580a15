// Stand-in for the MySQLDriverCS ADO.NET driver: hands every call on to MySql.Data 6.9.12.
// It reads a whole result set when a reader is opened, as the MySQL handler expects (it never
// closes a reader before the next statement on the connection), and it reports server errors as
// MySQLException with the server's error number.
// The MySQL servers of its day took the table option TYPE=InnoDB; MariaDB only takes
// ENGINE=InnoDB, so statements are passed on with that clause rewritten (the SQL callers give
// stays as they wrote it). MySql.Data 6.9 asks for results in each column's own character set and
// cannot decode utf8mb3, the set MariaDB reports for its system columns (e.g. of SHOW WARNINGS, which
// MySql.Data runs after any statement that leaves warnings), so each opened connection asks for
// its results in utf8mb4 instead. Foreign-key failures come from today's servers as 1451 and 1452;
// the servers of its day sent 1217 and 1216, which is what MySQLException.Number reports.
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;

namespace MySQLDriverCS
{
	[Serializable]
	public class MySQLException : DbException
	{
		private int m_Number;

		public MySQLException(MySqlException inner) : base(inner.Message, inner)
		{
			m_Number = inner.Number == 1451 ? 1217 : inner.Number == 1452 ? 1216 : inner.Number;
		}

		protected MySQLException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_Number = info.GetInt32("Number");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Number", m_Number);
		}

		/// <summary>
		/// The server's error number, e.g. 1062 for a duplicate key.
		/// </summary>
		public int Number
		{
			get { return m_Number; }
		}
	}

	public class MySQLConnection : IDbConnection
	{
		internal MySqlConnection m_Connection;

		public MySQLConnection(string connectionString)
		{
			m_Connection = new MySqlConnection(connectionString);
		}

		public string ConnectionString
		{
			get { return m_Connection.ConnectionString; }
			set { m_Connection.ConnectionString = value; }
		}

		public int ConnectionTimeout { get { return m_Connection.ConnectionTimeout; } }
		public string Database { get { return m_Connection.Database; } }
		public ConnectionState State { get { return m_Connection.State; } }

		public void Open()
		{
			try
			{
				m_Connection.Open();
				new MySqlCommand("SET character_set_results = utf8mb4", m_Connection).ExecuteNonQuery();
			}
			catch (MySqlException e)
			{
				throw new MySQLException(e);
			}
		}

		public void Close()
		{
			m_Connection.Close();
		}

		public void ChangeDatabase(string databaseName)
		{
			m_Connection.ChangeDatabase(databaseName);
		}

		public IDbTransaction BeginTransaction()
		{
			return new MySQLTransaction(this, m_Connection.BeginTransaction());
		}

		public IDbTransaction BeginTransaction(IsolationLevel il)
		{
			return new MySQLTransaction(this, m_Connection.BeginTransaction(il));
		}

		public IDbCommand CreateCommand()
		{
			return new MySQLCommand("", this);
		}

		public void Dispose()
		{
			m_Connection.Dispose();
		}
	}

	public class MySQLTransaction : IDbTransaction
	{
		private MySQLConnection m_Connection;
		internal MySqlTransaction m_Transaction;

		internal MySQLTransaction(MySQLConnection connection, MySqlTransaction transaction)
		{
			m_Connection = connection;
			m_Transaction = transaction;
		}

		public IDbConnection Connection { get { return m_Connection; } }
		public IsolationLevel IsolationLevel { get { return m_Transaction.IsolationLevel; } }

		public void Commit()
		{
			try
			{
				m_Transaction.Commit();
			}
			catch (MySqlException e)
			{
				throw new MySQLException(e);
			}
		}

		public void Rollback()
		{
			m_Transaction.Rollback();
		}

		public void Dispose()
		{
			m_Transaction.Dispose();
		}
	}

	public class MySQLCommand : IDbCommand
	{
		private static readonly Regex TableType = new Regex(@"\bTYPE\s*=\s*InnoDB\b", RegexOptions.IgnoreCase);

		private MySqlCommand m_Command = new MySqlCommand();
		private MySQLConnection m_Connection;
		private MySQLTransaction m_Transaction;
		private string m_CommandText;

		public MySQLCommand(string commandText, MySQLConnection connection)
		{
			CommandText = commandText;
			Connection = connection;
		}

		public string CommandText
		{
			get { return m_CommandText; }
			set
			{
				m_CommandText = value;
				m_Command.CommandText = value == null ? null : TableType.Replace(value, "ENGINE=InnoDB");
			}
		}

		public int CommandTimeout
		{
			get { return m_Command.CommandTimeout; }
			set { m_Command.CommandTimeout = value; }
		}

		public CommandType CommandType
		{
			get { return m_Command.CommandType; }
			set { m_Command.CommandType = value; }
		}

		public IDbConnection Connection
		{
			get { return m_Connection; }
			set
			{
				m_Connection = (MySQLConnection)value;
				m_Command.Connection = m_Connection == null ? null : m_Connection.m_Connection;
			}
		}

		public IDbTransaction Transaction
		{
			get { return m_Transaction; }
			set
			{
				m_Transaction = (MySQLTransaction)value;
				m_Command.Transaction = m_Transaction == null ? null : m_Transaction.m_Transaction;
			}
		}

		public IDataParameterCollection Parameters { get { return m_Command.Parameters; } }

		public UpdateRowSource UpdatedRowSource
		{
			get { return m_Command.UpdatedRowSource; }
			set { m_Command.UpdatedRowSource = value; }
		}

		public IDbDataParameter CreateParameter()
		{
			return m_Command.CreateParameter();
		}

		public void Cancel()
		{
			m_Command.Cancel();
		}

		public void Prepare()
		{
			m_Command.Prepare();
		}

		public int ExecuteNonQuery()
		{
			try
			{
				return m_Command.ExecuteNonQuery();
			}
			catch (MySqlException e)
			{
				throw new MySQLException(e);
			}
		}

		public object ExecuteScalar()
		{
			try
			{
				return m_Command.ExecuteScalar();
			}
			catch (MySqlException e)
			{
				throw new MySQLException(e);
			}
		}

		public IDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		/// <summary>
		/// The rows are read at once into a table and served from there.
		/// </summary>
		public IDataReader ExecuteReader(CommandBehavior behavior)
		{
			DataTable table = new DataTable();
			try
			{
				using (MySqlDataReader reader = m_Command.ExecuteReader(behavior))
				{
					for (int i = 0; i < reader.FieldCount; i++)
					{
						string name = reader.GetName(i);
						table.Columns.Add(table.Columns.Contains(name) ? name + i : name, reader.GetFieldType(i));
					}
					object[] values = new object[reader.FieldCount];
					while (reader.Read())
					{
						reader.GetValues(values);
						table.Rows.Add(values);
					}
				}
			}
			catch (MySqlException e)
			{
				throw new MySQLException(e);
			}
			return new MySQLDataReader(table.CreateDataReader());
		}

		public void Dispose()
		{
			m_Command.Dispose();
		}
	}

	/// <summary>
	/// Serves the rows read by MySQLCommand.ExecuteReader. The typed getters convert the value
	/// they find, so e.g. GetInt32 reads a COUNT(*) that the server sends as a BIGINT.
	/// </summary>
	public class MySQLDataReader : IDataReader
	{
		private IDataReader m_Rows;

		internal MySQLDataReader(IDataReader rows)
		{
			m_Rows = rows;
		}

		public object this[int i] { get { return m_Rows[i]; } }
		public object this[string name] { get { return m_Rows[name]; } }
		public int Depth { get { return m_Rows.Depth; } }
		public bool IsClosed { get { return m_Rows.IsClosed; } }
		public int RecordsAffected { get { return m_Rows.RecordsAffected; } }
		public int FieldCount { get { return m_Rows.FieldCount; } }

		public bool Read() { return m_Rows.Read(); }
		public bool NextResult() { return m_Rows.NextResult(); }
		public void Close() { m_Rows.Close(); }
		public void Dispose() { m_Rows.Dispose(); }
		public DataTable GetSchemaTable() { return m_Rows.GetSchemaTable(); }
		public string GetName(int i) { return m_Rows.GetName(i); }
		public int GetOrdinal(string name) { return m_Rows.GetOrdinal(name); }
		public string GetDataTypeName(int i) { return m_Rows.GetDataTypeName(i); }
		public Type GetFieldType(int i) { return m_Rows.GetFieldType(i); }
		public object GetValue(int i) { return m_Rows.GetValue(i); }
		public int GetValues(object[] values) { return m_Rows.GetValues(values); }
		public bool IsDBNull(int i) { return m_Rows.IsDBNull(i); }
		public IDataReader GetData(int i) { return m_Rows.GetData(i); }
		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) { return m_Rows.GetBytes(i, fieldOffset, buffer, bufferoffset, length); }
		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) { return m_Rows.GetChars(i, fieldoffset, buffer, bufferoffset, length); }

		public bool GetBoolean(int i) { return Convert.ToBoolean(m_Rows.GetValue(i)); }
		public byte GetByte(int i) { return Convert.ToByte(m_Rows.GetValue(i)); }
		public char GetChar(int i) { return Convert.ToChar(m_Rows.GetValue(i)); }
		public short GetInt16(int i) { return Convert.ToInt16(m_Rows.GetValue(i)); }
		public int GetInt32(int i) { return Convert.ToInt32(m_Rows.GetValue(i)); }
		public long GetInt64(int i) { return Convert.ToInt64(m_Rows.GetValue(i)); }
		public float GetFloat(int i) { return Convert.ToSingle(m_Rows.GetValue(i)); }
		public double GetDouble(int i) { return Convert.ToDouble(m_Rows.GetValue(i)); }
		public decimal GetDecimal(int i) { return Convert.ToDecimal(m_Rows.GetValue(i)); }
		public DateTime GetDateTime(int i) { return Convert.ToDateTime(m_Rows.GetValue(i)); }
		public string GetString(int i) { return Convert.ToString(m_Rows.GetValue(i)); }
		public Guid GetGuid(int i) { return m_Rows.GetGuid(i); }
	}
}
