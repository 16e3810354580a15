/*
 * Base for connections that pair a provider IDbConnection with the handler that made it. A
 * subclass constructor calls one InitConnection overload. The connection overload adopts the given
 * object without opening it. The string overload has the handler build a connection and opens it
 * at once. State and Close forward to that object, so both need an initialised connection.
 */
using System;
using System.Data;

namespace Vallevan.Data
{
	public abstract class Connection
	{
		protected IDbConnection m_Connection;
		protected IDbmsHandler m_DbmsHandler;

        protected void InitConnection(IDbmsHandler dr, IDbConnection conn)
        {
            this.m_DbmsHandler = dr;
            this.m_Connection = conn;
        }

        protected void InitConnection(IDbmsHandler dr, string cs)
        {
            this.m_DbmsHandler = dr;
            this.m_Connection = dr.NewConnection(cs);
            try
            {
                this.m_Connection.Open();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

		public virtual ConnectionState State
		{
			get
			{
				return m_Connection.State;
			}
		}

		/// <summary>
		/// Disconnects from database 
		/// </summary>
		public virtual void Close()
		{
			m_Connection.Close();
		}

		/// <summary>
		/// Returns the provider's connection
		/// </summary>
		public IDbConnection GetConnection()
		{
			return (IDbConnection) this.m_Connection;
		}

	}
}
