/*
 * Caches commands per thread and per command text in a Hashtable keyed by text, held in a named
 * thread-local data slot and created on the thread's first call. A text seen for the first time is
 * built by the provider and stored. Later requests on the same thread return that same command
 * with only its connection rebound. Dispose disposes and forgets only the calling thread's
 * commands.
 */
using System;
using System.Data;
using System.Collections;
using System.Threading;

namespace Vallevan.Data.CommandCache
{
	public class CommandCacheSpeed : ICommandCache
	{

		private const string COMMAND_LIST_SLOT_NAME = "_Vallevan_Command_List";

        private Vallevan.Data.CommandCache.ICommandProvider m_CommandProvider;

        public CommandCacheSpeed(Vallevan.Data.CommandCache.ICommandProvider commandProvider)
		{
			m_CommandProvider = commandProvider;
		}

		public void Dispose()
		{
            LocalDataStoreSlot slot = Thread.GetNamedDataSlot(COMMAND_LIST_SLOT_NAME);
			if(slot != null)
			{
                Hashtable commandList = (Hashtable)Thread.GetData(slot);
                if (commandList != null)
                {
                    foreach (DictionaryEntry commandHash in commandList)
                    {
                        IDbCommand dbCmd = (IDbCommand)commandHash.Value;
                        dbCmd.Dispose();
                    }
                    commandList.Clear();
                }
            }
		}

		public IDbCommand GetCommand(string command, IDbConnection connection)
		{
			LocalDataStoreSlot slot = Thread.GetNamedDataSlot(COMMAND_LIST_SLOT_NAME);
			Hashtable commandList = (Hashtable)Thread.GetData(slot);
			if(commandList == null)
			{
				commandList = new Hashtable();
				Thread.SetData(slot, commandList);
			}
			
			IDbCommand dbCommand = (IDbCommand)commandList[command];
			if(dbCommand == null)
			{
				dbCommand = m_CommandProvider.GetCommand(command, connection);
				commandList.Add(command, dbCommand);
			}
			else
			{
				// Parameters, their values and any transaction from the previous use stay in
				// place.
				dbCommand.Connection = connection;
			}
			return dbCommand;
		}

	}

}
