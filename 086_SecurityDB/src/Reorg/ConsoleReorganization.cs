/*
 * Console entry point that runs a reorganization and prints each progress message. It returns 0 on
 * success; on an exception it prints the message and returns 4.
 */
namespace SecurityDB.Reorg
{
	using System;
	using Vallevan.Reorganization;
	using Vallevan.Data;
	using SecurityDB;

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
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				return 4;
			}

			return 0;
		}

		public static void DisplayMessage(object sender, ReorganizationMessageEventArgs msg )
		{
			Console.WriteLine(msg.Message);
		}

	}

}
