/*
 * Reads rows from the MySQL `User` table and deletes users by user name or e-mail. Each query or
 * delete method first calls init_reader, which picks up the thread's transaction and builds a new
 * DataStore. The method then gets a ReadWriteConnection tied to the current transaction, builds a
 * parameterized command and runs it. Open methods return the live reader, which this object keeps
 * a reference to, and delete methods return the affected-row count. Callers must call Close or
 * Dispose afterwards, which closes any open reader, then the connection, then the DataStore.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Vallevan.Data;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	#region Imports

	#endregion Imports
	public class UserRolesDataReader: IDisposable
	{

		#region Private Variables

		/// <summary>
		/// Transaction for connections and commands; when it is null, queries run without one and
		/// use the configured reader behavior.
		/// </summary>
		IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Last transaction read from the thread's named data slot; Initialize compares against it
		/// to tell a slot-supplied transaction from one a caller assigned.
		/// </summary>
		IDbTransaction m_SlotTransaction;
		string scmdbuf;
		/// <summary>
		/// m_Disposed stops Dispose from running its cleanup twice; m_Closed true means there is no
		/// open reader for Dispose to close.
		/// </summary>
		bool m_Disposed, m_Closed; //=false
		DataStore dsDefault;
		ReadWriteConnection connDefault;
		//Primary Commands
		ReadWriteCommand cmUserSelect8;
		/// <summary>
		/// Reader from the most recent Open call; Dispose closes it unless m_Closed is already
		/// true.
		/// </summary>
		IDataReader UserSelect8;
		//Foreign Key Commands
		#region Manual Code Section (optional region)

		#endregion Manual Code Section (optional region)
		ReadWriteCommand cmUserDelete2;
		ReadWriteCommand cmUserDelete3;
		#endregion Declarations

        /// <summary>
        /// Does no setup; each query or delete method prepares its own state through init_reader.
        /// </summary>
        public UserRolesDataReader()
		{
		}


		#region Command Defination
		/// <summary>
		///Creates the data store for the MySQL driver.
		/// </summary>
		private void init_reader()
		{
			// Runs before the DataStore is made, so Transaction already holds the thread's slot
			// transaction when the connection is requested.
			Initialize();
			dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS",
				Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			// Marks that no reader is open yet; Open methods set it back to false, while delete
			// methods leave it true so Dispose skips the reader close.
			m_Closed = true;

		}

		public IDbTransaction Transaction
		{
			get { return daCurrentTransaction;}
			set {daCurrentTransaction = value;}
		}

		/// <summary>
		///Get data reader for the query.
		///Gets all rows from the User table
		/// </summary>
		public IDataReader Open ()
		{
			init_reader();
			m_Closed = false;
			// Passing the current transaction lets the query run inside it when one is present.
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.`UserId`, TM1.`UserFullName`, TM1.`UserName`, " +
				"TM1.`UserCanLogin`, TM1.`UserComment`, TM1.`UserCreationDate`, " +
				"TM1.`UserEmail`, TM1.`UserIsApproved`, TM1.`UserLastActivityDate`, " +
				"TM1.`UserLastLockoutDate`, TM1.`UserLastLoginDate`, TM1.`UserPasswordQuestion`, " +
				"TM1.`UserLastPasswordChangedDate`, TM1.`UserPassword`, TM1.`UserPasswordAnswer` "+
				"FROM `User` TM1 " +
				"ORDER BY TM1.`UserId` " +
				"", 
				false);
			// The returned reader stays open and owned here until Close or Dispose; a transaction
			// forces CommandBehavior.Default instead of the configured behavior.
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null?Configuration.ReaderCommandBehavior:CommandBehavior.Default);
			return UserSelect8;
		}

		/// <summary>
		///Get data reader for the query.
		///Gets the rows from the User table with the given user id
		/// </summary>
		public IDataReader OpenByUserId (int userId)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.`UserId`, TM1.`UserFullName`, TM1.`UserName`, " +
				"TM1.`UserCanLogin`, TM1.`UserComment`, TM1.`UserCreationDate`, " +
				"TM1.`UserEmail`, TM1.`UserIsApproved`, TM1.`UserLastActivityDate`, " +
				"TM1.`UserLastLockoutDate`, TM1.`UserLastLoginDate`, TM1.`UserPasswordQuestion`, " +
				"TM1.`UserLastPasswordChangedDate`, TM1.`UserPassword`, TM1.`UserPasswordAnswer` "+
				"FROM `User` TM1 " +
				"WHERE TM1.`UserId` = @UserId " +
				"ORDER BY TM1.`UserId` " +
				"", 
				false);
			// The parameter is added only when the command has none, so a command that already
			// carries @UserId does not get a second one; index 0 then always refers to it.
			if(cmUserSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}
			cmUserSelect8.SetParameter(0, userId);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null?Configuration.ReaderCommandBehavior:CommandBehavior.Default);
			return UserSelect8;
		}

		/// <summary>
		///Get data reader for the query.
		///Gets the rows from the User table with the given e-mail
		/// </summary>
		public IDataReader OpenByUserEmail (string userEmail)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.`UserId`, TM1.`UserFullName`, TM1.`UserName`, " +
				"TM1.`UserCanLogin`, TM1.`UserComment`, TM1.`UserCreationDate`, " +
				"TM1.`UserEmail`, TM1.`UserIsApproved`, TM1.`UserLastActivityDate`, " +
				"TM1.`UserLastLockoutDate`, TM1.`UserLastLoginDate`, TM1.`UserPasswordQuestion`, " +
				"TM1.`UserLastPasswordChangedDate`, TM1.`UserPassword`, TM1.`UserPasswordAnswer` "+
				"FROM `User` TM1 " +
				"WHERE TM1.`UserEmail` = @UserEmail " +
				"ORDER BY TM1.`UserId` " +
				"", 
				false);
			if(cmUserSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString));
			}
			// E-mail goes through SetParameterString to match the AnsiString parameter, unlike the
			// user-name query, which uses SetParameter.
			cmUserSelect8.SetParameterString(0, userEmail);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null?Configuration.ReaderCommandBehavior:CommandBehavior.Default);
			return UserSelect8;
		}

		/// <summary>
		///Get data reader for the query.
		///Gets the rows from the User table with the given user name
		/// </summary>
		public IDataReader OpenByUserName (string userName)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.`UserId`, TM1.`UserFullName`, TM1.`UserName`, " +
				"TM1.`UserCanLogin`, TM1.`UserComment`, TM1.`UserCreationDate`, " +
				"TM1.`UserEmail`, TM1.`UserIsApproved`, TM1.`UserLastActivityDate`, " +
				"TM1.`UserLastLockoutDate`, TM1.`UserLastLoginDate`, TM1.`UserPasswordQuestion`, " +
				"TM1.`UserLastPasswordChangedDate`, TM1.`UserPassword`, TM1.`UserPasswordAnswer` "+
				"FROM `User` TM1 " +
				"WHERE TM1.`UserName` = @UserName " +
				"ORDER BY TM1.`UserId` " +
				"", 
				false);
			if(cmUserSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
			}
			cmUserSelect8.SetParameter(0, userName);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null?Configuration.ReaderCommandBehavior:CommandBehavior.Default);
			return UserSelect8;
		}

		/// <summary>
		/// Deletes the rows from the User table with the given user name
		/// </summary>
		/// <param name="userName"></param>
		public int DeleteByUserName(string userName)
		{
			// Delete methods open no reader, so Dispose will only close the connection and dispose
			// the store.
			init_reader();
			int iOutput=0;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserDelete2 = connDefault.GetCommand(
				"DELETE FROM `User` " + 
				" WHERE `UserName` = @UserName" + 
				"", 
				false);
			if(cmUserDelete2.IDbCommand.Parameters.Count == 0)
			{
				cmUserDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
			}
			cmUserDelete2.SetParameter(0, userName);
			// ExecuteStmt returns the affected-row count: 0 when no user has that name, or more
			// than 1 if several rows share it.
			iOutput = cmUserDelete2.ExecuteStmt();
			return iOutput;
		}

		/// <summary>
		/// Deletes the rows from the User table with the given e-mail
		/// </summary>
		/// <param name="userEmail"></param>
		public int DeleteByUserEmail(string userEmail)
		{
			init_reader();
			int iOutput=0;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserDelete3 = connDefault.GetCommand(
				"DELETE FROM `User` " + 
				" WHERE `UserEmail` = @UserEmail" + 
				"", 
				false);
			if(cmUserDelete3.IDbCommand.Parameters.Count == 0)
			{
				cmUserDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString));
			}
			cmUserDelete3.SetParameterString(0, userEmail);
			iOutput = cmUserDelete3.ExecuteStmt();
			return iOutput;
		}
		#endregion Command Defination

		#region Generated Code Insert Section (optional region)

		#endregion Generated Code Insert Section (optional region)
		
		#region Dispose and Cleanup
		/// <summary>
		/// Closes the reader first, then the connection, then the DataStore; nested finally blocks
		/// make each later step run even if an earlier one throws.
		/// </summary>
		public void Dispose()
		{
			if(!m_Disposed)
			{
				m_Disposed = true;
				try{
					// m_Closed is set before Close, so the reader is marked closed even if Close
					// throws.
					if(!m_Closed && UserSelect8 != null) {m_Closed = true;UserSelect8.Close(); }
				}
				finally
				{
					try
					{
						if(connDefault != null)
						{
							connDefault.Close();
						}
					}
					finally
					{
						Cleanup();
					}
				}
			}
		}
		
		/// <summary>
		/// Same as Dispose; after either one, the next query method resets m_Disposed through
		/// init_reader.
		/// </summary>
		public void Close()
		{
			Dispose();
		}
		
		protected void Cleanup()
		{
			if(dsDefault != null)
			{
				dsDefault.Dispose();
			}
		}
		#endregion Dispose and Cleanup

		#region Protected Initialize
		/// <summary>
		/// Resets the flags and picks the transaction from the thread's named data slot unless a
		/// caller has supplied a different one.
		/// </summary>
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			// Example: a caller sets Transaction to T1 while m_SlotTransaction is null, so T1 is
			// kept; if Transaction is null or still equals the earlier slot value, it is read
			// again from the slot.
			if(Transaction == null || Transaction == m_SlotTransaction)
			{
				// Thread.GetData returns null for an empty slot, so Transaction stays null and
				// queries run outside any transaction.
				Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData (System.Threading.Thread.GetNamedDataSlot (Vallevan.Data.VallevanTransaction.TransactionSlotName));
			}
		}
		#endregion Protected Initialize

	}
}
