/*
 * A read-write connection with no transaction handling: commands are built without a
 * back-reference to this connection, so they never close its reader or take a transaction, and
 * BeginTransaction, Commit and Rollback do nothing, leaving each statement to commit on its own.
 */
using System.Data.SqlClient;

namespace Vallevan.Data
{
	public class ReadWriteAutocommitConnection : ReadWriteConnection
	{

		#region CONSTRUCTORS

		internal ReadWriteAutocommitConnection(IDbmsHandler dbmsHandler, string connectionString, string transactionSlotName)
		{
			m_TransactionSlotName=transactionSlotName;
			InitConnection(dbmsHandler, connectionString);
		}

		#endregion CONSTRUCTORS

		#region PUBLIC_METHODS

		public override ReadWriteCommand GetCommand(string statement, bool external)
		{
			// The three-argument constructor leaves rwConnection null, which is what skips the
			// CloseReader and transaction steps in ReadWriteCommand.
			ReadWriteCommand command = new ReadWriteCommand(m_DbmsHandler.NewCommandFromCache(statement, m_Connection), m_DbmsHandler, external);
			command.ReaderOpened+=new ReaderOpenedEventHandler(this.readerOpened);
			return command;
		}
		
		public override ReadWriteCommand GetNewCommand(string statement, bool external)
		{
			ReadWriteCommand command = new ReadWriteCommand(m_DbmsHandler.NewCommand(statement, m_Connection), m_DbmsHandler, external);
			command.ReaderOpened+=new ReaderOpenedEventHandler(this.readerOpened);
			return command;
		}
		
		public override void BeginTransaction()
		{
			//Do nothing
		}

		public override void Commit()
		{
			//Do nothing
		}
		
		public override void Rollback()
		{
			//Do nothing
		}
		
		#endregion PUBLIC_METHODS

	}
}
