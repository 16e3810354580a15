using System;
using System.Data;
using System.Diagnostics;

namespace Vallevan.Data{	/// <summary>
	/// Vallevan Connection.
	/// </summary>
public abstract class Connection{	/// <summary>
	/// Db Connection.
	/// </summary>
protected IDbConnection m_Connection;
	/// <summary>
	/// Db handler that took us.
	/// </summary>
protected IDbmsHandler m_DbmsHandler;
	/// <summary>
	/// Init Connection from Connection string.
	/// </summary>
protected void InitConnection ( IDbmsHandler dr,IDbConnection conn)
{
	m_DbmsHandler = dr;
	m_Connection = conn;
}
/// <summary>
/// The connection is opened immediately; on failure the message is written to debug output and the
/// exception rethrown, which resets its stack trace.
/// </summary>
protected void InitConnection (IDbmsHandler dr,string cs)
{
	m_DbmsHandler = dr;
	m_Connection = dr.NewConnection(cs);
	try
	{
		m_Connection.Open();
	}
	catch(Exception e) 
	{
		Debug.WriteLine(e.Message);
		throw e;
	}
}

		
	private IDataReader m_LastOpenReader;

	/// <summary>
	/// Get the connection state. 
	/// </summary>
public virtual ConnectionState State{get {return m_Connection.State;}}
	/// <summary>
	/// Close the connection.
	/// </summary>
	public virtual void Close(){
	// Readers are closed and disposed before the connection, since an open reader can block
	// closing it.
	CloseReader();
	DisposeReaders();
	m_Connection.Close();
}	/// <summary>
	/// Dispose all the readers opened in this connection.
	/// </summary>
public virtual void DisposeReaders()
{
	m_DbmsHandler.DisposeReaders();
}	/// <summary>
	/// Close last opened reader. 
	/// </summary>
	public virtual void CloseReader(){
// Only the most recent reader reported via readerOpened is closed here; earlier ones rely on
// DisposeReaders.
if (m_LastOpenReader != null && !m_LastOpenReader.IsClosed)
 	m_DbmsHandler.CloseReader(m_LastOpenReader);
}
	protected void readerOpened (object sender, Command.ReaderOpenedEventArgs e )
	{
		m_LastOpenReader = e.Reader;
	}	

	/// <summary>
	/// Constructor.
	/// </summary>
	protected Connection () 
	{
		

	}
	
}}
