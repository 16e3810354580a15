/*
 * Works on a connection and transaction supplied by the caller. Each command gets the transaction,
 * no reader is tracked, and Close does nothing, so the connection stays open.
 */
using System.Data;

namespace Vallevan.Data
{
	public class ReadOnlyExternalConnection : ReadOnlyConnection
	{
		private IDbTransaction dbTransaction;

		public ReadOnlyExternalConnection(IDbmsHandler dbmsHandler, IDbConnection conn, IDbTransaction trans) : 
			base(dbmsHandler, conn)
		{
            dbTransaction = trans;            
		}

		public override ReadOnlyCommand GetCommand(string statement, bool external)
		{
			return new ReadOnlyCommand(m_DbmsHandler.NewCommand(statement, m_Connection), m_DbmsHandler, dbTransaction, external);
		}
		
		public override void Close()
		{
		}

	}

}
