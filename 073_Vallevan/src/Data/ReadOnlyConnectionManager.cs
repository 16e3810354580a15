/*
 * Tracks every read-only connection it opens from the DataStore so that Close can shut any the
 * caller has not already closed through CloseConnection.
 */
using System.Collections;
using System.Data.SqlClient;

namespace Vallevan.Data
{
	internal class ReadOnlyConnectionManager
	{
	
		#region PRIVATE_VARIABLES
		private DataStore ds;
		private Hashtable usedConnections;
		#endregion PRIVATE_VARIABLES

		#region CONSTRUCTOR
		internal ReadOnlyConnectionManager(DataStore ds)
		{
			this.ds=ds;
			// 5 is only the starting capacity; the table grows as needed.
			usedConnections = new Hashtable(5);
		}
		#endregion

		internal ReadOnlyConnection GetConnection()
		{
			ReadOnlyConnection ro=ds.NewReadOnlyConnection();
			usedConnections.Add(ro,ro);
			return ro;
		}

		internal void CloseConnection(ReadOnlyConnection roConnection)
		{
			if (roConnection!=null)
			{
				usedConnections.Remove(roConnection);
				roConnection.Close();
			}
		}

		internal void Close()
		{
			foreach (object o in usedConnections.Keys)
			{
				ReadOnlyConnection rc=(ReadOnlyConnection)o;
				rc.Close();
			}
			// Cleared only after the loop, since removing entries while enumerating Keys would
			// break the enumerator.
			usedConnections.Clear();
		}

	}
}
