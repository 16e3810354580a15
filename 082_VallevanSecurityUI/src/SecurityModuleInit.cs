/*
 * When the module loads, it adds a SecurityWorkItem under the injected work item and calls its
 * Initialize. The work item's constructor defines four main-menu commands: a Security group, then
 * Users, Roles and permission entries under "MainMenu.Security", each of those three tied to
 * PermissionNames.ManageSecurity. Initialize hands the definitions to the injected menu adapter on
 * the root work item and then adds a SecurityController. The controller answers those commands:
 * the users and roles lists reuse a child work item found by name, while the permission editor is
 * added anew on every call.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.ObjectBuilder;
using Vallevan.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Services;
using Vallevan.Resources;
using Vallevan.Security.UI.Constants;

namespace Vallevan.Security.UI
{
    /// <summary>
    /// Loads the module: its entries in the Security group of the main menu.
    /// </summary>
    public class SecurityModuleInit : ModuleInit
    {
        /// <summary>
        /// The parent work item, injected as a service dependency.
        /// </summary>
        private WorkItem m_WorkItem;

        [InjectionConstructor]
        public SecurityModuleInit([ServiceDependency] WorkItem workItem)
        {
            m_WorkItem = workItem;
        }

        public override void Load()
        {
            // AddNew builds the child with its dependencies injected, so MenuEntryAdapter is set
            // before Initialize uses it.
            m_WorkItem.WorkItems.AddNew<SecurityWorkItem>().Initialize();
        }
    }

    /// <summary>
    /// The Security group of the main menu with users, roles and role permissions.
    /// </summary>
    public class SecurityWorkItem : WorkItem
    {
        private UICommandDefinitionContainer m_UICommandDefinitionContainer;
        private IUICommandDefinitionAdapterService m_MenuEntryAdapter;

        public SecurityWorkItem()
        {
            m_UICommandDefinitionContainer = new UICommandDefinitionContainer(this);
            // The group is placed at the menu root, and its three entries use "MainMenu.Security",
            // below it.
            string site = "MainMenu";
            m_UICommandDefinitionContainer.Add(
                new UICommandDefinition(CommandNames.Security, ResourcesManager.Instance.GetString("Security"), site, true),
                new UICommandDefinition(CommandNames.WorkWithUsers, ResourcesManager.Instance.GetString("WorkWithUsers"), site + ".Security", Properties.Resources.security, null, PermissionNames.ManageSecurity),
                new UICommandDefinition(CommandNames.WorkWithRoles, ResourcesManager.Instance.GetString("WorkWithRoles"), site + ".Security", Properties.Resources.RoleImage, null, PermissionNames.ManageSecurity),
                new UICommandDefinition(CommandNames.ManageRolePermissions, ResourcesManager.Instance.GetString("GrantPermissions"), site + ".Security", Properties.Resources.security, null, PermissionNames.ManageSecurity));
        }

        /// <summary>
        /// The dependency is looked up by the vertical tool panel adapter service type, although
        /// the property has the broader interface type.
        /// </summary>
        [ServiceDependency(Type = typeof(IUICommandDefinitionVerticalToolPanelAdapterService))]
        public IUICommandDefinitionAdapterService MenuEntryAdapter
        {
            get { return m_MenuEntryAdapter; }
            set { m_MenuEntryAdapter = value; }
        }

        public void Initialize()
        {
            // The menu entries are attached to the root work item, not to this one.
            m_MenuEntryAdapter.AddElements(RootWorkItem, m_UICommandDefinitionContainer, null);
            // The controller is added after the entries; its command handlers answer their
            // commands.
            Items.AddNew<SecurityController>();
        }
    }

    /// <summary>
    /// Starts the work items of the module's commands; a list already open is brought to front.
    /// </summary>
    public class SecurityController : Controller
    {
        [CommandHandler(CommandNames.WorkWithUsers)]
        public void WorkWithUsers(object sender, EventArgs e)
        {
            // A second call finds the users work item created by the first and runs it again.
            GetOrCreate<UsersWorkWithWorkItem>(WorkItemNames.Users).Run();
        }

        [CommandHandler(CommandNames.WorkWithRoles)]
        public void WorkWithRoles(object sender, EventArgs e)
        {
            GetOrCreate<RoleWorkWithWorkItem>(WorkItemNames.Roles).Run();
        }

        [CommandHandler(CommandNames.ManageRolePermissions)]
        public void ManageRolePermissions(object sender, EventArgs e)
        {
            // A new editor work item is added on each call, unlike the users and roles lists.
            WorkItem.WorkItems.AddNew<PermissionEditorWorkItem>(WorkItemNames.RolePermissionEditor).Run();
        }

        private T GetOrCreate<T>(string name) where T : WorkItem
        {
            // Get returns null when no item of that name exists yet.
            T item = WorkItem.Items.Get<T>(name);
            if (item == null)
                item = WorkItem.Items.AddNew<T>(name);
            return item;
        }
    }
}
