/*
 * Drives the permission-definition list and the import of permissions from a file. CreateInstance
 * and SmartPart supply a blank definition and a new PermissionFormUserControl. Fill stores the
 * provider's definitions in State under "WorkWithList".
 */
namespace Vallevan.Security.UI.Permissions
{
    using System;
    using System.Windows.Forms;
    using Vallevan.Practices.CompositeUI.Controllers;
    using Vallevan.EnterpriseLibrary.Security;
    using Microsoft.Practices.CompositeUI;
    using Vallevan.Practices.CompositeUI;

    public class PermissionWorkWithController : SimpleWorkWithController<PermissionDefinition>
    {
        public PermissionWorkWithController() : base()
        {

        }

        protected override PermissionDefinition CreateInstance()
        {
            return new PermissionDefinition();
        }

        protected override ISimpleUserControl SmartPart
        {
            get
            {
                return new PermissionFormUserControl();
            }
        }

        public void Fill()
        {
            base.State["WorkWithList"] = base.WorkItem.Services.Get<IPermissionProvider>().GetPermissionDefinitions();
        }

        /// <summary>
        /// Does nothing if the dialog is cancelled. Otherwise it loads permissions from the chosen
        /// file and saves them through the provider. The list in State is not refreshed here, so
        /// call Fill to reread it.
        /// </summary>
        public void ImportPermissions()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    IPermissionProvider service = base.WorkItem.Services.Get<IPermissionProvider>();
                    service.SavePermissions(BusinessFrameworkPermissionLoader.GetPermissions(dialog.FileName, true));
                    MessageBox.Show("Permissions sucessfully loaded", "Developer Console", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Vallevan.Exception exception)
                {
                    // Only Vallevan.Exception is reported here. Any other exception from loading or
                    // saving propagates to the caller.
                    MessageBox.Show(string.Format("Error loading permissions: {0}", exception.Message),
                                    "Developer Console", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
    }
}
