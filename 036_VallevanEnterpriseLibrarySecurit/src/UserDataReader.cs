using System;
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access
{
	/// <summary>
	/// This class provides a data reader object that returns the records from the User table, optionally filtered by id, e-mail or user name, ordered by UserId.
	/// </summary>
	/// <remarks>
	/// <para>Client code should call the <see cref="Open"/> method first to return the DataReader object. Then it should iterate through the records by calling the <see cref="System.Data.IDataReader.Read"/> method. Once it has finished iterating through the records, call the <see cref="Dispose"/> or <see cref="Close"/> method to free Ado.Net resources.</para>
	/// <para>The User table contains users who have permission to perform operations on the application data.</para>
	/// </remarks>
	public class UserDataReader : IDisposable
	{

		/// <summary>
		/// Specifies which transaction to wrap User access in. If null, the default, then the transaction stored in the current thread's named data slot will be used.
		/// </summary>
		public IDbTransaction Transaction
		{
			get{return daCurrentTransaction;}
			set{daCurrentTransaction = value;}
		}

		/// <summary>
		/// Null means the transaction is read from the thread's named data slot the first time a
		/// method runs.
		/// </summary>
		private IDbTransaction daCurrentTransaction = null;
		private IDbTransaction m_SlotTransaction;
		private string scmdbuf;
		private bool m_Disposed;
		private bool m_Closed;
		private Vallevan.Data.DataStore dsDefault;
		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmUserSelect8;
		private IDataReader UserSelect8;
		private Vallevan.Data.ReadWriteCommand cmUserDelete2;
		private Vallevan.Data.ReadWriteCommand cmUserDelete3;

		public UserDataReader()
		{
		}

		private void init_reader()
		{
			Initialize();
			// A new DataStore is created on every open or delete call, so each call replaces the
			// previous store and connection fields; only the latest ones are released by Dispose.
			dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.AccessHandler(), "System.Data.OleDb", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			// Marks the reader as closed until an Open method runs; the delete methods leave it
			// this way, so Dispose does not try to close a reader they never created.
			m_Closed = true;

		}

		/// <summary>
		/// Returns all User records, ordered by UserId.
		/// </summary>
		/// <remarks>
		/// <para>When this method is called, a database connection will be opened, a query will be sent to a database and a DataReader object will be created to access the result set.</para>
		/// </remarks>
		/// <returns>A New DataReader that can be iterated over to retrieve the requested records.</returns>
		public IDataReader Open()
		{
			// Opening again on the same instance replaces the earlier reader, command and
			// connection fields without closing them first; close before reopening.
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.[UserId], TM1.[UserCanLogin], TM1.[UserName], TM1.[UserFullName], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer] FROM [User] TM1 ORDER BY TM1.[UserId] ", false);
			// With no explicit transaction the configured reader behaviour is used; inside a
			// transaction the Default behaviour is forced so that closing the reader does not
			// affect the connection the transaction still owns.
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default);
			return UserSelect8;
		}

		/// <summary>
		/// Returns the User records whose UserId equals the given value, ordered by UserId.
		/// </summary>
		/// <remarks>
		/// <para>When this method is called, a database connection will be opened, a query will be sent to a database and a DataReader object will be created to access the result set.</para>
		/// </remarks>
		/// <param name="userId">Desired value for the UserId view column to filter with.</param>
		/// <returns>A New DataReader that can be iterated over to retrieve the requested records.</returns>
		public IDataReader OpenByUserId(int userId)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.[UserId], TM1.[UserCanLogin], TM1.[UserName], TM1.[UserFullName], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer] FROM [User] TM1 WHERE TM1.[UserId] = @UserId ORDER BY TM1.[UserId] ", false);
			// The parameter is added only when the command has none, so a command handed back with
			// its parameter already attached is not given a second one. SetParameter then writes
			// to index 0, which must be this parameter.
			if(cmUserSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", System.Data.DbType.Int32));
			}
			cmUserSelect8.SetParameter(0, userId);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default);
			return UserSelect8;
		}

		/// <summary>
		/// Returns the User records whose UserEmail equals the given value, ordered by UserId.
		/// </summary>
		/// <remarks>
		/// <para>When this method is called, a database connection will be opened, a query will be sent to a database and a DataReader object will be created to access the result set.</para>
		/// </remarks>
		/// <param name="userEmail">Desired value for the UserEmail view column to filter with.</param>
		/// <returns>A New DataReader that can be iterated over to retrieve the requested records.</returns>
		public IDataReader OpenByUserEmail(string userEmail)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.[UserId], TM1.[UserCanLogin], TM1.[UserName], TM1.[UserFullName], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer] FROM [User] TM1 WHERE TM1.[UserEmail] = @UserEmail ORDER BY TM1.[UserId] ", false);
			if(cmUserSelect8.IDbCommand.Parameters.Count == 0)
			{
				// The length of 256 matches the e-mail delete command; keep the two in step so
				// both compare values the same way.
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", System.Data.DbType.AnsiString, 256));
			}
			// E-mail goes through SetParameterString while the user name uses SetParameter; keep
			// each method paired with its matching delete statement.
			cmUserSelect8.SetParameterString(0, userEmail);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default);
			return UserSelect8;
		}

		/// <summary>
		/// Returns the User records whose UserName equals the given value, ordered by UserId.
		/// </summary>
		/// <remarks>
		/// <para>When this method is called, a database connection will be opened, a query will be sent to a database and a DataReader object will be created to access the result set.</para>
		/// </remarks>
		/// <param name="userName">Desired value for the UserName view column to filter with.</param>
		/// <returns>A New DataReader that can be iterated over to retrieve the requested records.</returns>
		public IDataReader OpenByUserName(string userName)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.[UserId], TM1.[UserCanLogin], TM1.[UserName], TM1.[UserFullName], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer] FROM [User] TM1 WHERE TM1.[UserName] = @UserName ORDER BY TM1.[UserId] ", false);
			if(cmUserSelect8.IDbCommand.Parameters.Count == 0)
			{
				// The length of 255 matches the user name delete command.
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", System.Data.DbType.AnsiString, 255));
			}
			cmUserSelect8.SetParameter(0, userName);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default);
			return UserSelect8;
		}

		/// <summary>
		/// This DeleteByUserName method removes the Users with the given UserName directly from the database.
		/// </summary>
		/// <remarks>
		/// <para>This method executes a DELETE FROM statement on the database.</para>
		/// </remarks>
		/// <param name="userName">Desired value for the UserName field to filter with.</param>
		/// <returns>Number of rows deleted</returns>
		public int DeleteByUserName(string userName)
		{
		    int iRows = 0;
			init_reader();
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserDelete2 = connDefault.GetCommand("DELETE FROM [User]  WHERE [UserName] = @UserName", false);
			if(cmUserDelete2.IDbCommand.Parameters.Count == 0)
			{
				cmUserDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", System.Data.DbType.AnsiString, 255));
			}
			cmUserDelete2.SetParameter(0, userName);
			// Returns the affected row count; zero means no user had this name, and several rows
			// are removed if the name is not unique.
			iRows = cmUserDelete2.ExecuteStmt();
			return iRows;
		}

		/// <summary>
		/// This DeleteByUserEmail method removes the Users with the given UserEmail directly from the database.
		/// </summary>
		/// <remarks>
		/// <para>This method executes a DELETE FROM statement on the database.</para>
		/// </remarks>
		/// <param name="userEmail">Desired value for the UserEmail field to filter with.</param>
		/// <returns>Number of rows deleted</returns>
		public int DeleteByUserEmail(string userEmail)
		{
		    int iRows = 0;
			init_reader();
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserDelete3 = connDefault.GetCommand("DELETE FROM [User]  WHERE [UserEmail] = @UserEmail", false);
			if(cmUserDelete3.IDbCommand.Parameters.Count == 0)
			{
				cmUserDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", System.Data.DbType.AnsiString, 256));
			}
			cmUserDelete3.SetParameterString(0, userEmail);
			// Returns the affected row count; every user sharing this e-mail is removed, and zero
			// means none matched.
			iRows = cmUserDelete3.ExecuteStmt();
			return iRows;
		}

		/// <summary>
		/// Releases all resources used internally.
		/// </summary>
		/// <remarks>
		/// <para>This method closes the DataReader object, closes the database connection and disposes the datastore.</para>
		/// </remarks>
		public void Dispose()
		{
			if (!m_Disposed)
			{
				// Set before any cleanup so a second Dispose or Close call, or one made after a
				// failure in the steps below, does nothing.
				m_Disposed = true;
				try
				{
					if (!m_Closed && UserSelect8 != null)
					{
						// Flagged closed before Close is called so a throwing Close is not
						// retried.
						m_Closed = true;
						UserSelect8.Close();
					}
				}
				finally
				{
					// Nested finally blocks make sure the connection is closed even if closing the
					// reader throws, and that the datastore is disposed even if closing the
					// connection throws.
					try
					{
						if (connDefault != null)
							connDefault.Close();
					}
					finally
					{
						// The datastore is released last because the reader and connection came
						// from it.
						Cleanup();
					}
				}
			}
		}

		/// <summary>
		/// This method is a convenience synonym for the Dispose method since the Dispose method does what the Close method would normally do.
		/// </summary>
		/// <remarks>
		/// Releases all resources used internally. See <see cref="Dispose"/> for details.
		/// </remarks>
		public void Close()
		{
			// Close and Dispose are the same operation; after either, this instance needs another
			// Open call to create a fresh store.
			Dispose();
		}


		/// <summary>
		/// Called by the <see cref="Dispose"/> method to release the resources in the datastore collection.
		/// </summary>
		/// <remarks>
		/// See <see cref="Dispose"/> for more details.
		/// </remarks>
		protected void Cleanup()
		{
			if (dsDefault != null)
				dsDefault.Dispose();
		}

		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			// Only fills the transaction when none was set, so an explicit Transaction always wins
			// over the thread's named data slot. One filled from the slot is read again on later
			// calls on this instance.
			if (Transaction == null || Transaction == m_SlotTransaction) 
				Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
		}
	}
}
