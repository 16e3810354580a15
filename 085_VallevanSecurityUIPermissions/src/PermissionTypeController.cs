/*
 * Saves permission types for the simple-controller base class through IPermissionProvider,
 * fetching the provider from the work item services on each access.
 */
namespace Vallevan.Security.UI.Permissions
{
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI.Commands;
    using Vallevan.Practices.CompositeUI.Controllers;
    using Vallevan.EnterpriseLibrary.Security;

    public class PermissionTypeController : SimpleController<PermissionType>
    {
        public PermissionTypeController() : base()
        {

        }

        private IPermissionProvider PermissionProvider
        {
            get { return WorkItem.Services.Get<IPermissionProvider>(); }
        }

        protected override void Insert(PermissionType simpleType)
        {
            this.PermissionProvider.AddPermissionType(simpleType);
        }

        protected override void Update(PermissionType simpleType)
        {
            this.PermissionProvider.UpdatePermissionType(simpleType);
        }

        /// <summary>
        /// Unlike Update, which passes the whole object, Delete passes only the type's Id to the
        /// provider.
        /// </summary>
        protected override void Delete(PermissionType simpleType)
        {
            this.PermissionProvider.DeletePermissionType(simpleType.Id);
        }
    }
}
