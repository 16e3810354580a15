/*
 * Builds an MDI work item by passing "Users" and a new UserWorkWith to the base. The constructor
 * registers its commands, and the item shows itself in the "main" workspace once running. A
 * "Tasks" entry sits at the work item's site. Insert, Update, Delete and Refresh map to editor
 * actions with shortcut keys, and ResetPassword, Unlock and Roles add further tasks. A row-change
 * delegate type for role users is declared alongside.
 */
using System.Text;
using Vallevan.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.WorkItems;
using Vallevan.Practices.CompositeUI.UIElements;
using System.Windows.Forms;
using Vallevan.Resources;
using Vallevan.Security.UI.Constants;
using System.Data;

namespace Vallevan.Security.UI
{
    public class UsersWorkWithWorkItem : MdiWorkItemBase
    {
        public UsersWorkWithWorkItem()
            : base("Users", new UserWorkWith())
        {
            // Every command after Tasks uses base.Site + ".Tasks" as its parent path, which nests
            // it under the Tasks entry defined first. The last three take their text from
            // ResourcesManager.Instance rather than the work item's ResourceManager.
            this.UICommandDefinitionContainer.Add(new UICommandDefinition[]
            {
                new UICommandDefinition("Tasks", base.ResourceManager.GetString("Tasks"), base.Site, true),
                new UICommandDefinition("Insert", base.ResourceManager.GetString("toolInsert"), base.Site+".Tasks", (int)EditorWorkWithActions.Insert, Keys.Insert),
                new UICommandDefinition("Update", base.ResourceManager.GetString("toolUpdate"), base.Site+".Tasks",(int)EditorWorkWithActions.Update, Keys.Enter),
                new UICommandDefinition("Delete", base.ResourceManager.GetString("toolDelete"), base.Site+".Tasks", (int)EditorWorkWithActions.Delete, Keys.Delete),
                new UICommandDefinition("Refresh", base.ResourceManager.GetString("toolRefresh"), base.Site+".Tasks",(int)EditorWorkWithActions.Refresh, Keys.F5),
                new UICommandDefinition("ResetPassword", ResourcesManager.Instance.GetString("ResetPassword"), base.Site+".Tasks",(int)EditorWorkWithActions.Custom, null),
                new UICommandDefinition("Unlock", ResourcesManager.Instance.GetString("UnlockUser"), base.Site+".Tasks", Properties.Resources.Unlock,null),
                new UICommandDefinition("Roles", ResourcesManager.Instance.GetString("UserRoles"), base.Site+".Tasks", Properties.Resources.RoleImage,null)
            });
        }

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            // Base startup runs first, and then the work item is shown in the workspace keyed
            // "main".
            this.Show(base.Workspaces["main"]);
        }
    }
    public delegate void RoleUsersRowChangeEventHandler(object sender, RoleUsersRowChangeEvent e);

}
