/*
 * Wraps a connection and transaction owned elsewhere: commands still take the given transaction
 * through the base class, but starting, ending and closing are left to the owner, so each of those
 * overrides does nothing.
 */
using System.Data;
using System.Data.SqlClient;

namespace Vallevan.Data
{
	public class ReadWriteExternalConnection : ReadWriteConnection
	{

		#region CONSTRUCTORS


		internal ReadWriteExternalConnection()
		{
		
		}

		internal ReadWriteExternalConnection(IDbmsHandler dbmsHandler, IDbConnection connection, string TrnSlotName, IDbTransaction transaction)
			:base(dbmsHandler, connection, TrnSlotName, transaction)
		{
		
		}
		
		#endregion CONSTRUCTORS

		#region PUBLIC_METHODS

		public override void BeginTransaction()
		{
			//Do nothing
		}

		public override void Commit()
		{	
			//Do nothing
		}
		
		public override void Rollback()
		{			
			//Do nothing
		}

		public override void Close()
		{
			//Do nothing
		}
		#endregion PUBLIC_METHODS


	}
}
