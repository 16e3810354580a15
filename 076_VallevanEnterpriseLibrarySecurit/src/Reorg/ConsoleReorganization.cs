/*
 * Console entry point for a reorganization run. It echoes each progress message to standard
 * output. It exits with 0 on success, or with 4 after printing the message of any exception.
 */
using Vallevan.Reorganization;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2.Reorg
{
    public class ConsoleReorganization
    {
        public static int Main()
        {
            IReorganizationProvider rorganization = new Reorganization();

            // The handler is subscribed before Execute, so messages raised during the run reach
            // the console.
            rorganization.MessageHandler += new ReorganizationMessageEventHandler(DisplayMessage);
            try
            {
                rorganization.Execute();
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.Message);
                return 4;
            }
            return 0; // Default return
        }
        public static void DisplayMessage(object sender, ReorganizationMessageEventArgs msg)
        {
            System.Console.WriteLine(msg.Message);
        }
    }
}
