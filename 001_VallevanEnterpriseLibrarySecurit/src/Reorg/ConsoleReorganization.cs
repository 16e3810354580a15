/*
 * Console entry point that runs Reorganization and prints each progress message it raises. It
 * returns exit code 0 on success, or prints the exception message and returns 4 if Execute throws.
 */
using System;
using Vallevan.Reorganization;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access.Reorg
{
    /// <summary>
	/// ConsoleReorganization
	/// </summary>
	public class ConsoleReorganization
    {
        public static int Main()
        {
            IReorganizationProvider reorg = new Reorganization();
            // Subscribe before Execute so no progress message is missed.
            reorg.MessageHandler += new ReorganizationMessageEventHandler(DisplayMessage);

            try
            {
                reorg.Execute();
            }
            catch (System.Exception ex)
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
