/*
 * Entry point of a Windows Forms program: it wraps a new SQL Server Reorganization in FrmReorg and
 * runs that form's message loop on an STA thread.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer.Reorg {
using System;
using System.Windows.Forms;
using System.Resources;
using Vallevan.Reorganization;
	/// <summary>
	/// Summary description for WinFormReorganization.
	/// </summary>
	public class WinFormReorganization
	{
		[STAThread]
		public static void Main()
		{
			FrmReorg reorg = new FrmReorg( new Reorganization() );
			Application.Run( reorg );
		}
	}
}
