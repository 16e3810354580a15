/*
 * Saves permission definitions for the simple-controller base class by passing insert, update and
 * delete to the IPermissionProvider service.
 */
namespace Vallevan.Security.UI.Permissions
{
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI.Commands;
    using Vallevan.EnterpriseLibrary.Security;
    using Vallevan.Practices.CompositeUI.Controllers;

    public class PermissionController : SimpleController<PermissionDefinition>
    {
        public PermissionController() : base()
        {

        }

        /// <summary>
        /// Reads the provider from the work item's services on every access instead of caching it.
        /// </summary>
        private IPermissionProvider PermissionProvider
        {
            get { return WorkItem.Services.Get<IPermissionProvider>(); }
        }

        protected override void Insert(PermissionDefinition simpleType)
        {
            this.PermissionProvider.AddPermissionDefinition(simpleType);
        }

        protected override void Update(PermissionDefinition simpleType)
        {
            this.PermissionProvider.UpdatePermissionDefinition(simpleType);
        }

        protected override void Delete(PermissionDefinition simpleType)
        {
            this.PermissionProvider.DeletePermissionDefinition(simpleType);
        }
    }
}
