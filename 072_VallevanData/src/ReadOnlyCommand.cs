/*
 * Runs its command through the handler. FetchData wraps the provider reader via the handler, moves
 * it to the first row, records whether that row exists and raises ReaderOpened. ExecuteStmt runs a
 * non-query. Failures go to the handler's ProcessReaderError with the error mask and the status
 * flags, and the exception is rethrown only when that call returns false.
 */
using System;
using System.Data;


namespace Vallevan.Data
{
	public class ReadOnlyCommand : Command
	{
		private bool _DupKey;
		private bool _FrgnKey;

		public ReadOnlyCommand(IDbCommand dbCommand, IDbmsHandler dbmsHandler, bool external) :
			base(dbCommand, dbmsHandler, external)
		{
		}

		public ReadOnlyCommand(IDbCommand dbCommand, IDbmsHandler dbmsHandler, IDbTransaction dbTransaction, bool external) : 
			this(dbCommand, dbmsHandler, external)
		{
			dbCommand.Transaction = dbTransaction;
		}

		/// <summary>
		/// Esegue la select/fetch
		/// </summary>
		public IDataReader ExecuteReader()
		{
			return dbmsHandler.GetDataReader(dbCommand.ExecuteReader(), external);
		}

		public IDataReader FetchData()
		{
			IDataReader reader = null;
			try
			{
				reader = ExecuteReader();
				// The reader already sits on the first row, so a caller reads that row before
				// calling Read again.
				moreRows = reader.Read();
			}
			catch (Exception e)
			{
				if (reader != null)
					reader.Close();
				reader = null;
				lockErr = false;
				fileNotFound = false;
				// When the handler accepts the error, FetchData returns null and ReaderOpened
				// still fires with a null reader.
				if(!dbmsHandler.ProcessReaderError(e, errMask, ref _DupKey, ref fileNotFound, ref _FrgnKey))
				{
					throw e;
				}
			}
			OnReaderOpened(new ReaderOpenedEventArgs(reader));
			return reader;
		}

		/// <remarks>
		/// Executes a SQL statement against the Connection.
		/// </remarks>		
		public void ExecuteStmt()
		{
			try
			{
				dbCommand.ExecuteNonQuery();
				lockErr = false;
				fileNotFound = false;
			}
			catch (System.SystemException e)
			{
				if (!dbmsHandler.ProcessReaderError(e, errMask, ref _DupKey, ref fileNotFound, ref _FrgnKey))
				{
					throw e;
				}
			}
		}

		public delegate void ReaderOpenedEventHandler(object sender, ReaderOpenedEventArgs e);
		public event ReaderOpenedEventHandler ReaderOpened;
		private void OnReaderOpened(ReaderOpenedEventArgs e)
		{
			if (ReaderOpened != null)
			{
				ReaderOpened(this, e);
			}
		}

		public class ReaderOpenedEventArgs : EventArgs
		{
			private readonly IDataReader reader;
			public ReaderOpenedEventArgs(IDataReader reader)
			{
				this.reader = reader;
			}

			public IDataReader Reader
			{
				get { return reader; }
			}
		}

	}

}
