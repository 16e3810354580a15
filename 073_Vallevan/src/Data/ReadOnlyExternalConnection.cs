/*
 * Wraps a database connection and transaction owned by someone else: each command it hands out is
 * tied to that transaction when built, and Close does nothing, so the owner's connection stays
 * open.
 */
using System.Data;
using System.Data.SqlClient;

namespace Vallevan.Data
{
	public class ReadOnlyExternalConnection	: ReadOnlyConnection
	{
		#region PRIVATE_VARIABLES
		IDbTransaction dbTransaction;
		#endregion PRIVATE_VARIABLES

		public ReadOnlyExternalConnection(IDbmsHandler dbmsHandler, IDbConnection conn, IDbTransaction trans) : base(dbmsHandler, conn)
		{
			dbTransaction = trans;			
		}
		
		public override ReadOnlyCommand GetCommand(string statement,bool external)
		{
			// The four-argument constructor sets the command's Transaction, so reads see the
			// owner's uncommitted work.
			ReadOnlyCommand cm = new ReadOnlyCommand(m_DbmsHandler.NewCommandFromCache(statement, m_Connection), m_DbmsHandler,dbTransaction, external);
			cm.ReaderOpened+=new ReaderOpenedEventHandler(this.readerOpened);
			return cm;
		}

		public override ReadOnlyCommand GetNewCommand(string statement,bool external)
		{
			ReadOnlyCommand cm = new ReadOnlyCommand(m_DbmsHandler.NewCommand(statement, m_Connection), m_DbmsHandler,dbTransaction,external);
			cm.ReaderOpened+=new ReaderOpenedEventHandler(this.readerOpened);
			return cm;
		}

		public override void Close()
		{
			// No hace nada
		}

	}
}
