/*
 * Registers the security menu entries and the controller that answers them. The constructor fills
 * a command definition container with a "Security" entry on the "MainMenu" site and two commands
 * whose ids match the CommandHandler names in MainController. Their captions come from the shared
 * resource manager and their icons from the project resources. Initialize then passes the
 * container to the injected adapter service against the root work item and adds MainController. It
 * must run after the work item is built and its dependencies are injected, which
 * VallevanModuleInit does by calling it right after AddNew.
 */
namespace Vallevan.Security.UI.Permissions
{
    using System;
    using System.Resources;
    using System.Windows.Forms;
    using Vallevan.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.WinForms;
    using Vallevan.Practices.CompositeUI.Services;

    public class MainWorkItem : WorkItem
    {
        private UICommandDefinitionContainer m_UICommandDefinitionContainer;
        private IUICommandDefinitionAdapterService m_UICommandDefinitionAdapterService;
        private ResourceManager m_ResourceManager = Vallevan.Resources.ResourcesManager.Instance;

        public MainWorkItem() : base()
        {

            m_UICommandDefinitionContainer = new UICommandDefinitionContainer(this);

            // Both commands take Site + ".Security", which is "MainMenu.Security", as their
            // location: the site joined with the id of the first entry.
            UICommandDefinitionContainer.Add(new UICommandDefinition[] {
                new UICommandDefinition(
                   "Security", m_ResourceManager.GetString("Security"), Site, true),
                new UICommandDefinition("Vallevan.Security.UI.WorkWithPermissionsTypes",
                    m_ResourceManager.GetString("PermissionsType"), Site +".Security", 
                    Properties.Resources.PermissionType, null, "Manage Security"),
                new UICommandDefinition("Vallevan.Security.UI.WorkWithPermissions", 
                    m_ResourceManager.GetString("Permissions"), Site + ".Security", Properties.Resources.Permission,
                    null, "Manage Security")
            });                       
        }

        public string Site
        {
            get
            {
                return "MainMenu";
            }
        }

        /// <summary>
        /// The dependency is resolved under the vertical tool panel adapter type, while the
        /// property is declared as IUICommandDefinitionAdapterService.
        /// </summary>
        [ServiceDependency(Type = typeof(IUICommandDefinitionVerticalToolPanelAdapterService))]
        public virtual IUICommandDefinitionAdapterService MenuEntryAdapter
        {
            get
            {
                return m_UICommandDefinitionAdapterService;
            }
            set
            {
                m_UICommandDefinitionAdapterService = value;
            }
        }

        public UICommandDefinitionContainer UICommandDefinitionContainer
        {
            get
            {
                return m_UICommandDefinitionContainer;
            }
        }

        /// <summary>
        /// Uses MenuEntryAdapter, so injection must already have set it before this is called.
        /// </summary>
        public void Initialize()
        {
            MenuEntryAdapter.AddElements(RootWorkItem, m_UICommandDefinitionContainer, null);
            Items.AddNew<MainController>();         
        }
    }
}
