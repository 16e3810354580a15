/*
 * Drives the permission-type list: Fill stores the provider's types in State under "WorkWithList",
 * and WorkWithList reads them back.
 */
namespace Vallevan.Security.UI.Permissions
{
    using Vallevan.Practices.CompositeUI.Controllers;
    using Vallevan.EnterpriseLibrary.Security;
    using Vallevan.Practices.CompositeUI;

    public class PermissionTypeWorkWithController : SimpleWorkWithController<PermissionType>
    {
        public PermissionTypeWorkWithController() : base()
        {

        }

        protected override PermissionType CreateInstance()
        {
            return new PermissionType();
        }

        /// <summary>
        /// Builds a new form on every read.
        /// </summary>
        protected override ISimpleUserControl SmartPart
        {
            get
            {
                return new PermissionTypeFormUserControl();
            }
        }

        public void Fill()
        {
            base.State["WorkWithList"] = base.WorkItem.Services.Get<IPermissionProvider>().GetPermissionTypes();
        }

        public PermissionType[] WorkWithList
        {
            // The cast requires that Fill has stored a PermissionType[]; a value of any other type
            // throws InvalidCastException.
            get { return (PermissionType[])base.State["WorkWithList"]; }
        }
    }
}
