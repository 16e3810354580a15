/*
 * Keeps a single reusable command per thread in a named thread-local slot. The first GetCommand
 * call on a thread gets a command from the provider. Later calls overwrite its text and connection
 * and clear its parameters, so a caller must finish with one command before asking for the next.
 */
using System;
using System.Data;
using Vallevan.Data.CommandCache;
using System.Threading;

namespace Vallevan.Data{		/// <summary>
		/// CommandCacheMemory, creates a clone using memory. 
		/// </summary>
public class CommandCacheMemory:ICommandCache{
private const string COMMAND_SLOT_NAME = "_Vallevan_Command";

private ICommandProvider m_CommandProvider;
public CommandCacheMemory(ICommandProvider commandProvider)
{
	m_CommandProvider = commandProvider;
}
#region ICommandCache Members

public void Dispose()
{
}
		/// <summary>
		/// Get the command from the associate memory. 
		/// </summary>
public IDbCommand GetCommand(string command, IDbConnection connection){
	LocalDataStoreSlot commandSlot = Thread.GetNamedDataSlot(COMMAND_SLOT_NAME);
	IDbCommand cmd = (IDbCommand) Thread.GetData(commandSlot);
	if (cmd == null){
		cmd = m_CommandProvider.GetCommand(command, connection);
		Thread.SetData(commandSlot,cmd);
	}
	else {
		cmd.CommandText = command;
		cmd.Connection = connection;
		cmd.Parameters.Clear();
	}
	return cmd;
	
}

#endregion
}
}
