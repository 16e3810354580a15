/*
 * Starts the reorganization in a FrmReorg window on a single-threaded apartment thread.
 */
using System;
using Vallevan.Reorganization;
namespace SecurityDB.Reorg
{
    public class WinFormReorganization
    {

		[STAThread]
		public static void Main()
		{
			FrmReorg formReorg = new FrmReorg(new SecurityDB.Reorg.Reorganization());
			System.Windows.Forms.Application.Run(formReorg);
		}

	}
}
