/*
 * Keeps one command per thread in a named thread-local slot and reuses it for every statement.
 * After the first call, GetCommand rewrites the command's text and connection and clears its
 * parameters. A command obtained earlier on the same thread is therefore changed by the next call.
 * Dispose releases nothing.
 */
using System;
using System.Data;
using System.Threading;

namespace Vallevan.Data
{
	public class CommandCacheMemory : Vallevan.Data.ICommandCache
	{

		private const string COMMAND_SLOT_NAME = "_Vallevan_Command";

		private Vallevan.Data.CommandCache.ICommandProvider m_CommandProvider;

		public CommandCacheMemory(Vallevan.Data.CommandCache.ICommandProvider commandProvider)
		{
			m_CommandProvider = commandProvider;
		}

		public void Dispose()
		{
		}

		public IDbCommand GetCommand(string command, IDbConnection connection)
		{
            LocalDataStoreSlot slot = Thread.GetNamedDataSlot(COMMAND_SLOT_NAME);
			IDbCommand dbCommand = (IDbCommand)Thread.GetData(slot);
			if(dbCommand == null)
			{
				dbCommand = m_CommandProvider.GetCommand(command, connection);
                System.Threading.Thread.SetData(slot, dbCommand);
			}
			else
			{
				dbCommand.CommandText = command;
				dbCommand.Connection = connection;
				dbCommand.Parameters.Clear();
			}
			return dbCommand;
		}

	}

}
