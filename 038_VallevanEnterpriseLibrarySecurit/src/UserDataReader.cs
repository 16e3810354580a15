/*
 * Reads and deletes rows of the User table on an iSeries database through OLE DB, using the
 * Vallevan.Data DataStore. Each public operation first runs init_reader, which takes a transaction
 * from a named thread data slot when none was set by the caller and builds a new DataStore. It
 * then gets a read-write connection bound to that transaction and runs one parameterised
 * statement. The Open methods return a live IDataReader on that connection, so the caller must
 * call Close or Dispose afterwards. Dispose closes the reader, then the connection, then disposes
 * the DataStore.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries {
using System;
using System.Data;
using System.Data.OleDb;
using System.Threading;
using Vallevan.Caching;
using Vallevan.Data;


public class UserDataReader : IDisposable{
	/// <summary>
	/// Transaction passed to GetReadWriteConnection; when it is null the Open methods run their
	/// reader with Configuration.ReaderCommandBehavior instead of CommandBehavior.Default.
	/// </summary>
	private System.Data.IDbTransaction daCurrentTransaction =null;
	/// <summary>
	/// Last transaction copied from the thread slot; Initialize compares against it to tell a slot
	/// transaction, which it refreshes, from one the caller set through Transaction, which it
	/// keeps.
	/// </summary>
	private System.Data.IDbTransaction m_SlotTransaction;
	
	private String scmdbuf;
	
	/// <summary>
	/// m_Disposed stops Dispose from running twice; m_Closed false means UserSelect9 is still open
	/// and Dispose must close it.
	/// </summary>
	private bool m_Disposed=false;
	private bool m_Closed=false;
	private Vallevan.Data.DataStore dsDefault;
	private Vallevan.Data.ReadWriteConnection connDefault;
	private Vallevan.Data.ReadWriteCommand cmUserSelect9;
		private IDataReader UserSelect9;
	private Vallevan.Data.ReadWriteCommand cmUserDelete2;
	private Vallevan.Data.ReadWriteCommand cmUserDelete3;
	

	

	// Reader constructor
	public UserDataReader(){
	}
	
	// Method to initialize a Reader
	private void init_reader(){
	    // First Initialize
	    Initialize();
	    // Create the DataStore with the settings
	    dsDefault = new Vallevan.Data.DataStore(new ISeriesOleDbHandler(), "System.Data.OleDb", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		// When closed then we are not disposed
		m_Disposed = false;
		// Left true so the Delete methods, which open no reader, make Dispose skip closing
		// UserSelect9; the Open methods set it back to false.
		m_Closed = true;
	}
	
	
	
	// setter function to set the transaction if any .
	public System.Data.IDbTransaction Transaction {
		set{
		daCurrentTransaction = value;
		}
		get{
		return daCurrentTransaction;
		}
	}



	// Reader Open
	public System.Data.IDataReader Open(){
		init_reader();
		m_Closed = false;
		// The connection is tied to the current transaction, so reads inside a caller's
		// transaction use that transaction's connection.
		connDefault = (Vallevan.Data.ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);
	    cmUserSelect9 = connDefault.GetNewCommand((String)"SELECT TM1.UserId, TM1.UserCanLogin, TM1.UserName, TM1.UserFullName, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM User TM1 ORDER BY TM1.UserId  FOR FETCH ONLY", false/*IsWrite*/);
		// The configured reader behaviour applies only outside a transaction; inside one,
		// CommandBehavior.Default is used.
		UserSelect9 = (IDataReader)(cmUserSelect9.ExecuteReader((daCurrentTransaction==null)?Configuration.ReaderCommandBehavior:CommandBehavior.Default));
	    	 
		return UserSelect9;
	}
	
	
	// Reader Open By UserId
	public System.Data.IDataReader OpenByUserId(int userId){
		init_reader();
		m_Closed = false;
		connDefault = (Vallevan.Data.ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);
	    cmUserSelect9 = connDefault.GetNewCommand((String)"SELECT TM1.UserId, TM1.UserCanLogin, TM1.UserName, TM1.UserFullName, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM User TM1 WHERE TM1.UserId = ? ORDER BY TM1.UserId  FOR FETCH ONLY", false/*IsWrite*/);
		// The Int32 parameter is added only when the command has none, so a command that already
		// carries it does not get a second one; index 0 then binds userId to the single ?
		// placeholder.
		if(((Vallevan.Data.Command)(cmUserSelect9)).IDbCommand.Parameters.Count == 0){((Vallevan.Data.Command)cmUserSelect9).IDbCommand.Parameters.Add(dsDefault.GetDbParameter((String)"UserId",DbType.Int32));}
	    ((Vallevan.Data.Command)cmUserSelect9).SetParameter(0, userId);
		UserSelect9 = (IDataReader)(cmUserSelect9.ExecuteReader((daCurrentTransaction==null)?Configuration.ReaderCommandBehavior:CommandBehavior.Default));
	    	 
		return UserSelect9;
	}
	
	
	// Reader Open By UserEmail
	public System.Data.IDataReader OpenByUserEmail(String userEmail){
		init_reader();
		m_Closed = false;
		connDefault = (Vallevan.Data.ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);
	    cmUserSelect9 = connDefault.GetNewCommand((String)"SELECT TM1.UserId, TM1.UserCanLogin, TM1.UserName, TM1.UserFullName, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM User TM1 WHERE TM1.UserEmail = ? ORDER BY TM1.UserId  FOR FETCH ONLY", false/*IsWrite*/);
		// Email is bound as an AnsiString of size 256 through SetParameterString, while UserName
		// uses size 255 and SetParameter.
		if(((Vallevan.Data.Command)(cmUserSelect9)).IDbCommand.Parameters.Count == 0){((Vallevan.Data.Command)cmUserSelect9).IDbCommand.Parameters.Add(dsDefault.GetDbParameter((String)"UserEmail",DbType.AnsiString, (int)256));}
	    ((Vallevan.Data.Command)cmUserSelect9).SetParameterString(0, userEmail);
		UserSelect9 = (IDataReader)(cmUserSelect9.ExecuteReader((daCurrentTransaction==null)?Configuration.ReaderCommandBehavior:CommandBehavior.Default));
	    	 
		return UserSelect9;
	}
	
	
	// Reader Open By UserName
	public System.Data.IDataReader OpenByUserName(String userName){
		init_reader();
		m_Closed = false;
		connDefault = (Vallevan.Data.ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);
	    cmUserSelect9 = connDefault.GetNewCommand((String)"SELECT TM1.UserId, TM1.UserCanLogin, TM1.UserName, TM1.UserFullName, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM User TM1 WHERE TM1.UserName = ? ORDER BY TM1.UserId  FOR FETCH ONLY", false/*IsWrite*/);
		// Same single-parameter guard as OpenByUserId, with the name bound as an AnsiString of
		// size 255.
		if(((Vallevan.Data.Command)(cmUserSelect9)).IDbCommand.Parameters.Count == 0){((Vallevan.Data.Command)cmUserSelect9).IDbCommand.Parameters.Add(dsDefault.GetDbParameter((String)"UserName",DbType.AnsiString, (int)255));}
	    ((Vallevan.Data.Command)cmUserSelect9).SetParameter(0, userName);
		UserSelect9 = (IDataReader)(cmUserSelect9.ExecuteReader((daCurrentTransaction==null)?Configuration.ReaderCommandBehavior:CommandBehavior.Default));
	    	 
		return UserSelect9;
	}
	
	
		// Delete Row(s)
		public int DeleteByUserName (String userName  ){
		init_reader();
		int iDeleteByUserName = 0;
		connDefault = (Vallevan.Data.ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);
		// The connection is released only by Dispose, so callers must dispose after a delete as
		// well.
		cmUserDelete2 = connDefault.GetNewCommand((String)"DELETE FROM User  WHERE UserName = ?", false/*IsWrite*/);
		if(((Vallevan.Data.Command)(cmUserDelete2)).IDbCommand.Parameters.Count == 0){((Vallevan.Data.Command)cmUserDelete2).IDbCommand.Parameters.Add(dsDefault.GetDbParameter((String)"UserName",DbType.AnsiString, (int)255));}
		((Vallevan.Data.Command)cmUserDelete2).SetParameter(0, userName);
		// ExecuteStmt yields the affected row count; for example, 0 when no user has this name, or
		// 2 if two rows share it.
		iDeleteByUserName = cmUserDelete2.ExecuteStmt();
		return iDeleteByUserName;
	}
	
	
		// Delete Row(s)
		public int DeleteByUserEmail (String userEmail  ){
		init_reader();
		int iDeleteByUserEmail = 0;
		connDefault = (Vallevan.Data.ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);
		cmUserDelete3 = connDefault.GetNewCommand((String)"DELETE FROM User  WHERE UserEmail = ?", false/*IsWrite*/);
		if(((Vallevan.Data.Command)(cmUserDelete3)).IDbCommand.Parameters.Count == 0){((Vallevan.Data.Command)cmUserDelete3).IDbCommand.Parameters.Add(dsDefault.GetDbParameter((String)"UserEmail",DbType.AnsiString, (int)256));}
		((Vallevan.Data.Command)cmUserDelete3).SetParameterString(0, userEmail);
		// Returns the number of rows whose UserEmail matched; no match gives 0.
		iDeleteByUserEmail = cmUserDelete3.ExecuteStmt();
		return iDeleteByUserEmail;
	}
	
	// Dispose stuff
	public void Dispose() {
		// Setting the flag before the work means a second Dispose, or a Close after Dispose, does
		// nothing.
		if(!m_Disposed){
			m_Disposed=true;
			try{
			    // IF we have NOT closed the obj then make sure it is closed
				if(!m_Closed && UserSelect9 != null){
				    m_Closed = true;
					UserSelect9.Close();
				} 
			}
			finally {
			    // The nested finally blocks make the connection close and Cleanup still run when
			    // closing the reader throws, and Cleanup still runs when closing the connection
			    // throws.
			    try {
			        if (connDefault != null) connDefault.Close();
			    }
			    finally{
				    // Cleanup variables
				    Cleanup();
				}
			}
		}
	}
	
	/// <summary>
	/// Close is the same as Dispose, so after Close the instance's DataStore is disposed and the
	/// next operation builds a new one.
	/// </summary>
	public void Close() {
		Dispose();
	}
	
	// Cleanup
	protected void Cleanup(){
	    // Dipose of dataStore
	    if (dsDefault != null) dsDefault.Dispose();
	}
	
	// Init for a reader
	private void Initialize(){
		m_Disposed = false;
		m_Closed = false;
		scmdbuf = "";
		
		 
		
		// If Transaction is null, or still equals the one last read from the slot, it is refreshed
		// from the thread slot; for example, a transaction later stored in the slot replaces a
		// null, while one set by the caller is left alone.
		if (Transaction==null || Transaction==m_SlotTransaction)
		    Transaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		
	}
}

}
