/*
 * Opens a forward-only reader over the VersionNumber column of the Version table, either every row
 * in ascending order or only the row matching one key. Each open first runs init_reader, which
 * takes the transaction from the thread's named data slot when needed and builds a new DataStore,
 * then gets a connection and executes the query. Dispose, which Close calls, closes the reader,
 * then the connection, then the DataStore.
 */
using System;
using System.Data;
using System.Resources;
using Vallevan.Data;
using Vallevan.Utils;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	public class VersionDataReader : IDisposable
	{
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		private string scmdbuf;
		private bool m_Disposed;
		private bool m_Closed;
		private DataStore dsDefault;

		private ReadWriteConnection connDefault;

		private ReadWriteCommand cmVersionSelect5;
		private IDataReader VersionSelect5;


		public VersionDataReader()
		{
		}

		private void init_reader()
		{
			Initialize();
			dsDefault = new DataStore(new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}

		/// <summary>
		/// Gets or sets the current transaction used by this data adapter.
		/// </summary>
		public IDbTransaction Transaction
		{
			get
			{
				return daCurrentTransaction;
			}
			set
			{
				daCurrentTransaction = value;
			}
		}

		public IDataReader Open()
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmVersionSelect5 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ TM1.VersionNumber FROM Version TM1 ORDER BY TM1.VersionNumber " , false);
			// Without a transaction the configured reader command behavior is passed; inside a
			// transaction CommandBehavior.Default is used instead.
			VersionSelect5 = cmVersionSelect5.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return VersionSelect5;
		}

		public IDataReader OpenByVersionNumber(int versionNumber)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmVersionSelect5 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ TM1.VersionNumber FROM Version TM1 WHERE TM1.VersionNumber = :VersionNumber ORDER BY TM1.VersionNumber " , false);
			// The parameter is added only when the command has none, so a command that already
			// carries it is reused; the key always goes into index 0.
			if(cmVersionSelect5.IDbCommand.Parameters.Count == 0)
			{
				cmVersionSelect5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", DbType.Int32));
			}
			cmVersionSelect5.SetParameter(0, versionNumber);
			VersionSelect5 = cmVersionSelect5.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return VersionSelect5;
		}

		public void Dispose()
		{
			// The flag is set before any release step, so a second Dispose or Close does nothing
			// even if the first one threw.
			if(!m_Disposed)
			{
				m_Disposed = true;
				try
				{
					// The reader is closed only if an open call reached ExecuteReader and left it
					// non-null.
					if(!m_Closed && VersionSelect5 != null )
					{
						m_Closed = true;
						VersionSelect5.Close();
					}
				}
				finally
				{
					try
					{
						// connDefault is set only by Open or OpenByVersionNumber, so it is skipped
						// for a reader that was never opened.
						if (connDefault != null)
							connDefault.Close();
					}
					finally
					{
						Cleanup();
					}
				}
			}
		}

		public void Close()
		{
			Dispose();
		}
		/// <summary>
		/// Non-Public member.
		/// </summary>
		protected void Cleanup()
		{
			if (dsDefault != null)
				dsDefault.Dispose();
		}
		
		/// <summary>
		/// Non-Public memeber.
		/// </summary>
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			// The slot value replaces Transaction only when none is set or it still holds the last
			// slot value, so an explicitly assigned transaction is kept across opens.
			if(this.Transaction == null || this.Transaction == m_SlotTransaction)
			{
				this.Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
			}
		}
	}
}
