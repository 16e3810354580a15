using System;
using System.Data;
using System.Data.Odbc;

using Jalnora.ReverseEngineering.Data.Database;
using Jalnora.ReverseEngineering.Data.Errors;
using Jalnora.ReverseEngineering.Data.Runtime;

namespace Jalnora.ReverseEngineering.Data
{
	/// <summary>
	/// Connection to the database a ConnectionInfo describes, through ODBC. Connection and read
	/// errors go to the DBEventsHandler listeners.
	/// </summary>
	public class DBConnection
	{
		private ConnectionInfo connInfo;
		private OdbcConnection connection;

		public DBConnection(ConnectionInfo connInfo)
		{
			this.connInfo = connInfo;
		}

		public ConnectionInfo ConnectionInformation
		{
			get { return connInfo; }
		}

		/// <summary>
		/// ODBC connection, null until Connect succeeds.
		/// </summary>
		public OdbcConnection Connection
		{
			get { return connection; }
		}

		/// <summary>
		/// Only ODBC connections to MySQL can be read; any other throws.
		/// </summary>
		public void Connect()
		{
			if (!connInfo.ConnectionType.Equals("ODBC"))
				throw new InvalidConnectionTypeException(connInfo.ConnectionType);
			if (!connInfo.DBMS.Equals("MySQL"))
				throw new InvalidConnectionDBMSException(connInfo.DBMS, connInfo.ConnectionType);
			try
			{
				connection = new OdbcConnection(connInfo.GetODBCConnectionString());
				connection.Open();
			}
			catch (Exception ex)
			{
				connection = null;
				DBEventsHandler.Instance.SendError("Error connecting to the database", ex);
			}
		}

		/// <summary>
		/// The metadata of the database; empty when not connected.
		/// </summary>
		public DataSet GetDBInformation()
		{
			if (connection == null)
				return new DataSet("Metadata");
			try
			{
				return new MetadataReader(connection, connInfo.Database.Trim().Equals("") ? connection.Database : connInfo.Database).Read();
			}
			catch (Exception ex)
			{
				DBEventsHandler.Instance.SendError("Error reading the database information", ex);
				return new DataSet("Metadata");
			}
		}

		public void Disconnect()
		{
			if (connection != null)
			{
				connection.Close();
				connection = null;
			}
		}
	}
}
