/*
 * Runs SQL against a MySQL `User` table through a Vallevan.Data DataStore. The open methods return
 * an IDataReader over all users, or over users matching an id, email or name, ordered by UserId.
 * The delete methods remove rows by name or email and return the affected count. Each public call
 * first runs init_reader, which disposes what the previous call left open, so an instance holds at
 * most one live reader and opening again closes the earlier one. Dispose or Close releases the
 * reader, then the connection, then the DataStore.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
	using System;
	using System.Data;
	using Vallevan.Data;
	
	using System.Runtime;
	using System.Runtime.CompilerServices;
	
	public class UserDataReader : IDisposable
	{
		/// <summary>
		/// Transaction handed to GetReadWriteConnection. When it is null, readers execute with
		/// Configuration.ReaderCommandBehavior, and otherwise with CommandBehavior.Default.
		/// </summary>
		IDbTransaction daCurrentTransaction = null;
		/// <summary>
		/// Last transaction read from the thread's named slot, kept so Initialize can tell it apart
		/// from one assigned through the Transaction property.
		/// </summary>
		IDbTransaction m_SlotTransaction;
		string scmdbuf;
		/// <summary>
		/// Set by Dispose so repeated Dispose or Close calls do nothing until Initialize clears it
		/// again.
		/// </summary>
		bool m_Disposed;
		/// <summary>
		/// False only while a select reader from this instance is open, which is the only case in
		/// which Dispose closes UserSelect8.
		/// </summary>
		bool m_Closed;
		
		DataStore dsDefault = null;
		ReadWriteConnection connDefault = null;

		ReadWriteCommand cmUserSelect8 = null;
		/// <summary>
		/// The reader given to the caller stays owned by this instance and is closed by the next
		/// Open, Delete, Dispose or Close.
		/// </summary>
		IDataReader UserSelect8 = null;

		ReadWriteCommand cmUserDelete2 = null;
		ReadWriteCommand cmUserDelete3 = null;

		public UserDataReader()
		{
		}
		/// <summary>
		/// Every Open and Delete method calls this first, so each call closes and disposes the
		/// reader, connection and DataStore from the previous call before building a new DataStore.
		/// </summary>
		private void init_reader()
		{
			Dispose();
			Initialize();
			dsDefault = new DataStore(new Vallevan.Data.MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, 
			Vallevan.Data.VallevanTransaction.TransactionSlotName
			);
			m_Disposed = false;
			// Marks no reader as open, so after a delete call Dispose skips UserSelect8, which
			// still refers to the earlier reader that the Dispose above has already closed.
			m_Closed = true;
		}

		/// <summary>Transaction associated with this data access.  May be null.</summary>
		/// <remarks>If this property is non-null, then the DbCommands will pick up the current transaction.</remarks>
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
			// Flags the reader about to be created as open so that Dispose closes it before
			// closing the connection.
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.`UserId`, TM1.`UserCanLogin`, TM1.`UserName`, TM1.`UserFullName`, TM1.`UserComment`, TM1.`UserCreationDate`, TM1.`UserEmail`, TM1.`UserIsApproved`, TM1.`UserLastActivityDate`, TM1.`UserLastLockoutDate`, TM1.`UserLastLoginDate`, TM1.`UserPasswordQuestion`, TM1.`UserLastPasswordChangedDate`, TM1.`UserPassword`, TM1.`UserPasswordAnswer` FROM `User` TM1 ORDER BY TM1.`UserId` ", false);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return UserSelect8;
		}
public IDataReader OpenByUserId(int userId)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.`UserId`, TM1.`UserCanLogin`, TM1.`UserName`, TM1.`UserFullName`, TM1.`UserComment`, TM1.`UserCreationDate`, TM1.`UserEmail`, TM1.`UserIsApproved`, TM1.`UserLastActivityDate`, TM1.`UserLastLockoutDate`, TM1.`UserLastLoginDate`, TM1.`UserPasswordQuestion`, TM1.`UserLastPasswordChangedDate`, TM1.`UserPassword`, TM1.`UserPasswordAnswer` FROM `User` TM1 WHERE TM1.`UserId` = @UserId ORDER BY TM1.`UserId` ", false);
			// The parameter is added only when the command has none yet, so index 0 in
			// SetParameter below refers to @UserId in either case.
			if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}
			((Command)cmUserSelect8).SetParameter(0, userId);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return UserSelect8;
		}
public IDataReader OpenByUserEmail(string userEmail)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.`UserId`, TM1.`UserCanLogin`, TM1.`UserName`, TM1.`UserFullName`, TM1.`UserComment`, TM1.`UserCreationDate`, TM1.`UserEmail`, TM1.`UserIsApproved`, TM1.`UserLastActivityDate`, TM1.`UserLastLockoutDate`, TM1.`UserLastLoginDate`, TM1.`UserPasswordQuestion`, TM1.`UserLastPasswordChangedDate`, TM1.`UserPassword`, TM1.`UserPasswordAnswer` FROM `User` TM1 WHERE TM1.`UserEmail` = @UserEmail ORDER BY TM1.`UserId` ", false);
			// Same single-parameter rule as in OpenByUserId; index 0 is @UserEmail.
			if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString));
			}
			((Command)cmUserSelect8).SetParameterString(0, userEmail);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return UserSelect8;
		}
public IDataReader OpenByUserName(string userName)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.`UserId`, TM1.`UserCanLogin`, TM1.`UserName`, TM1.`UserFullName`, TM1.`UserComment`, TM1.`UserCreationDate`, TM1.`UserEmail`, TM1.`UserIsApproved`, TM1.`UserLastActivityDate`, TM1.`UserLastLockoutDate`, TM1.`UserLastLoginDate`, TM1.`UserPasswordQuestion`, TM1.`UserLastPasswordChangedDate`, TM1.`UserPassword`, TM1.`UserPasswordAnswer` FROM `User` TM1 WHERE TM1.`UserName` = @UserName ORDER BY TM1.`UserId` ", false);
			// Same single-parameter rule; index 0 is @UserName.
			if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
			}
			((Command)cmUserSelect8).SetParameter(0, userName);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return UserSelect8;
		}
		/// <summary>
		/// Deletes every row whose UserName equals userName. The connection stays open until the
		/// next call or Dispose.
		/// </summary>
		public int DeleteByUserName(string userName)
		{
			init_reader();
			int iAffectedRecords = 0;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserDelete2 = connDefault.GetCommand("DELETE FROM `User`  WHERE `UserName` = @UserName", false);
			if (cmUserDelete2.IDbCommand.Parameters.Count == 0)
			{
				cmUserDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
			}
			((Command)cmUserDelete2).SetParameter(0, userName);
			// The statement's result is returned unchanged as the method's result.
			iAffectedRecords = cmUserDelete2.ExecuteStmt();
			return iAffectedRecords;
		}
		/// <summary>
		/// Deletes every row whose UserEmail equals userEmail. A value that matches no row returns
		/// whatever ExecuteStmt reports.
		/// </summary>
		public int DeleteByUserEmail(string userEmail)
		{
			init_reader();
			int iAffectedRecords = 0;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserDelete3 = connDefault.GetCommand("DELETE FROM `User`  WHERE `UserEmail` = @UserEmail", false);
			if (cmUserDelete3.IDbCommand.Parameters.Count == 0)
			{
				cmUserDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString));
			}
			((Command)cmUserDelete3).SetParameterString(0, userEmail);
			iAffectedRecords = cmUserDelete3.ExecuteStmt();
			return iAffectedRecords;
		}
		public void Dispose()
		{
			if (m_Disposed != true)
			{
				m_Disposed = true;
				// Closing DataReader before Connection
				try
				{
					if (m_Closed != true && UserSelect8 != null)
					{
						m_Closed = true;
						UserSelect8.Close();
					}
				}
				finally
				{
					// Nested finally blocks let the connection close and the DataStore dispose
					// even when closing the reader throws, and dispose the DataStore even when
					// closing the connection throws.
					try
					{
						// connDefault is set only by the Open and Delete methods, so it is null
						// when none of them has run.
						if (connDefault != null)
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
		/// Identical to Dispose, so callers can close the instance the way they would close a
		/// reader.
		/// </summary>
		public void Close()
		{
			Dispose();
		}
		/// <summary>
		/// Disposes the DataStore without nulling the field. The m_Disposed guard and init_reader,
		/// which replaces it, keep it from being disposed twice.
		/// </summary>
		protected void Cleanup()
		{
			if (dsDefault != null)
			{
				dsDefault.Dispose();
			}
		}
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			// This field is only ever reset here.
			scmdbuf = "";

			// Get the current transaction from the call context if the user didn't set
			// the transaction with the Transaction property.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				// The transaction is taken from the thread's named data slot, so a transaction
				// another caller stored there is joined without being passed in. An explicitly set
				// Transaction is kept because this runs only while the property is null or holds
				// the slot's transaction taken before.
				Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
			}
		}
	}
}
