/*
 * Hands out ReadOnlyCommand objects bound to this connection's DBMS handler and database
 * connection, either from the handler's command cache or freshly built, and subscribes the
 * connection to every reader those commands open.
 */
using System.Data;
using System.Data.SqlClient;

namespace Vallevan.Data
{
	public class ReadOnlyConnection : Connection
	{
		#region CONSTRUCTORS

		internal ReadOnlyConnection(IDbmsHandler dbmsHandler, string connectionString)
		{
			InitConnection(dbmsHandler,connectionString);
		}

		 internal ReadOnlyConnection(IDbmsHandler dbmsHandler, IDbConnection connection)
		{
			InitConnection(dbmsHandler, connection);
		}
		
		#endregion CONSTRUCTORS

		#region PUBLIC_METHODS

		public virtual ReadOnlyCommand GetCommand(string statement, bool external)
		{
			ReadOnlyCommand cm = new ReadOnlyCommand(m_DbmsHandler.NewCommandFromCache(statement, m_Connection), m_DbmsHandler, external);
			// Subscribing here lets the connection learn of each reader the command opens.
			cm.ReaderOpened+=new ReaderOpenedEventHandler(this.readerOpened);
			return cm;
		}

		/// <summary>
		/// Always builds a new command, bypassing the handler's cache.
		/// </summary>
		public virtual ReadOnlyCommand GetNewCommand(string statement, bool external)
		{
			ReadOnlyCommand cm = new ReadOnlyCommand(m_DbmsHandler.NewCommand(statement, m_Connection), m_DbmsHandler, external);
			cm.ReaderOpened+=new ReaderOpenedEventHandler(this.readerOpened);
			return cm;
		}
		#endregion PUBLIC_METHODS
	}
}
