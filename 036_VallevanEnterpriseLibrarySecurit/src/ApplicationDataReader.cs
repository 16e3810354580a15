/*
 * Opens data readers over the Application table's ApplicationId and ApplicationDescription columns
 * through an OLE DB DataStore, returning either every row or the rows for one id, ordered by id.
 * Each Open call first runs init_reader, which picks up a thread-slot transaction and builds a
 * fresh store. Dispose then closes the reader, the connection and the store, in that order, with
 * each later step in a finally.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access
{
    using System;
	using System.Data;
	using System.Threading;
	using Vallevan.Data;
	using Vallevan.EnterpriseLibrary.Security;

	public class ApplicationDataReader : IDisposable
    {
		#region Table Adapter Members 

		/// <summary>
		/// Transaction used for the connection and reader; either set by the caller or taken from
		/// the thread's named data slot.
		/// </summary>
		IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Last transaction read from the thread slot, kept so Initialize can tell a slot-supplied
		/// transaction from one the caller set.
		/// </summary>
		IDbTransaction m_SlotTransaction;

		public ApplicationDataReader() 
        {
        }

		void init_reader()
        {
			Initialize();
			
			dsDefault = new DataStore(new AccessHandler(),
				"System.Data.OleDb", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);

			m_Disposed = false;
			// Open sets this back to false straight after this call, so Dispose will close the
			// reader it returns.
			m_Closed = true;
        }
		
		public IDbTransaction Transaction 
        {
			get { return daCurrentTransaction; }
			set { daCurrentTransaction = value; }
		}

		#region Open

		public IDataReader Open()
		{
		    init_reader();
			
            m_Closed = false;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		  			
			cmApplicationSelect5 = connDefault.GetCommand(
								"SELECT TM1.[ApplicationId], " + 
								"TM1.[ApplicationDescription] " +
								"FROM [Application] TM1 ORDER BY TM1.[ApplicationId] "
								, false);
			
			// Without a transaction the configured reader behavior applies; inside one, behavior 0
			// (CommandBehavior.Default) is passed.
			ApplicationSelect5 = cmApplicationSelect5.ExecuteReader(daCurrentTransaction==null?Configuration.ReaderCommandBehavior:0);
		    
			return ApplicationSelect5;
		}

		public IDataReader OpenByApplicationId(string applicationId)
		{
		    init_reader();
			
            m_Closed = false;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			
			cmApplicationSelect5 = connDefault.GetCommand(
								"SELECT TM1.[ApplicationId], " + 
								"TM1.[ApplicationDescription] " + 
								"FROM [Application] TM1 WHERE TM1.[ApplicationId] = @ApplicationId " +
								"ORDER BY TM1.[ApplicationId] "
				, false);

			// The parameter is added only when the command has none yet, so it never ends up with
			// two @ApplicationId entries.
			if (cmApplicationSelect5.IDbCommand.Parameters.Count == 0)
			{
				cmApplicationSelect5.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@ApplicationId", DbType.AnsiString, 50 ) );
			}

			cmApplicationSelect5.SetParameter(0, applicationId);
			
			ApplicationSelect5 = cmApplicationSelect5.ExecuteReader(daCurrentTransaction==null?Configuration.ReaderCommandBehavior:0);
		    
			return ApplicationSelect5;
		}
		#endregion Open

		#region IDisposable Members

		public void Dispose()
		{
			// Makes repeat Close or Dispose calls do nothing; the next Open clears this flag
			// through init_reader.
			if (!m_Disposed)
			{
				m_Disposed = true;
				
				try
				{
					// Skips the reader if no Open call ever assigned one.
					if (!m_Closed && ApplicationSelect5 != null)
					{
						m_Closed = true;
						ApplicationSelect5.Close();
					}
				}
				finally
				{
					try
					{	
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

		#endregion IDisposable Members

		#region IClosable Members

		public void Close()
		{
			Dispose();
		}
		#endregion

		#endregion Table Adapter Members 
		
		#region Properties and Members
		
		bool m_Disposed;
		bool m_Closed;

		protected void Cleanup()
		{
			if (dsDefault != null)
				dsDefault.Dispose();
        }

		void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			
            // A transaction the caller set is kept; a null one, or one that came from the slot, is
            // refreshed from the slot's current value.
            if(Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}

		string scmdbuf;
		
		DataStore dsDefault;
		ReadWriteConnection connDefault;

		ReadWriteCommand cmApplicationSelect5;
		System.Data.IDataReader ApplicationSelect5; 

		#endregion Properties and Members
		
	}
}
