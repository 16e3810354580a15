using System;
using System.Windows.Forms;
using Vallevan.Data;
using Vallevan.Reorganization;
using Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle.Reorg;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle.Reorg
{       
    /// <summary>
    /// WinFormReorganization class.
    /// </summary>
    public class WinFormReorganization
    {                
        /// <summary>
        /// Entry point that is called when this reorganization is executed as a 
        /// stand alone process and not as part of the reorganization process. 
        /// </summary>
        [STAThread]
        static public void Main()
        {
             // STAThread on Main is required for the Windows Forms message loop; the form drives
             // this reorganization and shows its messages.
             Application.Run(new Vallevan.Reorganization.FrmReorg(new Reorganization()));
       }
    }
}
