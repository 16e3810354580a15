/*
 * Caches one command object per distinct command text, separately for each thread, in a hashtable
 * kept in a named thread-local data slot. On the first request for a text, GetCommand gets a
 * command from the provider and stores it. On later requests it rebinds the cached command to the
 * given connection. Dispose disposes every command cached for the calling thread and empties that
 * thread's table; tables belonging to other threads are not touched.
 */
using System;
using System.Collections;
using System.Data;
using System.Threading;

namespace Vallevan.Data.CommandCache
{
	/// <summary>
	/// Summary description for CommandCacheSpeed.
	/// </summary>
	public class CommandCacheSpeed:ICommandCache
	{
		private const string COMMAND_LIST_SLOT_NAME = "_Vallevan_Command_List";
		private ICommandProvider m_CommandProvider;
		public CommandCacheSpeed (ICommandProvider commandProvider)
		{
			m_CommandProvider = commandProvider;
		}
				/// <summary>
				/// Dispose the command
				/// </summary>
		public void Dispose(){
			LocalDataStoreSlot commandListSlot = Thread.GetNamedDataSlot(COMMAND_LIST_SLOT_NAME);
			if(commandListSlot!= null){
				Hashtable commandList = (Hashtable)Thread.GetData(commandListSlot);
				if(commandList != null){
					foreach(DictionaryEntry de in commandList){
						IDbCommand cmd  =(IDbCommand)de.Value;
						cmd.Dispose();
					}
					commandList.Clear();
				}	
			}
		}
				/// <summary>
				/// Get the command from hash. 
				/// </summary>
		public IDbCommand GetCommand(string command, IDbConnection connection)
		{
			LocalDataStoreSlot commandListSlot = Thread.GetNamedDataSlot(COMMAND_LIST_SLOT_NAME);
			Hashtable commandList = (Hashtable) Thread.GetData(commandListSlot);
			if (commandList == null)
			{
				commandList = new Hashtable();
				Thread.SetData(commandListSlot,commandList);
			}
			// A miss returns null from the Hashtable indexer, so an unknown command text takes the
			// creation branch instead of throwing.
			IDbCommand cmdCached = (IDbCommand) commandList[command];
			if (cmdCached == null)
			{
				cmdCached = m_CommandProvider.GetCommand(command, connection);
				commandList.Add(command,cmdCached);
			}
			else
			{
				cmdCached.Connection = connection;
			}
			return cmdCached;
		
		
		
		}
	}
}
