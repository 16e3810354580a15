/*
 * Serves as the module entry point: on Load it adds a MainWorkItem under the injected work item
 * and then initializes it.
 */
namespace Vallevan.Security.UI.Permissions
{
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.ObjectBuilder;

    public class VallevanModuleInit : ModuleInit
    {
        private WorkItem m_WorkItem;

        [InjectionConstructor]
        public VallevanModuleInit(
        [ServiceDependency]
            WorkItem workItem)
        {
            m_WorkItem = workItem;
        }

        public override void Load()
        {
            // AddNew builds the child and injects its dependencies, which Initialize needs, so
            // these two calls must stay in this order.
            MainWorkItem mainWorkItem = m_WorkItem.WorkItems.AddNew<MainWorkItem>();
            mainWorkItem.Initialize();       
        }
    }
}
