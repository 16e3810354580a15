/*
 * Runs a read-only command through a DBMS handler, which wraps each reader and decides, against
 * errMask, whether a database error is rethrown or swallowed with a flag set.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Vallevan.Data
{
	public class ReadOnlyCommand	: Command
	{
		#region FIELDS
		private bool _DupKey;
		private bool _FrgnKey;
		#endregion FIELDS

		#region CONSTRUCTORS
		public ReadOnlyCommand(IDbCommand dbCommand, IDbmsHandler dbmsHandler, bool external)
		:base(dbCommand,dbmsHandler, external)
		{}

		public ReadOnlyCommand(IDbCommand dbCommand, IDbmsHandler dbmsHandler, IDbTransaction dbTransaction, bool external)
		:base(dbCommand,dbmsHandler, external)  
		{
			// The transaction is attached once here, so every run of this command joins it.
			dbCommand.Transaction = dbTransaction;

		}
		#endregion CONSTRUCTORS

		#region PUBLIC_METHODS

		public IDataReader ExecuteReader()
		{
			IDataReader dataReader = dbmsHandler.GetDataReader(dbCommand.ExecuteReader(), external);

			return dataReader;
		}


		// ExecuteReader con manejo de excepciones
		public IDataReader FetchData()
		{
			IDataReader dataReader = null;
			
			try
			{
				dataReader = ExecuteReader();
				// moreRows records whether a first row exists.
				moreRows = dataReader.Read();
			
			}
			catch(System.Exception e)
			{
				if (dataReader != null)
					dataReader.Close();
				dataReader = null;
				lockErr = false;
				fileNotFound = false;

				// With a masked error the method returns null instead of throwing.
				if (!dbmsHandler.ProcessReaderError(e, errMask, ref _DupKey, ref fileNotFound, ref _FrgnKey))
					throw e;
			}
			
			// Raised on masked failures too, so subscribers can receive a null reader.
			OnReaderOpened(new ReaderOpenedEventArgs(dataReader));
			return dataReader;
		}

		// ExecuteNonQuery con manejo de excepciones
		public void ExecuteStmt()
		{
			try
			{
				dbCommand.ExecuteNonQuery();
				lockErr = false;
				fileNotFound = false;
			}
			catch (SystemException e)
			{
				if (!dbmsHandler.ProcessReaderError(e,errMask, ref _DupKey, ref fileNotFound, ref _FrgnKey))
					throw e;
			}
		}
		#endregion PUBLIC_METHODS
	}
}
