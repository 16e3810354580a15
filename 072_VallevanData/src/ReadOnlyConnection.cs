/*
 * Hands out commands on its connection and subscribes to each one's ReaderOpened, remembering only
 * the most recent reader. Close shuts that reader, if it is still open, before closing the
 * connection. Readers from earlier fetches are not tracked.
 */
using System.Data;

namespace Vallevan.Data
{
	public class ReadOnlyConnection : Connection
	{
		private IDataReader lastOpenReader = null;

		internal ReadOnlyConnection(IDbmsHandler dbmsHandler, string connectionString)
		{
			InitConnection(dbmsHandler, connectionString);
		}
		
		internal ReadOnlyConnection(IDbmsHandler dbmsHandler, IDbConnection connection)
		{
			InitConnection(dbmsHandler, connection);
		}
				
		public virtual ReadOnlyCommand GetCommand(string statement, bool external)
		{
			ReadOnlyCommand cmd = new ReadOnlyCommand(m_DbmsHandler.NewCommand(statement, m_Connection), m_DbmsHandler, external);
			cmd.ReaderOpened += readerOpened;
			return cmd;
		}

		private void readerOpened(object sender, ReadOnlyCommand.ReaderOpenedEventArgs e)
		{
			// A handled fetch error passes null here, so Close then skips the reader.
			this.lastOpenReader = e.Reader;
		}
		
		public override void Close()
		{
			if (lastOpenReader != null && !lastOpenReader.IsClosed)
			{
				lastOpenReader.Close();
			}
			 base.Close();
		}

	}

}
