/*
 * Handles the two permission menu commands by running a work item for permission definitions or
 * for permission types.
 */
namespace Vallevan.Security.UI.Permissions
{
    using Microsoft.Practices.CompositeUI;
    using System;
    using Microsoft.Practices.CompositeUI.Commands;


    public class MainController : Controller
    {
        [CommandHandler("Vallevan.Security.UI.WorkWithPermissions")]
        public void PermissionCommand(object sender, EventArgs e)
        {
            this.GetOrCreate<PermissionWorkWithWorkItem>("Vallevan.Security.UI.Permission").Run();
        }

        [CommandHandler("Vallevan.Security.UI.WorkWithPermissionsTypes")]
        public void PermissionTypeCommand(object sender, EventArgs e)
        {
            this.GetOrCreate<PermissionTypeWorkWithWorkItem>("Vallevan.Security.UI.PermissionType").Run();
        }

        /// <summary>
        /// Looks the item up by name in the owning work item's Items and adds a new one under that
        /// name only if none is found, so repeating a command reruns the same work item.
        /// </summary>
        private T GetOrCreate<T>(string name)
        {
            T item = WorkItem.Items.Get<T>(name);
            if (item == null)
            {
                item = WorkItem.Items.AddNew<T>(name);
            }
            return item;
        }
    }
}
