/*
 * Program entry point: it starts the Windows Forms message loop on FrmReorg, handing it a new
 * Reorganization to drive.
 */
using System;
using Vallevan.Configuration;
using Vallevan.Data;
using Vallevan.Reorganization;
using System.Windows.Forms;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.Reorg
{
    public class WinFormReorganization
    {
        [STAThread]
        public static void Main()
        {
			System.Windows.Forms.Application.Run(new FrmReorg(new Reorganization()));
        }
    }	
}
