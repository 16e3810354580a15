using System;

using System.Windows.Forms;



using Vallevan.Reorganization;



namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2.Reorg

{

	public class WinFormReorganization

	{

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]

		public static void Main()

		{

			// Create a reorg, passing in our implementation of the reorg interface

			FrmReorg newForm = new FrmReorg(new Reorganization());



			// And run the forms main message loop

			Application.Run(newForm);

		}

	}



}
