/*
 * Runs reads and writes, tied to a ReadWriteConnection or standalone when built without one. Each
 * execution closes the connection's open reader, takes the connection's current transaction and
 * lets the handler prepare the command. FetchData and ExecuteStmt pass failures to
 * ProcessReaderError, which swallows errors covered by errMask, leaving the matching flag set, and
 * rethrows the rest.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Vallevan.Data
{
	public class ReadWriteCommand : Command
	{
		#region FIELDS
		private bool dupKey;
		private bool frgnKey;
		/// <summary>
		/// Null when the command comes from ReadWriteAutocommitConnection; every execution method
		/// checks it.
		/// </summary>
		private ReadWriteConnection rwConnection;
		#endregion FIELDS

		#region CONSTRUCTORS

		internal ReadWriteCommand(IDbCommand dbCommand, IDbmsHandler dbmsHandler, ReadWriteConnection rwConnection, bool external)
			:base(dbCommand,dbmsHandler, external)
		{
			this.rwConnection = rwConnection;
		}

		internal ReadWriteCommand(IDbCommand dbCommand, IDbmsHandler dbmsHandler, bool external)
			:base(dbCommand,dbmsHandler, external)
		{
		}
		
		#endregion CONSTRUCTORS

		#region PROPERTIES

		/// <summary>
		/// Both flags are reset when FetchData starts handling an error and after a successful
		/// ExecuteStmt.
		/// </summary>
		public bool ForeignKeyError
		{
			get{return frgnKey;}
		}

		public bool DupKey
		{
			get{return dupKey;}
		}

		#endregion PROPERTIES

		#region PUBLIC_METHODS

		public IDataReader ExecuteReader()
		{	
			// As in FetchData, a command from the autocommit connection has no connection to close
			// readers on, and one from a connection joins its transaction at each run.
			if (rwConnection!=null)
			{
				rwConnection.CloseReader();
				dbCommand.Transaction = rwConnection.CurrentTransaction;
			}

			dbmsHandler.PrepareExecuteCommand(dbCommand);

			IDataReader dataReader = dbmsHandler.GetDataReader(dbCommand.ExecuteReader(), external);

			OnReaderOpened(new ReaderOpenedEventArgs(dataReader));
			return dataReader;
		}

		public IDataReader ExecuteReader(CommandBehavior behavior)
		{
			if (rwConnection!=null)
			{
				rwConnection.CloseReader();
				dbCommand.Transaction = rwConnection.CurrentTransaction;
			}

			dbmsHandler.PrepareExecuteCommand(dbCommand);

			IDataReader dataReader = dbmsHandler.GetDataReader(dbCommand.ExecuteReader(behavior), external);

			OnReaderOpened(new ReaderOpenedEventArgs(dataReader));
			return dataReader;
		}

		// ExecuteReader con manejo de excepciones
		public IDataReader FetchData()
		{
			IDataReader dataReader;

			try
			{
				if (rwConnection!=null)
				{
					rwConnection.CloseReader();
					dbCommand.Transaction = rwConnection.CurrentTransaction;
				}

				dbmsHandler.PrepareExecuteCommand(dbCommand);

				dataReader = dbmsHandler.GetDataReader(dbCommand.ExecuteReader(), external);
				// ReaderOpened fires before the first Read, so the connection knows of the reader
				// even if Read throws.
				OnReaderOpened(new ReaderOpenedEventArgs(dataReader));
				moreRows = dataReader.Read();
			}
			catch(System.Exception e)
			{
				dataReader = null;

				dupKey = false;
				lockErr = false;
				frgnKey = false;
				fileNotFound = false;

				// All four flags are cleared first so only this error's flag can be left set.
				if (!dbmsHandler.ProcessReaderError(e, errMask, ref dupKey, ref fileNotFound, ref frgnKey))
					throw e;
			}
			
			return dataReader;
		}

		// ExecuteNonQuery con manejo de excepciones
		public int ExecuteStmt()
		{
			// -1 is what the caller gets when an error is masked; otherwise ExecuteNonQuery's
			// affected-row count replaces it.
			int ret = -1;
			
			try
			{
				if (rwConnection!=null)
				{
					rwConnection.CloseReader();
					dbCommand.Transaction = rwConnection.CurrentTransaction;
				}

				dbmsHandler.PrepareExecuteCommand(dbCommand);

				ret = dbCommand.ExecuteNonQuery();

				dupKey = false;
				lockErr = false;
				frgnKey = false;
				fileNotFound = false;
			}
			catch (System.SystemException e)
			{
				// Example: an insert that violates a unique key raises SqlException 2627; if
				// errMask includes DuplicateKeyError the handler returns true, so the method
				// returns -1 with DupKey true.
				if (!dbmsHandler.ProcessReaderError(e,errMask, ref dupKey, ref fileNotFound, ref frgnKey))
					throw;
			}
			catch(System.Exception e)
			{
				if (!dbmsHandler.ProcessReaderError(e,errMask, ref dupKey, ref fileNotFound, ref frgnKey))
					throw;
			}

				return ret;
		}
		#endregion PUBLIC_METHODS
	}
}
