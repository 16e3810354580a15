/*
 * Runs a reorganization from the console and prints each progress message it raises. An exception
 * prints its message and makes the exit code 4; a normal finish returns 0.
 */
using System;

using Vallevan.Reorganization;
using Vallevan.Utils;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.Reorg
{
	public class ConsoleReorganization
	{
		
		public static int Main()
		{
			IReorganizationProvider reorg = new Reorganization();
			reorg.MessageHandler += new ReorganizationMessageEventHandler(DisplayMessage);
			try
			{
					reorg.Execute();
			}
			catch(System.Exception ex)
			{
				Console.WriteLine(ex.Message);
				return 4;
			}			
			return 0;
		}

		public static void DisplayMessage(object sender, ReorganizationMessageEventArgs msg)
		{
			Console.WriteLine(msg.Message);
		}
	}
}
