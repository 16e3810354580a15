/*
 * Builds the permission maintenance window as an MDI work item. The constructor hands the base
 * class the "Permission" name and a new PermissionWorkWith view, then registers a "Tasks" command
 * group with five commands inside it. When the run starts, a controller is created and filled, and
 * the work item is shown in the "main" workspace.
 */
using Vallevan.Practices.CompositeUI.WorkItems;
using Vallevan.Security.UI.Permissions.Properties;
using Microsoft.Practices.CompositeUI.Collections;
using System.Windows.Forms;

using Vallevan.Practices.CompositeUI;

namespace Vallevan.Security.UI.Permissions
{
    public class PermissionWorkWithWorkItem : MdiWorkItemBase
    {
        public PermissionWorkWithWorkItem() : base("Permission", new PermissionWorkWith())
        {
            // Insert, Update, Delete and Refresh take positions 0 to 3 and keyboard shortcuts;
            // ImportPermissions gets an icon and no key. All five use Site + ".Tasks" as their
            // parent, so they sit under the group defined first.
            UICommandDefinitionContainer.Add(new UICommandDefinition[] {
                        new UICommandDefinition("Tasks", ResourceManager.GetString("Tasks"), Site, true),
                        new UICommandDefinition("Insert", ResourceManager.GetString("toolInsert"), Site + ".Tasks", 0, Keys.Insert, ""),
                        new UICommandDefinition("Update", ResourceManager.GetString("toolUpdate"), Site + ".Tasks", 1, Keys.Return, ""),
                        new UICommandDefinition("Delete", ResourceManager.GetString("toolDelete"), Site + ".Tasks", 2, Keys.Delete, ""),
                        new UICommandDefinition("Refresh", ResourceManager.GetString("toolRefresh"), Site + ".Tasks", 3, Keys.F5, ""),
                         new UICommandDefinition("ImportPermissions", ResourceManager.GetString("ImportPermissions"), Site + ".Tasks", Properties.Resources.Import, null, "")
                         });
        }
        protected override void OnRunStarted()
        {
            // Fill runs before Show, so the controller has its data before the work item appears.
            Items.AddNew<PermissionWorkWithController>().Fill();
            this.Show(this.Workspaces["main"]);
        }

    }
}
